/*
 * Runs the hot-fix side of the main fight scene by sitting between a host MainGameSceneLogic and a
 * HotFixParentSceneManagerBase. Most properties and several methods pass straight through to the
 * host, so InitHost must run before they are used. CreateManager builds the parent scene manager,
 * and UpdateTick, the death, wave and buff calls, and Release then drive it. Three server
 * end-of-battle messages turn their reward lists into sorted client rewards, show the victory UI,
 * queue a player-victory command and log statistics. HotFixBossSceneManager is a boss scene
 * manager that spawns one boss wave and, after the boss dies, ends the scene and hands out boss
 * rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto.HotFix;
using NetEngine;


namespace HotFix
{
    /// <summary>
    /// Keeps a host MainGameSceneLogic, a main menu UI logic and, once CreateManager has run, a
    /// parent scene manager that owns the per-mode scene logic.
    /// </summary>
    public class HotFixMainGameSceneLogic : HotFixLogicSceneBase, HotFixMainGameSceneLogicInterface
    {
        public HotFixMainMenuUILogic                m_aHotFixMainMenuUILogic = null;
        public MainGameSceneLogic                   m_aHost = null;
        public HotFixParentSceneManagerBase         m_aParentSceneManagerBase = null;

        #region  依赖属性

        /// <summary>
        /// Reads and writes the host's field directly, so it throws if m_aHost is still null; the
        /// same holds for every host-backed property below.
        /// </summary>
        public SceneControl             m_aSceneControl
        {
            get{
                return m_aHost.m_aSceneControl;
            }
            set{
                m_aHost.m_aSceneControl = value;
            }
        }

        /// <summary>
        /// Writing false here is how GotoNextScene unpauses the host before it moves on to the next
        /// scene.
        /// </summary>
        public bool                   bPuse
        {
            get
            {
                return m_aHost.bPuse;
            }
            set
            {
                m_aHost.bPuse = value;
            }
        }

        public BaseGenerator       m_aLevelGenerator
        {
            get
            {
                return m_aHost.m_aLevelGenerator;
            }
            set
            {
                m_aHost.m_aLevelGenerator = value;
            }
        }
        public  MainUI                m_aMainUI
        {
            get
            {
                return m_aHost.m_aMainUI;
            }
            set
            {
                m_aHost.m_aMainUI = value;
            }
        }

        public int nDaluandouIndex
        {
            get
            {
                return m_aHost.nDaluandouIndex;
            }
            set
            {
                m_aHost.nDaluandouIndex = value;
            }
        }

        public int nFuHuoCount
        {
            get
            {
                return m_aHost.nFuHuoCount;
            }
            set
            {
                m_aHost.nFuHuoCount = value;
            }
        }

        /// <summary>
        /// Read-only, and it comes from the parent scene manager rather than the host, so it is not
        /// usable until CreateManager has run.
        /// </summary>
        public int nEndLessIndex
        {
            get
            {
                return m_aParentSceneManagerBase.nEndLessIndex;
            }
        }

        #endregion

        public void OpenHotFixMainMenuUI()
        {
            // Calling this before Create leaves the menu logic null and throws.
            m_aHotFixMainMenuUILogic.Open();
        }

        public override void Create()
        {
            // The base setup runs first, then the scene type is marked as a fight scene and a
            // fresh main menu UI logic is created and initialised.
            base.Create();

            m_eLogicSceneType = HotFixT_LogicSceneType.E_Fight;
            m_aHotFixMainMenuUILogic = new HotFixMainMenuUILogic();
            m_aHotFixMainMenuUILogic.Init();
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// The base tick runs first; the parent scene manager is ticked only after CreateManager
        /// has built it, so ticks that arrive earlier are skipped for it.
        /// </summary>
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);

            // 关卡模式数据
            if (m_aParentSceneManagerBase != null)
            {
                m_aParentSceneManagerBase.Tick(deltaTime);
            }
        }

        /// <summary>
        /// Sets the host before running Init, so any code reached from Init can already use the
        /// host-backed properties.
        /// </summary>
        public void InitHost(MainGameSceneLogic aHost)
        {
            m_aHost = aHost;
            Init();
        }

        /// <summary>
        /// Registers three server message handlers, two hot-fix command listeners and one engine
        /// command listener; RemoveMsgReceived must remove exactly the same set so that no handler
        /// outlives this logic.
        /// </summary>
        protected override void AddMsgReceived()
        {
            base.AddMsgReceived();
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.ChuangGuanChallengeEndS2C, OnHandleChuangGuanChallenge);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.ChallengeBattleEndS2C, OnHandleChallengeBattle);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.ChuangGuanJustPlayEndS2C, OnHandleChuangGuanJustPlay);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnOpenSound, HotFixCommandType.CmdType_OpenSound);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnOpenBG, HotFixCommandType.CmdType_OpenBG);

            Singleton<CommandManager>.Instance.VAddListener(OnOpenGuide, CommandType.CmdType_OpenGuide);
        }

        /// <summary>
        /// Mirrors AddMsgReceived entry for entry; any handler added there must also be removed
        /// here.
        /// </summary>
        protected override void RemoveMsgReceived()
        {
            base.RemoveMsgReceived();
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.ChuangGuanChallengeEndS2C, OnHandleChuangGuanChallenge);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.ChallengeBattleEndS2C, OnHandleChallengeBattle);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.ChuangGuanJustPlayEndS2C, OnHandleChuangGuanJustPlay);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnOpenSound, HotFixCommandType.CmdType_OpenSound);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnOpenBG, HotFixCommandType.CmdType_OpenBG);

            Singleton<CommandManager>.Instance.VRemoveListener(OnOpenGuide, CommandType.CmdType_OpenGuide);
        }

        /// <summary>
        /// Opens the new guide UI at the step carried by the command; the cast expects a
        /// Cmd_OpenGuide.
        /// </summary>
        void OnOpenGuide(IEngineCommandData cmd)
        {
            Cmd_OpenGuide cmd1 = cmd as Cmd_OpenGuide;
            HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true,cmd1.eStep);
        }

        void OnOpenSound(HotFixIEngineCommandData cmd)
        {

        }

        void OnOpenBG(HotFixIEngineCommandData cmd)
        {

        }

        /// <summary>
        /// Handles the end of a just-play level run: it clears the first-pass flag, builds the
        /// reward list, shows the result UI and logs a win or fail statistic.
        /// </summary>
        void OnHandleChuangGuanJustPlay(MSGProtoBuf obj)
        {
            ChuangGuanJustPlayEnd_S2C msg = ChuangGuanJustPlayEnd_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.ChangeChuangguangFirstPass(false);

            List<RewardVO_Client> ltReward = new List<RewardVO_Client>();
            // Copies each server reward into a client reward item, converting the numeric type
            // into T_ItemType; an empty reward list gives an empty list and the UI is still shown.
            for (int i = 0; i < msg.Reward.Count; ++i)
            {
                RewardVO_Client vo = new RewardVO_Client();
                vo.aCommonItemClass = new CommonItemClass();

                vo.aCommonItemClass.sn = msg.Reward[i].Sn;
                vo.aCommonItemClass.lv =  msg.Reward[i].Lv;
                vo.aCommonItemClass.num = msg.Reward[i].Num;
                vo.aCommonItemClass.type = (T_ItemType) msg.Reward[i].Type;
                vo.is_high = msg.Reward[i].IsHigh;
                vo.is_New = msg.Reward[i].IsNew;

                ltReward.Add(vo);
            }

            // 排序
            ltReward.Sort(HotFixTools.SortRewardVO);

            // The result UI is given no level-change display (E_Client), is not marked as a
            // challenge, and has no quality; only the first-pass flag from the message differs
            // from call to call.
            m_aMainUI.SetShowVictoryLogicUIData(msg.Victory, 0, ltReward, ShengJiangOrEqual.E_Client, false, T_Quality.Non_Define , msg.FirstPass);

            // The player-victory command is queued whatever the outcome, so it also goes out on a
            // loss.
            Cmd_PlayerVictory cmd1 = new Cmd_PlayerVictory();
            Singleton<CommandManager>.Instance.VQueueCommand(cmd1);
            //statistics
            Dictionary<string, object> argsMap = new Dictionary<string, object>();
            // Logs the saved main and sub level as they are when the message arrives.
            argsMap.Add("MainLv" + "", Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv);
            argsMap.Add("CurLv" + "", Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nLv);
            if (msg.Victory)
            {
                Singleton<StatisticsManager>.Instance.TrackEvent("Key_SuiBianWanVictory", argsMap);
            }
            else
            {
                Singleton<StatisticsManager>.Instance.TrackEvent("Key_SuiBianWanfail", argsMap);
            }
        }

        /// <summary>
        /// Handles the end of a challenge battle: it updates the saved challenge state, shows the
        /// result with the challenge quality, clears the current challenge and logs its modifiers.
        /// </summary>
        void OnHandleChallengeBattle(MSGProtoBuf obj)
        {
            ChallengeBattleEnd_S2C msg = ChallengeBattleEnd_S2C.Parser.ParseFrom(obj.Bytes);

            List<RewardVO_Client> ltReward = new List<RewardVO_Client>();
            for (int i = 0; i < msg.Reward.Count; ++i)
            {
                RewardVO_Client vo = new RewardVO_Client();
                vo.aCommonItemClass = new CommonItemClass();

                vo.aCommonItemClass.sn = msg.Reward[i].Sn;
                vo.aCommonItemClass.lv = msg.Reward[i].Lv;
                vo.aCommonItemClass.num = msg.Reward[i].Num;
                vo.aCommonItemClass.type = (T_ItemType)msg.Reward[i].Type;
                vo.is_high = msg.Reward[i].IsHigh;
                vo.is_New = msg.Reward[i].IsNew;

                ltReward.Add(vo);
            }

            // Finds the first saved challenge whose ID matches the message, stores the new status
            // and takes its quality; if none matches, the quality stays Non_Define and the saved
            // data is left as it is.
            List<ChallengeSaveData> ltc = Singleton<GameData>.Instance.m_aSaveData.m_aAllChallengeSaveData.m_ltChallengeSaveData;
            T_Quality quality = T_Quality.Non_Define;
            for (int i = 0; i < ltc.Count; i++)
            {
                if (ltc[i].nID == msg.Id)
                {
                    ltc[i].eChallengeState = msg.Status;
                    quality = ltc[i].eQua;
                    break;
                }
            }

            ltReward.Sort(HotFixTools.SortRewardVO);

            // The true argument marks the result UI as a challenge, unlike the two level handlers.
            m_aMainUI.SetShowVictoryLogicUIData(msg.Victory, 0, ltReward, ShengJiangOrEqual.E_Client, true, quality , false);
            // The challenge data manager gets the same status update that was just written into
            // the saved list.
            Singleton<ChallengeDataManager>.Instance.ChangeChallengeState(msg.Id, msg.Status);

            Cmd_PlayerVictory cmd1 = new Cmd_PlayerVictory();
            Singleton<CommandManager>.Instance.VQueueCommand(cmd1);
            // Clearing the current challenge here means later code sees no active challenge once
            // the result has been shown.
            Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData = null;
            //statistics
            ChallengeData data = Singleton<ChallengeDataManager>.Instance.m_ltChallengeData.Find(c => c.nID == msg.Id);
            // The statistics use the challenge definition found by ID, recording its quality, its
            // positive and negative modifiers and its finish condition, with their display names.
            Dictionary<string, object> argsMap = new Dictionary<string, object>();
            argsMap.Add("ID" + "", msg.Id);
            argsMap.Add("Quality" + "", data.eQua);
            if (data.m_aPlus != null)
            {
                argsMap.Add("Forward" + "", data.m_aPlus.m_nSN);
                argsMap.Add("ForwardName" + "", Singleton<GameRunTimeData>.Instance.GetLanguageData(data.m_aPlus.nShowNameID));
            }
            else
            {
                // When there is no positive modifier, SN 0 and the literal "无" are logged so the
                // event always has the same keys.
                argsMap.Add("Forward" + "", 0);
                argsMap.Add("ForwardName" + "", "无");
            }
            if (data.m_aSub != null)
            {
                argsMap.Add("Negative" + "", data.m_aSub.m_nSN);
                argsMap.Add("NegativeName" + "", Singleton<GameRunTimeData>.Instance.GetLanguageData(data.m_aSub.nShowNameID));
            }
            else
            {
                // The same fallback is used for a missing negative modifier, with SN 0 and "无".
                argsMap.Add("Negative" + "", 0);
                argsMap.Add("NegativeName" + "", "无");
            }
            argsMap.Add("Conditon" + "", data.m_aFinishCondition.m_nSN);
            argsMap.Add("ConditonName" + "", Singleton<GameRunTimeData>.Instance.GetLanguageData(data.m_aFinishCondition.nShowNameID));

            if (msg.Victory)
            {
                Singleton<StatisticsManager>.Instance.TrackEvent("Key_ChallengeWin", argsMap);
            }
            else
            {
                Singleton<StatisticsManager>.Instance.TrackEvent("Key_ChallengeFail", argsMap);
            }
        }

        /// <summary>
        /// Handles the end of a level-mode run: it logs the outcome, stores the new progress, then
        /// shows sorted rewards and queues the victory command.
        /// </summary>
        void OnHandleChuangGuanChallenge(MSGProtoBuf obj)
        {
            ChuangGuanChallengeEnd_S2C msg = ChuangGuanChallengeEnd_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.ChangeChuangguangFirstPass(false);
            // The result of this level-change check is kept in a local; the UI call below still
            // passes E_Client.
            ShengJiangOrEqual type = MyTools.CheckShengOrJiang(msg.MainLv, msg.Lv);

            Dictionary<string, object> argsMap = new Dictionary<string, object>();
            // These are read before SetChuangGuanData, so the statistic logs the level the run was
            // played at, not the progress the server sends back.
            argsMap.Add("MainLv" + "", Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv);
            argsMap.Add("CurLv" + "", Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nLv);
            if (msg.Victory)
            {
                Singleton<StatisticsManager>.Instance.TrackEvent("Key_ChuangGuanVictory", argsMap);
            }
            else
            {
                Singleton<StatisticsManager>.Instance.TrackEvent("Key_ChuangGuanfail", argsMap);
            }

            // Writes the server's maximum and current main and sub levels into the game data.
            Singleton<GameData>.Instance.SetChuangGuanData(msg.MaxMainLv, msg.MaxLv, msg.MainLv, msg.Lv);

            List<RewardVO_Client> ltReward = new List<RewardVO_Client>();
            for (int i = 0; i < msg.Reward.Count; ++i)
            {
                RewardVO_Client vo = new RewardVO_Client();
                vo.aCommonItemClass = new CommonItemClass();

                vo.aCommonItemClass.sn = msg.Reward[i].Sn;
                vo.aCommonItemClass.lv = msg.Reward[i].Lv;
                vo.aCommonItemClass.num = msg.Reward[i].Num;
                vo.aCommonItemClass.type = (T_ItemType)msg.Reward[i].Type;
                vo.is_high = msg.Reward[i].IsHigh;
                vo.is_New = msg.Reward[i].IsNew;

                ltReward.Add(vo);
            }

            // 排序
            ltReward.Sort(HotFixTools.SortRewardVO);

            m_aMainUI.SetShowVictoryLogicUIData(msg.Victory, 0, ltReward, ShengJiangOrEqual.E_Client, false, T_Quality.Non_Define , msg.FirstPass);

            Cmd_PlayerVictory cmd1 = new Cmd_PlayerVictory();
            Singleton<CommandManager>.Instance.VQueueCommand(cmd1);
        }

        /// <summary>
        /// Builds the parent scene manager and runs its Init and CreateManager in that order; when
        /// saved run-time data exists, it then restores the endless layer, the scene index, the
        /// last refreshed map, the random room layer and the endless buffs.
        /// </summary>
        public void CreateManager()
        {
            m_aParentSceneManagerBase = new HotFixParentSceneManagerBase(this);
            m_aParentSceneManagerBase.Init();
            m_aParentSceneManagerBase.CreateManager();
            if (PublicConst.bHasRunTimeData)
            {
                m_aParentSceneManagerBase.nEndLessIndex = Singleton<GameData>.Instance.m_aSaveRunTimeData.nEndLessIndex;
                m_aParentSceneManagerBase.nSceneDataIndex = Singleton<GameData>.Instance.m_aSaveRunTimeData.nSceneDataIndex;
                m_aParentSceneManagerBase.LastRereshMapLayer = Singleton<GameData>.Instance.m_aSaveRunTimeData.LastRereshMapLayer;
                m_aParentSceneManagerBase.LastRereshMapSN = Singleton<GameData>.Instance.m_aSaveRunTimeData.LastRereshMapSN;
                m_aParentSceneManagerBase.nRandomRoomLayer = Singleton<GameData>.Instance.m_aSaveRunTimeData.nRandomRoomLayer;
                // Each saved key-value pair becomes a buff entry with its value cast to int;
                // Dictionary.Add throws if two saved entries share a key or a key is already in
                // the map.
                foreach (KeyValue var in Singleton<GameData>.Instance.m_aSaveRunTimeData.ltRealWuJinTiaozhanBuff)
                {
                    m_aParentSceneManagerBase.mapRealWuJinTiaozhanBuff.Add(var.m_nKey, (int)var.m_nValue);
                }
            }
        }

        /// <summary>
        /// Does nothing before CreateManager; the unguarded forwarders below throw in that state
        /// instead.
        /// </summary>
        public void ChangeEndLessIndex(int nLayer)
        {
            if (m_aParentSceneManagerBase != null)
            {
                m_aParentSceneManagerBase.nEndLessIndex = nLayer;
            }
        }

        /// <summary>
        /// Forwards to the parent scene manager without a null check, so it needs CreateManager to
        /// have run; the same holds for the next three forwarders.
        /// </summary>
        public void OnPlayerDie(int nID)
        {
            m_aParentSceneManagerBase.OnPlayerDie(nID);
        }

        public void OnBossDie(Vector2 vPos)
        {
            m_aParentSceneManagerBase.OnBossDie(vPos);
        }         

        public void OnDelEnemyWave(int nID)
        {
            m_aParentSceneManagerBase.OnDelEnemyWave( nID);
        }

        public void ShowRewardUI(List<KeyValue> lt)
        {
            m_aParentSceneManagerBase.ShowRewardUI(lt );
        }

        /// <summary>
        /// Base release runs first, then the menu logic and the parent manager are released and set
        /// to null, so a second call skips those two releases.
        /// </summary>
        public override void Release()
        {
            base.Release();

            m_aHotFixMainMenuUILogic?.Release();
            m_aHotFixMainMenuUILogic = null;

            if (m_aParentSceneManagerBase != null)
            {
                m_aParentSceneManagerBase.Release();
            }
            m_aParentSceneManagerBase = null;

        }

        public  void GetDaluandouRandomSkill()
        {
             // Requires the parent scene manager; unlike GetNextSceneData there is no null guard.
             m_aParentSceneManagerBase.GetDaluandouRandomSkill();
        }

        public void GetNextSceneData()
        {
            if(m_aParentSceneManagerBase != null)  m_aParentSceneManagerBase.GetNextSceneData();
        }

        // 获取第一波选择技能 或第一波后续buff
        public   void GetRandomBuffFrist()
        {
            // The four weights are added in order 1 to 4 from the current cope scene data, so the
            // list index matches the weight number, and the second argument passed is 0.
            List<int> weight = new List<int>();
            weight.Add(m_aParentSceneManagerBase.m_aCopeSceneData.nRandombuffWeight1);
            weight.Add(m_aParentSceneManagerBase.m_aCopeSceneData.nRandombuffWeight2);
            weight.Add(m_aParentSceneManagerBase.m_aCopeSceneData.nRandombuffWeight3);
            weight.Add(m_aParentSceneManagerBase.m_aCopeSceneData.nRandombuffWeight4);

            m_aParentSceneManagerBase.GetRandomBuff(weight, 0);
        }

        public void ParentSceneManagerGotoNextScene()
        {
            m_aParentSceneManagerBase.GotoNextScene();
        }

        /// <summary>
        /// Revive handling: nothing happens before CreateManager or when the saved run-time data
        /// flags the player as dead; otherwise the next enemy wave is requested only if no wave is
        /// active.
        /// </summary>
        public void OnFuHuo()
        {
            if (m_aParentSceneManagerBase != null)
            {
                if (Singleton<GameData>.Instance.m_aSaveRunTimeData != null && Singleton<GameData>.Instance.m_aSaveRunTimeData.bDie)
                {
                    return;
                }

                if (m_aParentSceneManagerBase.m_aMySceneManager.bNoEnemyWave())
                {
                    m_aParentSceneManagerBase.m_aMySceneManager.GetNextEnemyWave();
                }
            }
        }

        public List<int> GetRandomNormalSkill()
        {
            return m_aHost.GetRandomNormalSkill();
        }

        /// <summary>
        /// A null or empty path returns at once and leaves the current level in place.
        /// </summary>
        public void LoadMap(string strPath)
        {
            if (string.IsNullOrEmpty(strPath))
            {
                return;
            }

            // 销毁关卡
            if (null != m_aLevelGenerator)
            {
                // The old generator is released and its object destroyed before the new map is
                // loaded.
                m_aLevelGenerator.Release();
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_aLevelGenerator.transform);
            }
            // 加载关卡
            GameObject map = Singleton<ResouceLoadManager>.Instance.LoadObj(strPath, null);
            // The loaded map is placed at z 40 and its BaseGenerator becomes the level generator;
            // if loading returns null, the previous reference is kept.
            if (null != map)
            {
                map.transform.localPosition = new Vector3(0f, 0f, 40);
                m_aLevelGenerator = map.GetComponent<BaseGenerator>();
            }

            // Building always follows loading, so CreateMap works on whatever generator is current
            // at this point.
            CreateMap();
        }

        public void OpenGetRewardSkillUI(List<KeyValue> ltReward ,int nOpenCount)
        {
        }

        public void GetSceneControlRandomSkill(SceneData m_aSceneData ,DesignChuangguanLvData aDesignChuangguanLvData)
        {
            // Returns for Chuangguan, Wujin and Daluandou: for Chuangguan the inner test is false,
            // so its negation is true. Any other scene type is false on both sides and goes on to
            // roll scene skills.
            if(!(PublicConst.m_eCurSceneType != T_CopeSceneType.Chuangguan && PublicConst.m_eCurSceneType != T_CopeSceneType.Wujin) || PublicConst.m_eCurSceneType == T_CopeSceneType.Daluandou )           
                return;

            if (m_aSceneControl != null)
            {
                // Rolls skills from the scene-linked monster entry for the current SN, then shows
                // the rolled set on the main UI if the UI exists.
                m_aSceneControl.GetRandomSkill( Singleton<GameRunTimeData>.Instance.GetSceneLinkMonsterBySN(PublicConst.m_nCurSceneLinkMonsterSN) , aDesignChuangguanLvData);

                if (m_aMainUI != null)
                {
                    m_aMainUI.ShowSceneRandomSkill(m_aSceneControl.m_aGlobRandomSkill);
                }
            }
        }

        public void CreateMap()
        {
            //关卡模型生成
            m_aLevelGenerator.Init();
            // The generator is initialised and then builds its map; its width, height and grid are
            // then passed on so the map manager matches the generated level.
            m_aLevelGenerator.CreateMap();

            Singleton<MapManager>.Instance.CreateMap(m_aLevelGenerator.levelWidth, m_aLevelGenerator.levelHeight,  m_aLevelGenerator.grid);

            // Forces a full garbage collection after the heavy map build.
            GC.Collect();

        }

        // 设定镜头 定点
        public  void SetFixCamera(Vector3 vector3 ,float v)
        {
            // Passes the fixed camera position and value on to the host.
            m_aHost.SetFixCamera(vector3, v);
        }
        public void ResetInitPlayerUI()
        {
            m_aHost.ResetInitPlayerUI();
        }
        public void ResetCamera()
        {
            m_aHost.ResetCamera();
        }
        public void GotoNextScene()
        {
            // Unpauses before advancing, so the next scene does not start paused.
            bPuse = false;
            ParentSceneManagerGotoNextScene();
        }
        public List<int> GetRandomSkillByType(T_Random_SkillType eType)
        {
            return m_aHost.GetRandomSkillByType(eType);
        }
        public void ReBindCameraFollow()
        {
            m_aHost.ReBindCameraFollow();
        }
        public float IimiedTimeCurTime()
        {
            // Returns the current time only when the active scene manager is a limited-time
            // manager; with no manager, or another kind, it returns 0.
            if ( m_aParentSceneManagerBase != null && m_aParentSceneManagerBase.m_aMySceneManager != null )
            {
                HotFixIimitedTimeSceneManagerBase aBase =    m_aParentSceneManagerBase.m_aMySceneManager as HotFixIimitedTimeSceneManagerBase;
                if (aBase != null)
                    return aBase.m_fCurTime;
            }
            return 0;
        }

        public float IimiedTimeCurSPTime()
        {
            // Same lookup as IimiedTimeCurTime, but returns the SP time, again 0 when the active
            // manager is not a limited-time manager.
            if ( m_aParentSceneManagerBase != null && m_aParentSceneManagerBase.m_aMySceneManager != null )
            {
                HotFixIimitedTimeSceneManagerBase aBase =    m_aParentSceneManagerBase.m_aMySceneManager as HotFixIimitedTimeSceneManagerBase;
                if (aBase != null)
                    return aBase.m_fSpTime;
            }
            return 0;
        }

        public void ChangeSubCopeSceneData(int m_nSN)
        {
            // Forwards the SN to the host, which switches the sub cope scene data.
            m_aHost.ChangeSubCopeSceneData(m_nSN);
        }
        public void AddSkillByCopeSceneSkill(List<SceneSkillData> ltCopeSceneSkill)
        {
            m_aHost.AddSkillByCopeSceneSkill(ltCopeSceneSkill);
        }

        public void AddSkillBySceneSpSkillData(List<SceneSpSkillData> ltSceneSpSkillData)
        {
            m_aHost.AddSkillBySceneSpSkillData(ltSceneSpSkillData);
        }

        public void SetMainUILayer()
        {
            m_aHost.SetMainUILayer();
        }
    }

    /// <summary>
    /// A scene manager for boss fights: a single boss wave is spawned, and the boss's death leads,
    /// after a delay, to the end of the game and the victory rewards.
    /// </summary>
    public class HotFixBossSceneManager : HotFixMySceneManager
    {
        /// <summary>
        /// Kill counts keyed by int, alongside the list of HotFixDieTime records.
        /// </summary>
        public Dictionary<int, int> mapKillNum = new Dictionary<int, int>();        // 杀怪数量
        public List<HotFixDieTime> m_ltDieTime = new List<HotFixDieTime>();
        public float fAllResurgence = 2;//复活时间

        public HotFixBossSceneManager(HotFixMainGameSceneLogicInterface _MainGameSceneLogic)
        : base(_MainGameSceneLogic)
        {
            // Marks this manager as the boss type so shared code can tell it apart.
            m_eSceneManagerType = HotFixSceneManagerType.E_boss;
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// Adds the enemy-wave death listener after the base listeners; RemoveListener removes it
        /// in the same way, and the two must stay paired.
        /// </summary>
        protected override void AddListener()
        {
            base.AddListener();

            Singleton<CommandManager>.Instance.VAddListener(OnHandle_DieEnemyWave, CommandType.CmdType_DieEnemyWave);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();

            Singleton<CommandManager>.Instance.VRemoveListener(OnHandle_DieEnemyWave, CommandType.CmdType_DieEnemyWave);
        }
        void OnHandle_DieEnemyWave(IEngineCommandData cmd)
        {
        }

        protected override void SpawnEnemy()
        {
            // Reloads the wave paths, then clears pending spawn arguments and resets the path
            // index to 0, so spawning restarts at the first path.
            ltPrePath = GetSpawnEnemyPath();    // 先刷新波数资源
            ltDoSpawnEnemyAgs.Clear();
            nPrePathIndex = 0;
        }

        protected override List<HotFixEnemyPath> GetSpawnEnemyPath()
        {
            // Builds exactly one path: the boss pawn looked up by the scene's nBossSN, typed as a
            // boss, with one wave.
            List<HotFixEnemyPath> ltPath = new List<HotFixEnemyPath>();

            HotFixEnemyPath aPath = new HotFixEnemyPath();
            aPath.m_aPawnData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.E_EnemyPawnData, m_aCopeSceneData.nBossSN);
            aPath.nType = T_EnemyType.E_Boss;
            aPath.nWaveCount = 1;
            aPath.bWave = true;

            ltPath.Add(aPath);

            return ltPath;
        }

        /// <summary>
        /// Both arguments are ignored; clearing the pending paths stops any further spawns, and the
        /// end-of-fight steps run after a 1.5 second delay.
        /// </summary>
        public override void OnBossDie(bool bRealBoss, Vector2 vBossPos)
        {
            MyLog.Log("OnBossDie11111111111111111");
            ltPrePath.Clear();
            m_aDelayTime.StartDelayFunction(1.5f, DelayDoBossDieAction);
        }
         
        protected override void DelayDoBossDieAction()
        {
            MyLog.Log("DelayDoBossDieAction2222222222222");

            // Other controls and bullets are removed before the game ends, so nothing carries on
            // into the victory step.
            Singleton<PlayerManager>.Instance.DelOtherControl();
            Singleton<PlayerManager>.Instance.DelBullet();

            MyLog.Log("DelayDoBossDieAction444444444444");

            // GameEndFun runs before the parent manager is told about the cope-scene victory.
            GameEndFun();
            m_aParentSceneManagerBase.OnCopeSceneVeicty();
        }

        public   override  void  OnVicetyFun()
        {
            // Does nothing when there is no saved boss data for this boss type.
            BossSceneSaveData tt = Singleton<GameData>.Instance.GetBossDataByType((int)m_aCopeSceneData.m_eBossCopeSceneType);
            if (tt == null) return;

            // 通关掉落
            BossCopeData aa = Singleton<GameRunTimeData>.Instance.m_aBossCopeSceneList.m_ltCope.Find(c => c.m_eType == m_aCopeSceneData.m_eBossCopeSceneType );

            // Records the victory and checks the cumulative boss achievements before rolling a
            // random skill.
            Singleton<GameData>.Instance.AddBossVictory((int)m_aCopeSceneData.m_eBossCopeSceneType);
            Singleton<ChengJiuManager>.Instance.CheckLeijiBossVictory((int)m_aCopeSceneData.m_eBossCopeSceneType);
            RandomSkill();
            // With three entries in m_ltCopeSN, an index of 0 or 1 advances the index and shows
            // the next-level text, with rewards after it is confirmed; an index of 2 is the last
            // entry and shows rewards at once.
            if (tt.nCurIndex < aa.m_ltCopeSN.Count - 1)
            {

                Singleton<GameData>.Instance.AddBossCurIndex((int)m_aCopeSceneData.m_eBossCopeSceneType);
                // The reward UI opens only from the message box callback, so in this branch it
                // waits until the player confirms.
                Singleton<UIManager>.Instance.OpenMessageBoxOne(m_aCopeSceneData.strNextLvDes, () =>
                {
                    ShowRewardUI(null);
                });
            }
            else
            {
                ShowRewardUI(null);
            }
        }
    }

}
