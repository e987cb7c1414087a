/*
 * Runs the hot-fix client's network session: it keeps a table of message handlers, drives login,
 * heartbeat and reconnection, and owns the single active scene logic. Incoming messages enter
 * through OnHandleMessage and go to DoHandleMessage, which fans each one out by its integer id to
 * the handlers that InitSingleton registers through AddNetMessageCallFun. Most handlers parse a
 * protobuf payload and write it into the GameData or HotFixGameData singletons, then trigger or
 * queue a command so other code can refresh. Tick must be called every frame: it advances the
 * current scene logic and, once the login reply has arrived, either the normal heartbeat timer or
 * the reconnect watchdog. The reconnect counters and flags are shared by the disconnect, connect
 * and reconnect-reply paths, so those calls must keep their order.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Proto.HotFix;
using NetEngine;
using Google.Protobuf;
using System.Linq;
using Google.Protobuf.Collections;

namespace HotFix
{
    /// <summary>
    /// Singleton that routes server messages and switches between the three scene logics it creates
    /// up front. Only one of them is live at a time, held in m_aCurSceneLogic.
    /// </summary>
    public class HotFixLogicManager : HotFixSingleton<HotFixLogicManager>
    {
        HotFixLoginSceneLogic m_aHotFixLoginSceneLogic = new HotFixLoginSceneLogic();
        HotFixLobbySceneLogic m_aHotFixLobbySceneLogic = new HotFixLobbySceneLogic();
        /// <summary>
        /// Only this instance has its scene type set here. ChangeSceneLogic compares against
        /// E_Fight to decide whether to trigger the leave-fight-scene command first.
        /// </summary>
        HotFixMainGameSceneLogic m_aHotFixMainGameSceneLogic = new HotFixMainGameSceneLogic() { m_eLogicSceneType = HotFixT_LogicSceneType.E_Fight };

        HotFixWaiGuaUILogic aHotFixWaiGuaUILogic = new HotFixWaiGuaUILogic();
        /// <summary>
        /// The live scene logic, or null. ChangeSceneLogic sets it and always releases the previous
        /// one before replacing it; Tick and OnHandleDisconnect forward to it when it is not null.
        /// </summary>
        public HotFixLogicSceneBase m_aCurSceneLogic = null;
        /// <summary>
        /// Message id to handler list. Handlers for one id run in the order they were added. A list
        /// can stay in the table after its last handler is removed, so an empty list here is
        /// normal.
        /// </summary>
        public Dictionary<int, List<System.Action<MSGProtoBuf>>> map_HandleMessage = new Dictionary<int, List<System.Action<MSGProtoBuf>>>();

        /// <summary>
        /// 是否登录完成
        /// </summary>
        private bool bLoginFinish = false;

        /// <summary>
        /// 心跳时间
        /// </summary>
        private float fHeartBeat = 0;
        /// <summary>
        /// 60秒没有接收到心跳则认为该设备断线了
        /// </summary>
        private const float fHeartBeatOutSec = 60;
        /// <summary>
        /// Seconds since the last HeartBeat reply. OnHandleHeartBeat sets it back to 0, and it
        /// counts toward fHeartBeatOutSec.
        /// </summary>
        private float fHeartBeatOut = 0;


        /// <summary>
        /// 重连错误计数
        /// </summary>
        private int nReConnectCount = 0;
        /// <summary>
        /// 重连计时
        /// </summary>
        private float fReConnectTime = 0;

        /// <summary>
        /// 当前重连是否重连成功 （当前定时重连过程中 重连成功了，但是要服务端返回重连成功的消息之后才算真正的重连成功）
        /// </summary>
        private bool bReConnectBackFinish = false;
        /// <summary>
        /// 最大重连次数
        /// </summary>
        private const int nAllReConnectCount = 3;

        protected override void InitSingleton()
        {
            // The base init runs first; then the handlers are registered before any UI is opened.
            base.InitSingleton();
            AddNetMessageCallFun();

            aHotFixWaiGuaUILogic.Init();
            aHotFixWaiGuaUILogic.Open();

        }

        /// <summary>
        /// Adds a handler for one message id and ignores a repeat. Delegate equality compares
        /// target and method, so passing the same instance method group twice, as
        /// AddNetMessageCallFun would if called again, leaves a single entry.
        /// </summary>
        public void AddHandleMessage(int nType, System.Action<MSGProtoBuf> handleMessage)
        {
            if (!map_HandleMessage.ContainsKey(nType))
            {
                map_HandleMessage.Add(nType, new List<System.Action<MSGProtoBuf>>());
            }
            var aList = map_HandleMessage[nType];
            // Linear scan for a duplicate, so the cost grows with the number of handlers already
            // registered for this id.
            foreach (var item in aList)
            {
                if (item == handleMessage)
                {
                    //已经添加过了
                    return;
                }
            }
            map_HandleMessage[nType].Add(handleMessage);
        }
        /// <summary>
        /// Removes one registration of the handler for this id. An unknown id or a handler that is
        /// not registered does nothing.
        /// </summary>
        public void RemoveHandleMessage(int nType, System.Action<MSGProtoBuf> handleMessage)
        {
            if (!map_HandleMessage.ContainsKey(nType))
            {
                return;
            }
            var aList = map_HandleMessage[nType];

            for (int i = 0; i < aList.Count; i++)
            {
                if (aList[i] == handleMessage)
                {
                    // List.Remove drops the first equal delegate; AddHandleMessage prevents
                    // duplicates, so that is the only one.
                    map_HandleMessage[nType].Remove(handleMessage);
                    return;
                }
            }
        }

        /// <summary>
        /// Invokes every handler registered for msg.IntMsgId, in registration order. A message with
        /// no registered id is dropped silently. If a handler throws, the exception leaves this
        /// loop and the later handlers for that message do not run.
        /// </summary>
        public void DoHandleMessage(MSGProtoBuf msg)
        {
            int nKey = msg.IntMsgId;
            if (map_HandleMessage.ContainsKey(nKey))
            {
                var aList = map_HandleMessage[nKey];
                // Count is read again on each pass, so a handler added to this same id during
                // dispatch is also called for the current message.
                for (int i = 0; i < aList.Count; i++)
                {
                    aList[i].Invoke(msg);
                }
            }
        }

        public void ChangeToSceneByType(HotFixT_LogicSceneType eType) { ChangeToSceneByType((int)eType); }

        /// <summary>
        /// Maps a scene-type number to one of the three prebuilt logics. Any value that is not
        /// Login, Lobby or Fight goes to the default branch, which releases the current logic and
        /// leaves none. Example: ChangeToSceneByType(E_Fight) hands m_aHotFixMainGameSceneLogic to
        /// ChangeSceneLogic.
        /// </summary>
        public void ChangeToSceneByType(int nSceneType)
        {
            HotFixT_LogicSceneType aType = (HotFixT_LogicSceneType)nSceneType;
            switch (aType)
            {
                case HotFixT_LogicSceneType.E_Login:
                    {
                        ChangeSceneLogic(m_aHotFixLoginSceneLogic);
                    }
                    break;
                case HotFixT_LogicSceneType.E_Lobby:
                    {
                        ChangeSceneLogic(m_aHotFixLobbySceneLogic);
                    }
                    break;
                case HotFixT_LogicSceneType.E_Fight:
                    ChangeSceneLogic(m_aHotFixMainGameSceneLogic);
                    break;
                default:
                    {
                        ChangeSceneLogic(null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Calls Init on the live scene logic only when its type equals nSceneType. A mismatch, or
        /// no live logic, is a silent no-op, so this must follow the matching ChangeToSceneByType
        /// call.
        /// </summary>
        internal void InitSceneByType(int nSceneType)
        {
            HotFixT_LogicSceneType aType = (HotFixT_LogicSceneType)nSceneType;
            if (m_aCurSceneLogic != null && m_aCurSceneLogic.m_eLogicSceneType == aType)
            {
                m_aCurSceneLogic.Init();
            }
        }

        #region netmessage
        /// <summary>
        /// Entry point for received messages; it just forwards to the id-based dispatch.
        /// </summary>
        internal void OnHandleMessage(MSGProtoBuf obj)
        {
            DoHandleMessage(obj);
        }

        bool bOnHandleMessage(MSGProtoBuf obj, HotFixCmdEnum eType)
        {
            switch (eType)
            {
                case HotFixCmdEnum.PlayerLoginS2C:
                    {
                        //是否其他消息需要执行
                        return true;
                    }
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// 连接成功
        /// </summary>
        internal void OnHandleConnected()
        {
            // On a reconnect the server is sent the reconnect request, not a fresh login.
            // PublicConst.bReConnect is set by OffLineFun and cleared only by
            // OnHandleReConnectFinish.
            if(PublicConst.bReConnect)
            {
                //断线重连调用
                SendReConnectMsg();
                return;
            }
            // First connection: builds the login request from the open id, server id, game token
            // and the security string, serializes it with HotFixTools and sends it as LoginC2S.
            // The reply arrives at OnHandleLoginMsg.
            PlayerLogin_C2S c2sLogin = new PlayerLogin_C2S();
            c2sLogin.OpenId = Singleton<GameData>.Instance.GetOpenId();
            c2sLogin.ServerId = Singleton<GameData>.Instance.ServerId;
            c2sLogin.GameToken = PublicConst.game_token;

            //发送安全验证
            string aMessage = HotFixSingleton<HotFixGameData>.Instance.secureStr;
            c2sLogin.Md5Str = aMessage;

            var data = HotFixTools.NetMessageToBytes(c2sLogin);
            TcpSocket.Instance.SendMessage(NetProtoType.LoginC2S, data);
        }

        /// <summary>
        /// 连接断开连接
        /// </summary>
        internal void OnHandleDisconnect()
        {
            // Each disconnect counts as one failed attempt. OnHandlePlayerReconnect sets the count
            // back to 0 when the server acknowledges a reconnect.
            nReConnectCount++;

            // With nAllReConnectCount 3, disconnects 1 to 3 go offline and try to connect again.
            // On the 4th the current scene logic is told about the disconnect instead, with no new
            // connect attempt.
            if (nReConnectCount <= nAllReConnectCount)
            {
                OffLineByDisconnect();
            }
            else
            {
                //回退场景
                if (m_aCurSceneLogic != null)
                {
                    m_aCurSceneLogic.OnHandleDisconnect();
                }
            }
        }


        /// <summary>
        /// Swaps the live scene logic. For any non-null logic whose type is not E_Fight it first
        /// triggers Cmd_ChangeToFightScene with bFightScene false. It then releases the old logic,
        /// stores the new one and calls Create on it. Passing null triggers no command and just
        /// releases the old logic.
        /// </summary>
        public void ChangeSceneLogic(HotFixLogicSceneBase a)
        {
            if (a != null && a.m_eLogicSceneType != HotFixT_LogicSceneType.E_Fight)
            {
                Cmd_ChangeToFightScene aCreateFS = new Cmd_ChangeToFightScene();
                aCreateFS.bFightScene = false;
                Singleton<CommandManager>.Instance.VTriggerCommand(aCreateFS);
            }

            if (m_aCurSceneLogic != null)
            {
                // The old logic is released before the new one is created, so the two are never
                // live together.
                m_aCurSceneLogic.Release();
                m_aCurSceneLogic = null;
            }
            m_aCurSceneLogic = a;
            if (m_aCurSceneLogic != null)
                m_aCurSceneLogic.Create();
        }

        /// <summary>
        /// Per-frame driver. The scene logic ticks with the given deltaTime. The heartbeat and
        /// reconnect timers run only after the login reply has set bLoginFinish, and they use
        /// Unity's unscaled time, so a timeScale of 0 does not stop them.
        /// </summary>
        public void Tick(float deltaTime)
        {
            if (m_aCurSceneLogic != null)
            {
                m_aCurSceneLogic.Tick(deltaTime);
            }

            if (bLoginFinish)
            {
                // Only one of the two timers runs per frame. While a reconnect is under way, no
                // heartbeats are sent and the 60 second timeout is not checked.
                if(PublicConst.bReConnect)
                {
                    OffLineHeart();
                }
                else
                {
                    NoramlHeart();
                }
            }
        }

        /// <summary>
        /// 常规
        /// </summary>
        private void NoramlHeart()
        {
            // Example at 60 fps: each frame adds about 0.0167 s, so after about 300 frames
            // fHeartBeat passes 5 and SendHeat resets it to 0. That gives one heartbeat roughly
            // every 5 seconds.
            fHeartBeat += Time.unscaledDeltaTime;
            fHeartBeatOut += Time.unscaledDeltaTime;
            if (fHeartBeat > 5)
            {
                //发送一次心跳
                SendHeat();
            }
            // Only the server's HeartBeat reply resets fHeartBeatOut. If 60 unscaled seconds go by
            // without one, the connection is treated as lost.
            if (fHeartBeatOut >= fHeartBeatOutSec)
            {
                //60秒内没有收到心跳 则认为 设备断开
                fHeartBeatOut = 0;
                OffLineByHeatOut();
            }
        }

        /// <summary>
        /// 断线重连
        /// </summary>
        private void OffLineHeart()
        {
            // Reconnect watchdog checked every 3 seconds. Once OnHandlePlayerReconnect sets
            // bReConnectBackFinish, the check stops until OnHandleReConnectFinish clears that
            // flag.
            fReConnectTime += Time.unscaledDeltaTime;
            if (!bReConnectBackFinish && fReConnectTime >= 3.0f)
            {
                fReConnectTime = 0;

                // After the attempt count reaches 3 with no server acknowledgement, it closes the
                // reconnect UI and shows a one-button box whose callback quits the application. It
                // repeats every 3 seconds while these conditions hold.
                if (nReConnectCount >= nAllReConnectCount)
                {
                    HotFixSingleton<HotFixUIManager>.Instance.OnOpenReconnectUI(false);
                    Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30003), delegate
                    {
                        Application.Quit();
                    });
                }
            }
        }


        /// <summary>
        /// 连接服务器
        /// </summary>
        void ConnectServer()
        {
            // Host and port come from HotFixPublicConst. The result comes back through
            // OnHandleConnected or OnHandleDisconnect.
            TcpSocket.Instance.Connect(HotFixPublicConst.TcpUrl, HotFixPublicConst.nPort);
        }

        /// <summary>
        /// 60秒没有接收到心跳消息
        /// </summary>
        void OffLineByHeatOut()
        {
            // Enters the offline state first, so the pause and the reconnect UI are already in
            // place when the socket is closed.
            OffLineFun();
            TcpSocket.Instance.Disconnect();
        }

        void OffLineByDisconnect()
        {
            // Enters the offline state, then starts a new connect. Because OffLineFun has set
            // PublicConst.bReConnect, the following OnHandleConnected sends the reconnect message.
            OffLineFun();
            ConnectServer();
        }

        /// <summary>
        /// Shared offline entry. It always restarts the 3 second reconnect timer. Only the first
        /// call of an offline period sets bReConnect, pauses the game with nPause 1 and opens the
        /// reconnect UI, so repeated disconnects do not pause twice.
        /// </summary>
        void OffLineFun()
        {
            //设备下线了
            fReConnectTime = 0;
            if (!PublicConst.bReConnect)
            {
                PublicConst.bReConnect = true;

                Cmd_PauseGame aPauseData = new Cmd_PauseGame();
                aPauseData.nPause = 1;
                Singleton<CommandManager>.Instance.VTriggerCommand(aPauseData);

                HotFixSingleton<HotFixUIManager>.Instance.OnOpenReconnectUI(true);
            }
        }

        void SendReConnectMsg()
        {
            // Same fields and security string as the login request, but built as
            // PlayerReconnect_C2S and sent with the ReConnect type.
            PlayerReconnect_C2S c2sLogin = new PlayerReconnect_C2S();
            c2sLogin.OpenId = Singleton<GameData>.Instance.GetOpenId();
            c2sLogin.ServerId = Singleton<GameData>.Instance.ServerId;
            c2sLogin.GameToken = PublicConst.game_token;

            //发送安全验证
            string aMessage = HotFixSingleton<HotFixGameData>.Instance.secureStr;
            c2sLogin.Md5Str = aMessage;

            var data = HotFixTools.NetMessageToBytes(c2sLogin);
            TcpSocket.Instance.SendMessage(NetProtoType.ReConnect, data);
        }

        /// <summary>
        /// Server confirms the reconnect is complete. It clears every reconnect counter and flag,
        /// closes the reconnect UI and sends nPause -1, which pairs with the nPause 1 that
        /// OffLineFun sent.
        /// </summary>
        void OnHandleReConnectFinish(MSGProtoBuf obj)
        {
            PublicConst.bReConnect = false;
            nReConnectCount = 0;
            fReConnectTime = 0;
            bReConnectBackFinish = false;


            HotFixSingleton<HotFixUIManager>.Instance.OnOpenReconnectUI(false);

            Cmd_PauseGame aPauseData = new Cmd_PauseGame();
            aPauseData.nPause = -1;
            Singleton<CommandManager>.Instance.VTriggerCommand(aPauseData);
        }

        #endregion

        /// <summary>
        /// Registers every server message this class handles. Each pair must have a matching entry
        /// in RemoveNetMessageCallFun, because removal matches both the id and the same method.
        /// </summary>
        public void AddNetMessageCallFun()
        {
            //登陆消息
            AddHandleMessage((int)NetProtoType.LoginS2C          ,OnHandleLoginMsg);
            AddHandleMessage((int)NetProtoType.InitSkill         , OnHandleLoginInitSkillMsg);
            AddHandleMessage((int)NetProtoType.InitHero          , OnHandleLoginInitHeroMsg);
            AddHandleMessage((int)NetProtoType.InitItem          , OnHandleLoginInitItemMsg);
            AddHandleMessage((int)NetProtoType.InitChuanguan     , OnHandleLoginInitChuanguanMsg);
            AddHandleMessage((int)NetProtoType.InitFinish        , OnHandleLoginInitFinish);

            AddHandleMessage((int)NetProtoType.UpdataItem        , OnHandleUpdataItem);
            AddHandleMessage((int)NetProtoType.UpdataSkill       , OnHandleUpdataSkill);
            AddHandleMessage((int)NetProtoType.InitMoneyBag      , OnHandleInitMoneyBagMsg);
            AddHandleMessage((int)NetProtoType.UpdataMoneyBagGold, OnHandleUpdataMoneyBagGold);
            AddHandleMessage((int)NetProtoType.UpdataMoneyBagDiamond, OnHandleUpdataMoneyBagDiamond);

            AddHandleMessage((int)NetProtoType.HeroUpdate    , OnHandleHeroUpdate);
            AddHandleMessage((int)NetProtoType.DropPool      , OnHandleDropPool);

            AddHandleMessage((int)NetProtoType.PlayerLv         , OnHandlePlayerLvUpdate);
            AddHandleMessage((int)NetProtoType.PlayerInitChallenge     , OnHandlePlayerInitChallenge);

            AddHandleMessage((int)NetProtoType.PlayerInitTaskMain     , OnHandlePlayerInitTaskMain);
            AddHandleMessage((int)NetProtoType.TaskMainUpdate         , OnHandleTaskMainUpdate);
            AddHandleMessage((int)NetProtoType.PlayerInitTaskDaily    , OnHandlePlayerInitTaskDaily);
            AddHandleMessage((int)NetProtoType.TaskDailyUpdate        , OnHandleTaskDailyUpdate);
            // This id comes from HotFixCmdEnum, not NetProtoType, like the PlayerReconnectS2C
            // registration below.
            AddHandleMessage((int)HotFixCmdEnum.FightSaveRestartS2C  , OnHandleSaveFightAsgS2C);
            AddHandleMessage((int)NetProtoType.ErrorMessage             , OnHandleErrorMessage);
            AddHandleMessage((int)NetProtoType.HeartBeat                , OnHandleHeartBeat);
            AddHandleMessage((int)NetProtoType.NormalRewardUI           , OnHandleNormalRewardUi);
            AddHandleMessage((int)NetProtoType.PlayerFightInit           , OnHandlePlayerFightInit);

            AddHandleMessage((int)NetProtoType.DriftingBottleInit   , OnHandleDriftingBottleInit);

            AddHandleMessage((int)NetProtoType.TempleInit           , OnHandleTempleInit);
            AddHandleMessage((int)NetProtoType.TempleActive         , OnHandleTempleActive);

            // The reconnect reply and the reconnect-finished message are separate steps. The first
            // only records the acknowledgement; the second ends the offline state and resumes the
            // game.
            AddHandleMessage((int)HotFixCmdEnum.PlayerReconnectS2C, OnHandlePlayerReconnect);
            AddHandleMessage((int)NetProtoType.ReConnectFinish      , OnHandleReConnectFinish);



            AddHandleMessage((int)NetProtoType.InitSigninDataS2C    , OnHandleSigninInitS2C);
            AddHandleMessage((int)NetProtoType.UpdateSigninDataS2C  , OnHandleSigninUpdateS2C);
            AddHandleMessage((int)NetProtoType.SigninGetRewardS2C, OnHandleSigninGetRewardS2C);

            AddHandleMessage((int)NetProtoType.SkillSetUseS2CMsg, OnHandleSkillSetUse);

            AddHandleMessage((int)NetProtoType.InitClientSaveData, OnHandleInitClientSaveDataS2C);

            AddHandleMessage((int)NetProtoType.InitOpenBagS2CMsg, OnHandleInitOpenBagS2C);
            AddHandleMessage((int)NetProtoType.OpenBagS2CMsg, OnHandleOpenBagS2C);

        }


        /// <summary>
        /// Undoes AddNetMessageCallFun pair by pair. The order differs from registration, which
        /// does not matter because each removal is matched by id and method.
        /// </summary>
        public void RemoveNetMessageCallFun()
        {
            //登陆消息
            RemoveHandleMessage((int)NetProtoType.LoginS2C, OnHandleLoginMsg);
            RemoveHandleMessage((int)NetProtoType.InitSkill, OnHandleLoginInitSkillMsg);
            RemoveHandleMessage((int)NetProtoType.InitHero, OnHandleLoginInitHeroMsg);
            RemoveHandleMessage((int)NetProtoType.InitItem, OnHandleLoginInitItemMsg);
            RemoveHandleMessage((int)NetProtoType.InitChuanguan, OnHandleLoginInitChuanguanMsg);
            RemoveHandleMessage((int)NetProtoType.InitFinish, OnHandleLoginInitFinish);

            RemoveHandleMessage((int)NetProtoType.UpdataItem, OnHandleUpdataItem);
            RemoveHandleMessage((int)NetProtoType.UpdataSkill, OnHandleUpdataSkill);
            RemoveHandleMessage((int)NetProtoType.InitMoneyBag, OnHandleInitMoneyBagMsg);
            RemoveHandleMessage((int)NetProtoType.UpdataMoneyBagGold, OnHandleUpdataMoneyBagGold);
            RemoveHandleMessage((int)NetProtoType.UpdataMoneyBagDiamond, OnHandleUpdataMoneyBagDiamond);

            RemoveHandleMessage((int)NetProtoType.HeroUpdate, OnHandleHeroUpdate);
            RemoveHandleMessage((int)NetProtoType.DropPool, OnHandleDropPool);

            RemoveHandleMessage((int)NetProtoType.PlayerLv, OnHandlePlayerLvUpdate);
            RemoveHandleMessage((int)NetProtoType.PlayerInitChallenge, OnHandlePlayerInitChallenge);
            RemoveHandleMessage((int)HotFixCmdEnum.FightSaveRestartS2C, OnHandleSaveFightAsgS2C);


            RemoveHandleMessage((int)NetProtoType.PlayerInitTaskMain, OnHandlePlayerInitTaskMain);
            RemoveHandleMessage((int)NetProtoType.TaskMainUpdate, OnHandleTaskMainUpdate);
            RemoveHandleMessage((int)NetProtoType.PlayerInitTaskDaily, OnHandlePlayerInitTaskDaily);
            RemoveHandleMessage((int)NetProtoType.TaskDailyUpdate, OnHandleTaskDailyUpdate);

            RemoveHandleMessage((int)NetProtoType.ErrorMessage, OnHandleErrorMessage);
            RemoveHandleMessage((int)NetProtoType.HeartBeat, OnHandleHeartBeat);
            RemoveHandleMessage((int)NetProtoType.NormalRewardUI, OnHandleNormalRewardUi);
            RemoveHandleMessage((int)NetProtoType.PlayerFightInit, OnHandlePlayerFightInit);

            RemoveHandleMessage((int)NetProtoType.DriftingBottleInit   , OnHandleDriftingBottleInit);

            RemoveHandleMessage((int)NetProtoType.TempleInit           , OnHandleTempleInit);
            RemoveHandleMessage((int)NetProtoType.TempleActive         , OnHandleTempleActive);

            RemoveHandleMessage((int)HotFixCmdEnum.PlayerReconnectS2C, OnHandlePlayerReconnect);
            RemoveHandleMessage((int)NetProtoType.ReConnectFinish, OnHandleReConnectFinish);



            RemoveHandleMessage((int)NetProtoType.InitSigninDataS2C, OnHandleSigninInitS2C);
            RemoveHandleMessage((int)NetProtoType.SigninGetRewardS2C, OnHandleSigninGetRewardS2C);
            RemoveHandleMessage((int)NetProtoType.UpdateSigninDataS2C, OnHandleSigninUpdateS2C);


            RemoveHandleMessage((int)NetProtoType.SkillSetUseS2CMsg, OnHandleSkillSetUse);


            RemoveHandleMessage((int)NetProtoType.InitClientSaveData, OnHandleInitClientSaveDataS2C);

            RemoveHandleMessage((int)NetProtoType.InitOpenBagS2CMsg, OnHandleInitOpenBagS2C);
            RemoveHandleMessage((int)NetProtoType.OpenBagS2CMsg, OnHandleOpenBagS2C);
        }
        #region NETMESSAGE

        /// <summary>
        /// Both this and the init message overwrite GameData.OpenBagCount with the server's
        /// NOpenBagCount.
        /// </summary>
        void OnHandleOpenBagS2C(MSGProtoBuf obj)
        {
            OpenBag_S2C aPlayerLogin = OpenBag_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.OpenBagCount = aPlayerLogin.NOpenBagCount;
        }

        void OnHandleInitOpenBagS2C(MSGProtoBuf obj)
        {
            OpenBagInit_S2C aPlayerLogin = OpenBagInit_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.OpenBagCount = aPlayerLogin.NOpenBagCount;
        }
        
        void OnHandleInitClientSaveDataS2C(MSGProtoBuf obj)
        {
            InitClientSaveData_S2C aPlayerLogin = InitClientSaveData_S2C.Parser.ParseFrom(obj.Bytes);
            // The parsed save-data message is handed whole to HotFixGameData.InitByMsg.
            HotFixSingleton<HotFixGameData>.Instance.InitByMsg(aPlayerLogin);            
        }

        void OnHandleSkillSetUse(MSGProtoBuf obj)
        {
            var stc = SkillSetUse_S2C.Parser.ParseFrom(obj.Bytes);
            // Stores the server's placed skills for one group as a list.
            Singleton<GameData>.Instance.AddSkillGroup(stc.Group, stc.PlaceSkill.ToList());
        }

        /// <summary>
        /// After marking the claimed day, it recounts the claimable days and pushes that count to
        /// the "Lobby.signin" red-dot key.
        /// </summary>
        void OnHandleSigninGetRewardS2C(MSGProtoBuf obj)
        {
            SigninGetReward_S2C aSigninGetReward = SigninGetReward_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.UpdateOneSigninData(aSigninGetReward.NDay);
            int nCanSigninDate = Singleton<GameData>.Instance.GetCanSigninDataNum();
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.signin", nCanSigninDate);
        }

        void OnHandleSigninUpdateS2C(MSGProtoBuf obj)
        {
            SigninUpdate_S2C aSigninUpdate = SigninUpdate_S2C.Parser.ParseFrom(obj.Bytes);
            // Same as the reward path: apply the server's current day and sign and reward info,
            // then refresh the "Lobby.signin" count.
            Singleton<GameData>.Instance.UpdateSigninData(aSigninUpdate.CurrDay, aSigninUpdate.SignInfo, aSigninUpdate.RewardInfo);
            int nCanSigninDate = Singleton<GameData>.Instance.GetCanSigninDataNum();
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.signin", nCanSigninDate);
        }
        /// <summary>
        /// Full reset of the sign-in data before the server state is applied. Unlike the update
        /// paths, it does not push a red-dot count.
        /// </summary>
        void OnHandleSigninInitS2C(MSGProtoBuf obj)
        {
            SigninInit_S2C aSigninInit = SigninInit_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.InitSigninData();
            Singleton<GameData>.Instance.UpdateSigninData(aSigninInit.CurrDay, aSigninInit.SignInfo, aSigninInit.RewardInfo);
        }

        /// <summary>
        /// Applies each entry's Key and Value to the temple data over the existing state, with no
        /// reset first.
        /// </summary>
        void OnHandleTempleActive(MSGProtoBuf obj)
        {
            var data = TempleActive_S2C.Parser.ParseFrom(obj.Bytes);
            for (int i = 0; i < data.TempleVO.Count; i++)
            {
                Singleton<GameData>.Instance.UpdateTempleSaveDataBySNAndLv(data.TempleVO[i].Key, data.TempleVO[i].Value);
            }
        }

        void OnHandleTempleInit(MSGProtoBuf obj)
        {
            // The temple data is cleared before parsing, then every entry from the server is
            // applied, so entries missing from the message do not survive.
            Singleton<GameData>.Instance.InitTempleSaveData();
            var data = TempleInit_S2C.Parser.ParseFrom(obj.Bytes);
            for (int i = 0; i < data.TempleVO.Count; i++)
            {
                Singleton<GameData>.Instance.UpdateTempleSaveDataBySNAndLv(data.TempleVO[i].Key, data.TempleVO[i].Value);
            }
        }

        //断线重连
        void OnHandlePlayerReconnect(MSGProtoBuf obj)
        {
            PlayerReconnect_S2C aPlayerLogin = PlayerReconnect_S2C.Parser.ParseFrom(obj.Bytes);
            nReConnectCount = 0;
            bReConnectBackFinish = true;
        }

        //漂流瓶消息
        void OnHandleDriftingBottleInit(MSGProtoBuf obj)
        {
            // Each server entry becomes a DriftingBottleSaveData: Id and Sn are copied, CreateTime
            // is converted with MyTools.JavaTimeChangeCSTime, and the full list goes to
            // InitDriftingBottleItem.
            DriftingBottleInit_S2C aPlayerLogin = DriftingBottleInit_S2C.Parser.ParseFrom(obj.Bytes);

            List<DriftingBottleSaveData> aList = new List<DriftingBottleSaveData>();
            for (int i = 0; i < aPlayerLogin.Vo.Count; i++)
            {
                DriftingBottleSaveData temp = new DriftingBottleSaveData();
                temp.m_nOnlySn = aPlayerLogin.Vo[i].Id;
                temp.m_nItemSN = aPlayerLogin.Vo[i].Sn;
                temp.m_tStartTime = MyTools.JavaTimeChangeCSTime(aPlayerLogin.Vo[i].CreateTime);
                aList.Add(temp);
            }
            Singleton<GameData>.Instance.InitDriftingBottleItem(aList);
        }


        //初始化战斗 服务端需要知道客户端是否有保存战斗数据  否则结算的时候不会给客户端恢复战斗数据
        void OnHandlePlayerFightInit(MSGProtoBuf obj)
        {
            PlayerFightInit_S2C aPlayerLogin = PlayerFightInit_S2C.Parser.ParseFrom(obj.Bytes);
            // Records whether the server holds a saved fight for this player.
            Singleton<GameData>.Instance.m_aSaveData.bHasRunTimeData = aPlayerLogin.HadSave;
        }

        //常规奖励弹出
        void OnHandleNormalRewardUi(MSGProtoBuf obj)
        {
            // Turns each reward entry into a CommonItemClass. The SN is converted from the type
            // and raw SN with MyTools.GetSNByTypeAndSN, the type is cast to T_ItemType, and the
            // list opens the common reward UI with a localized title.
            NormalRewardUI_S2C aPlayerLogin = NormalRewardUI_S2C.Parser.ParseFrom(obj.Bytes);

            List<CommonItemClass> aList = new List<CommonItemClass>();
            for (int i = 0; i < aPlayerLogin.RewardVO.Count; i++)
            {
                CommonItemClass aItemClass = new CommonItemClass();
                aItemClass.sn = MyTools.GetSNByTypeAndSN((T_ItemType)aPlayerLogin.RewardVO[i].Type, aPlayerLogin.RewardVO[i].Sn);
                aItemClass.type = (T_ItemType)aPlayerLogin.RewardVO[i].Type;
                aItemClass.num = aPlayerLogin.RewardVO[i].Num;

                aList.Add(aItemClass);
            }

            string aShowStr = Singleton<GameRunTimeData>.Instance.GetLanguageData(30047);

            HotFixSingleton<HotFixUIManager>.Instance.OpenaCommonRewardUILogic(aList, aShowStr);
        }

        //心跳消息
        void OnHandleHeartBeat(MSGProtoBuf obj)
        {
            // The only place the 60 second timeout is reset.
            fHeartBeatOut = 0;
        }

        /// <summary>
        /// Sending restarts the 5 second send timer. It does not touch the timeout timer, which
        /// only a server reply resets.
        /// </summary>
        void SendHeat()
        {
            fHeartBeat = 0;
            HeartBeat_C2S c2sLogin = new HeartBeat_C2S();
            TcpSocket.Instance.SendMessage(NetProtoType.HeartBeatC2S, c2sLogin);
        }

        //服务器错误消息
        void OnHandleErrorMessage(MSGProtoBuf obj)
        {
            // Looks up the localized text for the server's error code. An empty lookup logs the
            // raw code, anything else logs the text.
            ErrorMessage_S2C aH7Message = ErrorMessage_S2C.Parser.ParseFrom(obj.Bytes);

            string aErrorStr = Singleton<GameRunTimeData>.Instance.GetNetLanguageData(aH7Message.ErrorCode);

            if (string.IsNullOrEmpty(aErrorStr))
            {
                MyLog.LogError("服务器错误码 ID：",aH7Message.ErrorCode);
            }
            else
            {
                MyLog.LogError("服务器错误码：", aErrorStr);
            }
        }

        //战斗存档
        void OnHandleSaveFightAsgS2C(MSGProtoBuf obj)
        {
            // Rebuilds the saved run-time fight state from the server and starts the game from it.
            // The new SaveRunTimeData is installed on GameData before it is filled, and every
            // later read of m_aSaveRunTimeData in this method goes through that same object.
            FightSaveRestart_S2C aSaveFight = FightSaveRestart_S2C.Parser.ParseFrom(obj.Bytes);

            SaveRunTimeData aRunTimSaveData = new SaveRunTimeData();
            Singleton<GameData>.Instance.m_aSaveRunTimeData = aRunTimSaveData;
            aRunTimSaveData.nHeroSN = aSaveFight.Asg.HeroSN;
            aRunTimSaveData.nCurSceneLinkMonsterSN = aSaveFight.Asg.CurSceneLinkMonsterSN;
            aRunTimSaveData.nEndLessIndex = aSaveFight.Asg.EndLessIndex;
            aRunTimSaveData.nSceneDataIndex = aSaveFight.Asg.SceneDataIndex;
            aRunTimSaveData.m_nSceneType = aSaveFight.Asg.SceneType;
            aRunTimSaveData.m_nSceneSN = aSaveFight.Asg.SceneSN;
            aRunTimSaveData.m_nCurCopeSceneIndex = aSaveFight.Asg.CurCopeSceneIndex;

            aRunTimSaveData.LastRereshMapLayer = aSaveFight.Asg.LastRefreshMapLayer;
            aRunTimSaveData.LastRereshMapSN = aSaveFight.Asg.LastRefreshMapSN;

            aRunTimSaveData.nRandomRoomLayer = aSaveFight.Asg.RandomRoomLayer;
            aRunTimSaveData.nRandomRoomSN = aSaveFight.Asg.RandomRoomSN;

            // Each optional list is allocated only when the server sent at least one entry. An
            // empty list from the server leaves the field as a fresh SaveRunTimeData has it.
            if (aSaveFight.Asg.ItemData != null && aSaveFight.Asg.ItemData.Count > 0)
            {
                aRunTimSaveData.ltItemData = new List<KeyValue>();
                for (int i = 0; i < aSaveFight.Asg.ItemData.Count; i++)
                {
                    aRunTimSaveData.ltItemData.Add(new KeyValue(aSaveFight.Asg.ItemData[i].Key, aSaveFight.Asg.ItemData[i].Value));
                }
            }

            if (aSaveFight.Asg.BaseAttribute != null && aSaveFight.Asg.BaseAttribute.Count > 0)
            {
                aRunTimSaveData.ltBaseAttribute = new List<KeyValue>();
                for (int i = 0; i < aSaveFight.Asg.BaseAttribute.Count; i++)
                {
                    // Each base attribute value has PublicConst.nXXX added to it on load. Summon
                    // attributes further down are copied without this offset.
                    aRunTimSaveData.ltBaseAttribute.Add(new KeyValue(aSaveFight.Asg.BaseAttribute[i].Key, aSaveFight.Asg.BaseAttribute[i].Value + PublicConst.nXXX));
                }
            }

            if (aSaveFight.Asg.SpBuff != null && aSaveFight.Asg.SpBuff.Count > 0)
            {
                aRunTimSaveData.ltSPBuff = new List<int>();
                for (int i = 0; i < aSaveFight.Asg.SpBuff.Count; i++)
                {
                    aRunTimSaveData.ltSPBuff.Add(aSaveFight.Asg.SpBuff[i]);
                }
            }

            if (aSaveFight.Asg.Buff != null && aSaveFight.Asg.Buff.Count > 0)
            {
                aRunTimSaveData.ltBuff = new List<RunTime_Buff>();
                for (int i = 0; i < aSaveFight.Asg.Buff.Count; i++)
                {
                    RunTime_Buff aBUff = new RunTime_Buff();
                    aBUff.nSkillSN = aSaveFight.Asg.Buff[i].NSkillSN;
                    aBUff.m_nBuffSN = aSaveFight.Asg.Buff[i].NBuffSN;
                    aBUff.m_fCurTime = aSaveFight.Asg.Buff[i].FCurTime;
                    aBUff.nLevel = aSaveFight.Asg.Buff[i].NLevel;
                    aBUff.m_fCurValue = aSaveFight.Asg.Buff[i].FCurValue;
                    aBUff.m_nCurAttackNum = aSaveFight.Asg.Buff[i].NCurAttackNum;
                    aRunTimSaveData.ltBuff.Add(aBUff);
                }
            }

            if (aSaveFight.Asg.Skill != null && aSaveFight.Asg.Skill.Count > 0)
            {
                aRunTimSaveData.ltSkill = new List<RunTime_Skill>();
                for (int i = 0; i < aSaveFight.Asg.Skill.Count; i++)
                {
                    RunTimeSkillVO aSkillData = aSaveFight.Asg.Skill[i];
                    RunTime_Skill aSkill = new RunTime_Skill();
                    aSkill.nSkillSN = aSkillData.NSkillSN;
                    // A skill's talent list is created only when it has talents, and each talent
                    // becomes a RunTime_Talent carrying its step and talent value.
                    if (aSkillData.LtNewBuffSN != null && aSkillData.LtNewBuffSN.Count > 0)
                    {
                        aSkill.ltNewBuffSN = new List<RunTime_Talent>();
                        for (int j = 0; j < aSkillData.LtNewBuffSN.Count; j++)
                        {
                            RunTime_Talent temp = new RunTime_Talent();
                            temp.nStep = aSkillData.LtNewBuffSN[j].NStep;
                            temp.nTalent = aSkillData.LtNewBuffSN[j].NTalent;
                            aSkill.ltNewBuffSN.Add(temp);
                        }
                    }
                    aRunTimSaveData.ltSkill.Add(aSkill);
                }
            }

            if (aSaveFight.Asg.UseSkill != null && aSaveFight.Asg.UseSkill.Count > 0)
            {
                aRunTimSaveData.ltUseSkill = new List<KeyValue>();
                for (int i = 0; i < aSaveFight.Asg.UseSkill.Count; i++)
                {
                    aRunTimSaveData.ltUseSkill.Add(new KeyValue(aSaveFight.Asg.UseSkill[i].Key, aSaveFight.Asg.UseSkill[i].Value));
                }
            }

            if (aSaveFight.Asg.KillEnemy != null && aSaveFight.Asg.KillEnemy.Count > 0)
            {
                aRunTimSaveData.ltKillEnemy = new List<KeyValue>();
                for (int i = 0; i < aSaveFight.Asg.KillEnemy.Count; i++)
                {
                    aRunTimSaveData.ltKillEnemy.Add(new KeyValue(aSaveFight.Asg.KillEnemy[i].Key, aSaveFight.Asg.KillEnemy[i].Value));
                }
            }

            if (aSaveFight.Asg.SaveRunTimeSummon != null && aSaveFight.Asg.SaveRunTimeSummon.Count > 0)
            {
                aRunTimSaveData.ltSaveRunTimeSummon = new List<SaveRunTimeSummon>();
                for (int i = 0; i < aSaveFight.Asg.SaveRunTimeSummon.Count; i++)
                {
                    RunTimeSummonVO aServerData = aSaveFight.Asg.SaveRunTimeSummon[i];

                    SaveRunTimeSummon aSaveData = new SaveRunTimeSummon();
                    aSaveData.nSN = aServerData.Sn;
                    aSaveData.nSkillSN = aServerData.SkillSN;
                    // Unlike the top-level lists, each summon's attribute list is always created,
                    // even when empty.
                    aSaveData.ltBaseAttribute = new List<KeyValue>();
                    for (int j = 0; j < aServerData.BaseAttribute.Count; j++)
                    {
                        aSaveData.ltBaseAttribute.Add(new KeyValue(aServerData.BaseAttribute[j].Key, aServerData.BaseAttribute[j].Value));
                    }
                    aRunTimSaveData.ltSaveRunTimeSummon.Add(aSaveData);
                }
            }

            aRunTimSaveData.nFuHuoCount = aSaveFight.Asg.FuHuoCount;
            
            // Unlike the lists above, this one is not created here, so a fresh SaveRunTimeData
            // must already hold it.
            for (int i = 0; i < aSaveFight.Asg.RealWuJinTiaozhanBuff.Count; i++)
            {
                var aKey = aSaveFight.Asg.RealWuJinTiaozhanBuff[i];

                KeyValue aValue = new KeyValue();
                aValue.m_nKey = aKey.Key;
                aValue.m_nValue = aKey.Value;
                aRunTimSaveData.ltRealWuJinTiaozhanBuff.Add(aValue);
            }
            
            aRunTimSaveData.nNoSelect = aSaveFight.Asg.NoSelect;
            
            aRunTimSaveData.nRandomSkillType = aSaveFight.Asg.RandomSkillType;

            // An Id of 0 means there is no challenge, and aSaveRunTimeChallengData is then left
            // unset.
            if (aSaveFight.Asg.SaveRunTimeChallengData != null && aSaveFight.Asg.SaveRunTimeChallengData.Id != 0)
            {
                SaveRunTimeChallengData aData = new SaveRunTimeChallengData();
                aData.nID = aSaveFight.Asg.SaveRunTimeChallengData.Id;
                aData.bRunTimeFinish = aSaveFight.Asg.SaveRunTimeChallengData.RunTimeFinish;
                aRunTimSaveData.aSaveRunTimeChallengData = aData;
            }

            aRunTimSaveData.bLoopNormal = aSaveFight.Asg.LoopNormal;
            aRunTimSaveData.CurNormalMainLv = aSaveFight.Asg.CurNormalMainLv;
            aRunTimSaveData.CurNormalLv = aSaveFight.Asg.CurNormalLv;

            // The saved scene SN must match an entry in ltWujingCopeSceneData, because the scene
            // type is read straight from the match on the next line.
            PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(x => x.m_nSN == Singleton<GameData>.Instance.m_aSaveRunTimeData.m_nSceneSN);
            PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
            PublicConst.m_nCurCopeSceneIndex = Singleton<GameData>.Instance.m_aSaveRunTimeData.m_nCurCopeSceneIndex;
            PublicConst.bLoopNormal = aRunTimSaveData.bLoopNormal; PublicConst.CurNormalMainLv = aRunTimSaveData.CurNormalMainLv; PublicConst.CurNormalLv = aRunTimSaveData.CurNormalLv;
            SaveRunTimeChallengData aChallenge = aRunTimSaveData.aSaveRunTimeChallengData;
            // Example: saved challenge Id 7 with RunTimeFinish true gives SetCurChallengeData(7)
            // and Challenge_Achieve. No saved challenge gives SetCurChallengeData(0) and
            // E_State_GoIng.
            Singleton<ChallengeDataManager>.Instance.SetCurChallengeData(aChallenge != null ? aChallenge.nID : 0);
            Singleton<ChallengeDataManager>.Instance.ChangeChallengeState(aChallenge != null && aChallenge.bRunTimeFinish ? T_State.Challenge_Achieve : T_State.E_State_GoIng);

            // Triggered right away rather than queued, and only after all the PublicConst scene
            // and challenge state above has been set.
            Cmd_StartGame aCreateFS = new Cmd_StartGame();
            HotFixSingleton<HotFixCommandManager>.Instance.VTriggerCommand(aCreateFS);
        }

        //任务
        void OnHandleTaskDailyUpdate(MSGProtoBuf obj)
        {
            // Each entry passes its SN, count and status to InitDailyTaskSaveData, the same call
            // the init message uses.
            TaskDailyUpdate_S2C aTaskMain = TaskDailyUpdate_S2C.Parser.ParseFrom(obj.Bytes);
            for (int i = 0; i < aTaskMain.Vo.Count; i++)
            {
                Singleton<GameData>.Instance.InitDailyTaskSaveData(aTaskMain.Vo[i].Sn, aTaskMain.Vo[i].Count, aTaskMain.Vo[i].Status);
            }
        }

        //任务
        void OnHandlePlayerInitTaskDaily(MSGProtoBuf obj)
        {
            PlayerInitTaskDaily_S2C aTaskMain = PlayerInitTaskDaily_S2C.Parser.ParseFrom(obj.Bytes);
            for (int i = 0; i < aTaskMain.Vo.Count; i++)
            {
                Singleton<GameData>.Instance.InitDailyTaskSaveData(aTaskMain.Vo[i].Sn, aTaskMain.Vo[i].Count, aTaskMain.Vo[i].Status);
            }


            //获取到宝箱的领取状态
            Singleton<GameData>.Instance.m_aSaveData.bMeiRiBaoXiangReceive = aTaskMain.BoxHadReward;
        }

        //任务
        void OnHandleTaskMainUpdate(MSGProtoBuf obj)
        {
            // Main-task updates reuse InitMainTaskSaveData per entry, just as the init message
            // does.
            RepeatedField<TaskVO> aTaskMain = TaskMainUpdate_S2C.Parser.ParseFrom(obj.Bytes).Vo;
            for (int i = 0; i < aTaskMain.Count; i++)
            {
                Singleton<GameData>.Instance.InitMainTaskSaveData(aTaskMain[i].Sn, aTaskMain[i].Count, aTaskMain[i].Status);
            }
        }

        //任务
        void OnHandlePlayerInitTaskMain(MSGProtoBuf obj)
        {
            RepeatedField<TaskVO> aTaskMain = PlayerInitTaskMain_S2C.Parser.ParseFrom(obj.Bytes).Vo;
            for (int i = 0; i < aTaskMain.Count; i++)
            {
                Singleton<GameData>.Instance.InitMainTaskSaveData(aTaskMain[i].Sn, aTaskMain[i].Count, aTaskMain[i].Status);
            }
        }
        //挑战的数据获取
        void OnHandlePlayerInitChallenge(MSGProtoBuf obj)
        {
            PlayerInitChallenge_S2C aChallen = PlayerInitChallenge_S2C.Parser.ParseFrom(obj.Bytes);
            for (int i = 0; i < aChallen.Vo.Count; i++)
            {
                // Each entry's Quality is cast to T_Quality and its buff ids are copied to a list
                // before being stored.
                Singleton<GameData>.Instance.InitChallengeSaveData(aChallen.Vo[i].Id, (T_Quality)aChallen.Vo[i].Quality, aChallen.Vo[i].BuffIds.ToList(), aChallen.Vo[i].TargetId, aChallen.Vo[i].Status);
            }
            //获取到挑战数据 通知战五挑战 那边可以获取去数据 进行刷新
            Singleton<ChallengeDataManager>.Instance.GetChallengeData();
        }
        //世界等级
        void OnHandlePlayerLvUpdate(MSGProtoBuf obj)
        {
            PlayerLvUpdate_S2C aPlayerLv = PlayerLvUpdate_S2C.Parser.ParseFrom(obj.Bytes);
            // Stores the level and exp, then queues a world-exp refresh so the display catches up.
            Singleton<GameData>.Instance.InitWorldSaveData(aPlayerLv.Lv, aPlayerLv.Exp);
            Cmd_RefreshWorldExp aCreateFS = new Cmd_RefreshWorldExp();
            HotFixSingleton<HotFixCommandManager>.Instance.VQueueCommand(aCreateFS);
        }

        //掉落池子
        void OnHandleDropPool(MSGProtoBuf obj)
        {
            DropPool_S2C aDropPool = DropPool_S2C.Parser.ParseFrom(obj.Bytes);
            // Replaces the three random pools with the server's skill, talent and scene id lists.
            Singleton<GameData>.Instance.SetRandomSkill(aDropPool.SkillIds.ToList());
            Singleton<GameData>.Instance.SetRandomTalent(aDropPool.TalentIds.ToList());
            Singleton<GameData>.Instance.SetRandomSceneItem(aDropPool.SceneIds.ToList());
        }

        //英雄更新
        void OnHandleHeroUpdate(MSGProtoBuf obj)
        {
            HeroUpdate_S2C aHeroUpdate = HeroUpdate_S2C.Parser.ParseFrom(obj.Bytes);
            for (int i = 0; i < aHeroUpdate.Vo.Count; i++)
            {
                // Writes each hero's SN, level and exp through InitHero, the same call the login
                // hero message uses.
                Singleton<GameData>.Instance.InitHero(aHeroUpdate.Vo[i].Sn, aHeroUpdate.Vo[i].Lv, aHeroUpdate.Vo[i].Exp);
            }
        }

        //金钱更新
        void OnHandleUpdataMoneyBagDiamond(MSGProtoBuf obj)
        {
            var aPlayerLogin = MoneyBagDiamondUpdate_S2C.Parser.ParseFrom(obj.Bytes);
            // The new total replaces the stored diamond count, and then a refresh is queued; the
            // gold handler below does the same.
            Singleton<GameData>.Instance.m_aSaveData.nDiamondNum = aPlayerLogin.Diamond;
            Cmd_RefreshDiamonds aRefreshDiamonds = new Cmd_RefreshDiamonds();
            HotFixSingleton<HotFixCommandManager>.Instance.VQueueCommand(aRefreshDiamonds);
        }
        void OnHandleUpdataMoneyBagGold(MSGProtoBuf obj)
        {
            var aPlayerLogin = MoneyBagGoldUpdate_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.m_aSaveData.nGoldNum = aPlayerLogin.Gold;
            Cmd_RefreshGold aRefreshGold = new Cmd_RefreshGold();
            HotFixSingleton<HotFixCommandManager>.Instance.VQueueCommand(aRefreshGold);
        }

        void OnHandleInitMoneyBagMsg(MSGProtoBuf obj)
        {
            PlayerInitMoneyBag_S2C aPlayerLogin = PlayerInitMoneyBag_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.m_aSaveData.nGoldNum = aPlayerLogin.Gold;
            Singleton<GameData>.Instance.m_aSaveData.nDiamondNum = aPlayerLogin.Diamond;

            // The initial balances are saved right away. No refresh command is queued here, unlike
            // the gold and diamond update handlers.
            Singleton<GameData>.Instance.SavePlayerData(true);
        }

        //技能更新
        void OnHandleUpdataSkill(MSGProtoBuf obj)
        {
            SkillUpdate_S2C aSkillUpdata = SkillUpdate_S2C.Parser.ParseFrom(obj.Bytes);
            if (aSkillUpdata.SkillInfoData != null) {
				foreach (var item in aSkillUpdata.SkillInfoData) {
					// aTalentData is passed as null when the entry has no talent data. Otherwise
					// each talent becomes a KeyValue with the talent SN as key and the step as
					// value.
					List<KeyValue> aTalentData = null;
					if (item.TalentData != null) {
						aTalentData = new List<KeyValue>();
						foreach (var m in item.TalentData) {
							KeyValue aKey = new KeyValue();
							aKey.m_nKey = m.NTalentSN;
							aKey.m_nValue = m.NStep;
							aTalentData.Add(aKey);
						}
					}
					Singleton<GameData>.Instance.UpdateSkillData (item.Sn, item.Lv, item.Num, item.BreakLv, item.SoltNum, item.New, aTalentData);
				}
			}
        }

        //物品更新
        void OnHandleUpdataItem(MSGProtoBuf obj)
        {
            ItemUpdate_S2C aPlayerLogin = ItemUpdate_S2C.Parser.ParseFrom(obj.Bytes);
            if (aPlayerLogin.ItemInfoData != null)
            {
                // A single command collects the SN of every updated item and is queued once after
                // all of them are stored.
                HotFixCmd_UpdateItem aCmdUpdateItem = new HotFixCmd_UpdateItem();
                foreach (var item in aPlayerLogin.ItemInfoData)
                {
                    aCmdUpdateItem.ltItemSN.Add(item.Sn);
                    Singleton<GameData>.Instance.UpdateCommoneItem(item.Id, item.Sn, item.Num);
                }
                HotFixSingleton<HotFixCommandManager>.Instance.VQueueCommand(aCmdUpdateItem);
            }
        }

        void OnHandleLoginMsg(MSGProtoBuf obj)
        {
            PlayerLogin_S2C aPlayerLogin = PlayerLogin_S2C.Parser.ParseFrom(obj.Bytes);

            // Marks login as done, which turns on the timers in Tick. Resetting fHeartBeat puts
            // the first heartbeat about 5 seconds after this reply.
            bLoginFinish = true;
            fHeartBeat = 0;

            Singleton<GameData>.Instance.InitWorldSaveData(aPlayerLogin.Player.Lv, aPlayerLogin.Player.Exp);

            RepeatedField<int> ltInt = aPlayerLogin.Player.LvRewardRecord;
            // The level-reward record is copied into a plain list before InitListWorldSaveData
            // runs, which is called after the copy.
            Singleton<GameData>.Instance.m_aSaveData.ltWorldRewardRecieve = ltInt.ToList();
            Singleton<GameData>.Instance.InitListWorldSaveData();


            Singleton<GameData>.Instance.SetPId(aPlayerLogin.Player.Id);

        }
        void OnHandleLoginInitSkillMsg(MSGProtoBuf obj)
        {
            PlayerInitSkillInfo_S2C aPlayerInitData = PlayerInitSkillInfo_S2C.Parser.ParseFrom(obj.Bytes);

            if (aPlayerInitData.SkillInfoData != null)
            {
                foreach (var item in aPlayerInitData.SkillInfoData)
                {
                    // Adds each skill and then its talents. AddTalentToSkill is always given 0 as
                    // its first argument here.
                    Singleton<GameData>.Instance.AddSkillByNet(item.Sn, item.Lv, item.Num, item.BreakLv, item.SoltNum);
                    if (item.TalentData != null)
                    {
                        foreach (var m in item.TalentData)
                        {
                            Singleton<GameData>.Instance.AddTalentToSkill(0,item.Sn, m.NTalentSN, m.NStep);
                        }
                    }
                }
            }

            // The groups are reset before the server's groups are added, so a repeated init
            // message does not stack groups.
            Singleton<GameData>.Instance.InitSkillGroup();
            if (aPlayerInitData.Group != null) {
				for(int mIndex=0;mIndex< aPlayerInitData.Group.Count; mIndex++) {
					Singleton<GameData>.Instance.AddSkillGroup(aPlayerInitData.Group[mIndex].GroupId, aPlayerInitData.Group[mIndex].PlaceSkill.ToList());
				}
			}

            Singleton<GameData>.Instance.CurSelectSkillGroupIndxe = aPlayerInitData.CurrGroup;
        }

        void OnHandleLoginInitHeroMsg(MSGProtoBuf obj)
        {
            PlayerLoginInitHero_S2C aPlayerInitData = PlayerLoginInitHero_S2C.Parser.ParseFrom(obj.Bytes);
            // The selected hero is set before the hero list is loaded.
            Singleton<GameData>.Instance.SelectHeroSN = aPlayerInitData.SelectHeroSN;
            if (aPlayerInitData.HeroInfoData != null)
            {
                foreach (var item in aPlayerInitData.HeroInfoData)
                {
                    Singleton<GameData>.Instance.InitHero(item.Sn, item.Lv, item.Exp);
                }
            }
        }
        void OnHandleLoginInitItemMsg(MSGProtoBuf obj)
        {
            PlayerInitItemInfo_S2C aPlayerInitData = PlayerInitItemInfo_S2C.Parser.ParseFrom(obj.Bytes);
            // The item list is cleared first, so the server's list fully replaces the local items.
            // Every item is also written to the error log.
            Singleton<GameData>.Instance.m_aSaveData.m_ltItemSaveData.Clear();
            if (aPlayerInitData.ItemInfoData != null)
            {
                foreach (var item in aPlayerInitData.ItemInfoData)
                {
                    Singleton<GameData>.Instance.UpdateCommoneItem(item.Id, item.Sn, item.Num);
                    UnityEngine.Debug.LogError("OnHandleLoginInitItemMsg " + item.Id + "  " + item.Sn + "  num " + item.Num);
                }
            }
        }
        void OnHandleLoginInitChuanguanMsg(MSGProtoBuf obj)
        {
            PlayerInitChuangGuanInfo_S2C aPlayerInitData = PlayerInitChuangGuanInfo_S2C.Parser.ParseFrom(obj.Bytes);
            // Defaults to an empty list, so InitChuangguangData never receives null reward data.
            List<int> ltReceiveRewardData = new List<int>();
            if (aPlayerInitData.ReceiveRewardData != null)
            {
                ltReceiveRewardData = aPlayerInitData.ReceiveRewardData.ToList();
            }
            HotFixSingleton<HotFixGameData>.Instance.InitChuangguangData(aPlayerInitData.MaxMainLv, aPlayerInitData.MaxLv, aPlayerInitData.MainLv, aPlayerInitData.Lv, ltReceiveRewardData, aPlayerInitData.FirstPass);
        }

        /// <summary>
        /// Records a "Key_Login" tracking event with no extra data, then queues Cmd_NetLogin.
        /// </summary>
        void OnHandleLoginInitFinish(MSGProtoBuf obj)
        {
            //打点
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_Login", null);

            Cmd_NetLogin aBackToLobbyData = new Cmd_NetLogin();
            HotFixSingleton<HotFixCommandManager>.Instance.VQueueCommand(aBackToLobbyData);
        }

        #endregion
    }
}
