/*
 * Drives the challenge screen. On open it logs a statistics event, rebuilds one
 * HotFixChallengeItem for each entry in ChallengeDataManager's list, and shows gold and diamond
 * counts. Item clicks become network requests: the start button sends ChallengeBattleStart_C2S or
 * offers to resume a saved fight, and the chest button sends ChallengeGetReward_C2S when the saved
 * state is Complete. Server replies arrive through handlers that AddListener registers and
 * RemoveListener removes. The battle-start reply checks required skills, selects a cope scene,
 * sets PublicConst fields and hands off to the lobby before closing.
 */
using Proto.HotFix;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace HotFix
{
    /// <summary>
    /// UI挑战界面
    /// </summary>
    public class HotFixChallengeUILogic_2 : HotFixUIBase
    {
        /// <summary>
        /// Its StartGameEvent is called once a battle-start reply passes the skill checks, so it
        /// must be assigned before that reply arrives.
        /// </summary>
        public HotFixLobbyUILogic m_aHotFixLobbyUILogic;
        /// <summary>
        /// 返回Botton
        /// </summary>
        public Button aChallenge_ButtongBack;

        /// <summary>
        /// 挑战ItemContent
        /// </summary>
        public GameObject aChallenge_ItemContent;

        /// <summary>
        /// 金币数Text
        /// </summary>
        private Text aJinbiNumText;

        /// <summary>
        /// 挑战Item列表
        /// </summary>
        private List<HotFixChallengeItem> aHotFixChallengeItem = new List<HotFixChallengeItem>();

        /// <summary>
        /// Prefab loaded once per challenge entry under aChallenge_ItemContent each time the list
        /// is rebuilt.
        /// </summary>
        public string sChallenge_ItemPath = "Assets/Art/pgbundle/UI/package_hotfix_challenge/Challenge_Item.prefab";

        /// <summary>
        /// 水晶数Text
        /// </summary>
        private Text aShuijinNumText;

        /// <summary>
        /// Refreshes both currency labels; it runs on open and again on each gold or diamond
        /// refresh command.
        /// </summary>
        private void UpDataJinBiZuanshi()
        {
            aJinbiNumText.text = MyTools.GetNumString((int)Singleton<GameData>.Instance.GoldNum);
            aShuijinNumText.text = MyTools.GetNumString((int)Singleton<GameData>.Instance.DiamondNum);
        }

        public override void Init()
        {
            base.Init();
            // Menu-level window whose prefab path is resolved by the key hotfixchallengeui.
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixchallengeui");
        }

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aChallenge_ButtongBack = Find("Challenge_ButtongBack").GetComponent<Button>();
            // The back button closes the window and then updates the lobby red dot.
            HotFixTools.ButtonAddListener(aChallenge_ButtongBack, OnChallenge_ButtongBackClick);
            aChallenge_ItemContent = Find("Challenge_ItemContent").gameObject;
            aJinbiNumText = Find("JinbiNumText").GetComponent<Text>();
            aShuijinNumText = Find("ShuijinNumText").GetComponent<Text>();
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();

            // Each open logs one Key_LobbySystem event with a Systemname entry.
            Dictionary<string, object> aData = new Dictionary<string, object>();
            aData.Add("Systemname", "挑战");
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_LobbySystem", aData);
            // The items are rebuilt on every open, so they reflect the current challenge data and
            // not a cached copy.
            DevInit();
        }

        private void DevInit()
        {
            InitChallenge();
            UpDataJinBiZuanshi();
        }
        /// <summary>
        /// Destroys every item object made by a previous open before clearing the list. Without
        /// this, reopening would stack duplicate entries under the content.
        /// </summary>
        private void InitChallenge()
        {
            foreach (HotFixChallengeItem aItem in aHotFixChallengeItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aItem.m_aObj);
            }

            aHotFixChallengeItem.Clear();

            // One item per ChallengeData, created in list order under the content transform.
            foreach (ChallengeData aTmpChallengeData in Singleton<ChallengeDataManager>.Instance.m_ltChallengeData)
            {
                GameObject aTmpObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sChallenge_ItemPath, aChallenge_ItemContent.transform);
                HotFixChallengeItem aTmpHotFixChallengeItem = new HotFixChallengeItem(aTmpObj.transform);

                string sKuangPath = GetKuangPath(aTmpChallengeData);
                string sForward = GetForward(aTmpChallengeData);
                string sNegative = GetNegative(aTmpChallengeData);
                string sReachCondition = GetReachCondition(aTmpChallengeData);
                string sBaoXiangPath = MyTools.GetBaoXiangPathByQua(aTmpChallengeData.eQua);
                // The id and state come straight from ChallengeData; the texts are prepared by the
                // Get helpers below.
                aTmpHotFixChallengeItem.SetData(sKuangPath, 
                    sForward, 
                    sNegative, 
                    sReachCondition,
                    aTmpChallengeData.nID,
                    aTmpChallengeData.eChallengeState,
                    sBaoXiangPath,
                    aTmpChallengeData.eQua);

                // Both events route back into this window, carrying the clicked item's id.
                aTmpHotFixChallengeItem.OnChallenge_ButtonStartClickEvent = OnChallenge_ButtonStartClickEvent;
                aTmpHotFixChallengeItem.OnBaoXiangButtonClickEvent = OnBaoXiangButtonClickEvent;

                aHotFixChallengeItem.Add(aTmpHotFixChallengeItem);
            }
        }

        private void OnBaoXiangButtonClickEvent(HotFixChallengeItem arg1, int nID)
        {

            // The state is read from the saved challenge entry with this nID, not from the item or
            // from ChallengeData.
            ChallengeSaveData aChallengeSaveData = Singleton<GameData>.Instance.m_aSaveData.m_aAllChallengeSaveData.m_ltChallengeSaveData.Find(b => b.nID == nID); 
            // GoIng shows language message 30005, Complete asks the server for the reward, and
            // Received shows message 30006. Any other state does nothing.
            switch (aChallengeSaveData.eChallengeState)
            {
                case T_State.E_State_GoIng:
                    Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton <GameRunTimeData>.Instance.GetLanguageData(30005),null);
                    break;
                case T_State.E_State_Complete:
                    ChallengeGetReward_C2S aTmpMessage = new ChallengeGetReward_C2S();
                    aTmpMessage.Id = nID;
                    byte[] aBytes = HotFixTools.NetMessageToBytes(aTmpMessage);
                    // Nothing changes locally here; the item is marked received only when
                    // OnHandleChallengeGetReward receives the reply.
                    NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.ChallengeGetRewardC2S, aBytes);
                    break;
                case T_State.E_State_Received:
                    Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30006),null);
                    break;
            }

        }

        private void OnChallenge_ButtonStartClickEvent(HotFixChallengeItem a, int nID)
        {
            // The start click goes through OnClickChallengeEvent, which decides between a new
            // battle request and resuming a saved fight.
            OnClickChallengeEvent(nID);
        }

        protected override void AddListener()
        {
            base.AddListener();
            // Two server replies and two refresh commands are handled while the window listens;
            // RemoveListener undoes the same four registrations.
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.ChallengeGetRewardS2C, OnHandleChallengeGetReward);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.ChallengeBattleStartS2C, OnHandleChallengeBattleStart);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnHandleRefreshGoldAndDiamonds, HotFixCommandType.CmdType_RefreshGold);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnHandleRefreshGoldAndDiamonds, HotFixCommandType.CmdType_RefreshDiamonds);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.ChallengeGetRewardS2C, OnHandleChallengeGetReward);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.ChallengeBattleStartS2C, OnHandleChallengeBattleStart);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnHandleRefreshGoldAndDiamonds, HotFixCommandType.CmdType_RefreshGold);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnHandleRefreshGoldAndDiamonds, HotFixCommandType.CmdType_RefreshDiamonds);
        }

        private void OnHandleChallengeBattleStart(NetEngine.MSGProtoBuf obj)
        {
            // The reply's Id selects the ChallengeData that drives the tracking, skill checks and
            // scene choice below.
            ChallengeBattleStart_S2C a = ChallengeBattleStart_S2C.Parser.ParseFrom(obj.Bytes);
            ChallengeData aData = Singleton<ChallengeDataManager>.Instance.m_ltChallengeData.Find(b => b.nID == a.Id);
            // Tracking payload. When a positive or negative factor is absent, it is logged as 0
            // with the name 无.
            Dictionary<string, object> daTmp = new Dictionary<string, object>();
            daTmp.Add("ID", a.Id);
            daTmp.Add("Quality", aData.eQua);
            if (null != aData.m_aPlus)
            {
                daTmp.Add("Forward", aData.m_aPlus.m_nSN);
                daTmp.Add("ForwardName", Singleton<GameRunTimeData>.Instance.GetLanguageData(aData.m_aPlus.nShowNameID));
            }
            else
            {
                daTmp.Add("Forward",0);
                daTmp.Add("ForwardName","无");
            }

            if (null != aData.m_aSub)
            {
                daTmp.Add("Negative", aData.m_aSub.m_nSN);
                daTmp.Add("NegativeName", Singleton<GameRunTimeData>.Instance.GetLanguageData(aData.m_aSub.nShowNameID));
            }
            else
            {
                daTmp.Add("Negative", 0);
                daTmp.Add("NegativeName", "无");
            }

            // The finish condition is used without a null check here, unlike GetReachCondition.
            daTmp.Add("Conditon", aData.m_aFinishCondition.m_nSN);
            daTmp.Add("ConditonName", Singleton<GameRunTimeData>.Instance.GetLanguageData(aData.m_aFinishCondition.nShowNameID));
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_ChallengeStart", daTmp);
            // Maps the finish condition's cope type to a scene from ltWujingCopeSceneData: Guding
            // gives GuanQia, TouMu gives TouMuo, langchao gives TaoJian and XianShi gives XianShi.
            // Any other type leaves PublicConst.m_aCurCopeScene at its previous value.
            switch (aData.m_aFinishCondition.m_eChallengeCopeType)
            {
                case ChallengeCopeType.ChallengeCopeType_Guding:
                    PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aa => aa.m_eCopeSceneType == T_CopeSceneType.E_CopeSceneType_GuanQia);
                    break;
                case ChallengeCopeType.ChallengeCopeType_TouMu:
                    PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aa => aa.m_eCopeSceneType == T_CopeSceneType.E_CopeSceneType_TouMuo);
                    break;
                case ChallengeCopeType.ChallengeCopeType_langchao:
                    PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aa => aa.m_eCopeSceneType == T_CopeSceneType.E_CopeSceneType_TaoJian);
                    break;
                case ChallengeCopeType.ChallengeCopeType_XianShi:
                    PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aa => aa.m_eCopeSceneType == T_CopeSceneType.E_CopeSceneType_XianShi);
                    break;

            }
     
            //判断是否装备了上阵
            bool isYiShangZhen = false;
            // Collects the names of required skills that are not currently selected. It starts as
            // null, and concatenating onto null in C# yields just the appended text.
            string aString = null;
            if (null != aData.m_aPlus)
            {
                if (null != aData.m_aPlus.m_aFactorData)
                {
                    // Only skill-type factors are checked; other factor types impose no
                    // requirement.
                    if (aData.m_aPlus.m_aFactorData.m_eFactorDataType == T_FactorDataType.E_FactorDataType_Skill)
                    {
                        for (int i = 0; i < aData.m_aPlus.m_aFactorData.ltSN.Count; i++)
                        {
                            // Each SN missing from GetCurSelectSkill adds its bracketed skill name
                            // and sets the flag. For example, SNs A and B with only A selected add
                            // one bracketed name, for B.
                            if (Singleton<GameData>.Instance.GetCurSelectSkill().Contains(aData.m_aPlus.m_aFactorData.ltSN[i]) == false)
                            {
                                SkillData aTmpSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(aData.m_aPlus.m_aFactorData.ltSN[i]);
                                aString += "【" + aTmpSkillData.m_strSkillName + "】";
                                isYiShangZhen = true;
                            }
                        }

                        // Returns before SetCurChallengeData and the lobby handoff, so the player
                        // stays on this screen. PublicConst.m_aCurCopeScene has already been
                        // overwritten by this point.
                        if (isYiShangZhen == true)
                        {
                            Singleton<UIManager>.Instance.OpenMessageBoxTwo("勇士！你尚未装配上\"" + aString + "\"，请装配上再来挑战！", null, null);
                            return;
                        }
                    }
                }
            }

            // The negative factor is checked the same way. Reaching it means the positive check
            // found nothing missing, so the flag and string are still in their initial state.
            if (null != aData.m_aSub)
            {
                if (null != aData.m_aSub.m_aFactorData)
                {
                    if (aData.m_aSub.m_aFactorData.m_eFactorDataType == T_FactorDataType.E_FactorDataType_Skill)
                    {
                        for (int i = 0; i < aData.m_aSub.m_aFactorData.ltSN.Count; i++)
                        {
                            if (Singleton<GameData>.Instance.GetCurSelectSkill().Contains(aData.m_aSub.m_aFactorData.ltSN[i]) == false)
                            {
                                SkillData aTmpSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(aData.m_aSub.m_aFactorData.ltSN[i]);
                                aString += "【" + aTmpSkillData.m_strSkillName + "】";
                                isYiShangZhen = true;
                            }
                        }

                        if (isYiShangZhen == true)
                        {
                            Singleton<UIManager>.Instance.OpenMessageBoxTwo("勇士！你尚未装配上\"" + aString + "\"，请装配上再来挑战！", null, null);
                            return;
                        }
                    }
                }
            }

            // For the GuanQia scene, the normal-loop fields start from the saved main level at
            // sub-level 1.
            if (PublicConst.m_aCurCopeScene.m_eCopeSceneType == T_CopeSceneType.E_CopeSceneType_GuanQia)
            {
                PublicConst.bLoopNormal = true;
                PublicConst.CurNormalMainLv = Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv;
                PublicConst.CurNormalLv = 1;

            }
            // The scene type is copied from the chosen scene, and the scene index restarts at 0
            // for every challenge start.
            PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
            PublicConst.m_nCurCopeSceneIndex = 0;

            // The current challenge is recorded before StartGameEvent, and this window closes
            // after the handoff.
            Singleton <ChallengeDataManager>.Instance.SetCurChallengeData(a.Id);
            m_aHotFixLobbyUILogic.StartGameEvent();
            Close();
        }

        private void OnHandleRefreshGoldAndDiamonds(HotFixIEngineCommandData cmd)
        {
            UpDataJinBiZuanshi();
        }

        private void OnHandleChallengeGetReward(NetEngine.MSGProtoBuf obj)
        {
            ChallengeGetReward_S2C message = ChallengeGetReward_S2C.Parser.ParseFrom(obj.Bytes);
            // The data manager is updated first, then the matching items on screen.
            Singleton<ChallengeDataManager>.Instance.GetChallengeReward(message.Id);

            // Every item whose id matches is switched to Received, which disables its start
            // button.
            for (int i = 0; i < aHotFixChallengeItem.Count; i++)
            {
                if (aHotFixChallengeItem[i].nID == message.Id)
                {
                    aHotFixChallengeItem[i].ChangeChallengeState(T_State.E_State_Received);
                }
            }

            Dictionary<string, object> aDatda = new Dictionary<string, object>();
            ChallengeData tmpData = Singleton<ChallengeDataManager>.Instance.GetChallengeDataById(message.Id);
            // Quality is added only when the challenge data is found; the id is always logged.
            if (null!= tmpData)
            {
                aDatda.Add("ChallengedQue", (int)tmpData.eQua);
            }
            aDatda.Add("ChallengedId", message.Id);
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_Challenged", aDatda);
        }

        private void OnClickChallengeEvent(int nID)
        {
            // When PublicConst.bHasRunTimeData is set, no battle-start request is sent. Instead a
            // two-button box appears, and its confirm callback sends FightSaveRestart_C2S while
            // cancel does nothing.
            if (PublicConst.bHasRunTimeData == false)
            {
                ChallengeBattleStart_C2S aTmpMessage = new ChallengeBattleStart_C2S();
                aTmpMessage.Id = nID;
                byte[] aBytes = HotFixTools.NetMessageToBytes(aTmpMessage);
                NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.ChallengeBattleStartC2S, aBytes);
            }
            else
            {
                Singleton<UIManager>.Instance.OpenMessageBoxTwoAndSetButtonText("继续上次战斗",() => {
                    FightSaveRestart_C2S aMessage = new FightSaveRestart_C2S();
                    byte[] aBytes = HotFixTools.NetMessageToBytes(aMessage);
                    NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.FightSaveRestartC2S, aBytes);
                },null,"确定","取消");
            }
        }

        /// <summary>
        /// Falls back to fixed text when the challenge has no finish condition; GetNegative and
        /// GetForward follow the same pattern for their factors.
        /// </summary>
        private string GetReachCondition(ChallengeData a)
        {
            string sReturn = "";
            if (null != a.m_aFinishCondition)
            {
                sReturn =a.m_aFinishCondition.strShowName;
            }
            else
            {
                sReturn = "无达成条件";
            }
            return sReturn;
        }

        private string GetNegative(ChallengeData a)
        {
            string sReturn = "";
            if(null!=a.m_aSub)
            {
                sReturn = a.m_aSub.strShowName;
            }
            else
            {
                sReturn = "无负向因子";
            }
            return sReturn;
        }

        private string GetForward(ChallengeData a)
        {
            string sReturn = "";
            if (null != a.m_aPlus)
            {
                sReturn = a.m_aPlus.strShowName;
            }
            else
            {
                sReturn = "无正向因子";
            }
            return sReturn;
        }

        /// <summary>
        /// Appends the quality's enum value plus one to the atlas sprite prefix, so quality value 0
        /// gives kuang1 and value 2 gives kuang3.
        /// </summary>
        private string GetKuangPath(ChallengeData a)
        {
            string sKuangPath = "Assets/Art/pgbundle/Altas/package_altascommone2_copywutou/wutou.spriteatlas:kuang";
            sKuangPath += ((int)a.eQua + 1).ToString();
            return sKuangPath;
        }

        private void OnChallenge_ButtongBackClick()
        {
            // After closing, the number of claimable challenges is pushed to the Lobby.challenge
            // red dot, so the lobby reflects rewards that were claimed here.
            Close();

            //检查红点
            int a = MyTools.GetChallengeCanReceiveNum();
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.challenge", a);
        }
    }
}
