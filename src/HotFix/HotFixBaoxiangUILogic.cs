/*
 * Runs the chest-opening window. On open it either builds a scripted reward set from the guide
 * configuration or asks the server for a ten-item draw. Either way, the reward list becomes hero
 * and talent card components laid under the BG content. Server replies arrive through the
 * OpenBagS2C handler registered in AddListener, which parses the rewards, credits talent dust and
 * rebuilds the cards. Each card reports its reveal through OnShowOverEvent, which counts down
 * nShowCount and, when the count reaches zero, shows the close button a second later, while checks
 * on saved guide progress redirect the flow until the new-player guide is over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace HotFix
{
    #region 数据
  
    /// <summary>
    /// One reward as shown by a card. m_eType picks the card kind; nHeroSN is filled only for Role
    /// rewards, and the skill, talent, step, up and new fields only for Talent rewards, while the
    /// rest keep their defaults.
    /// </summary>
    public class BaoxiangItemData
    {
        public T_ItemType m_eType;
        public int nHeroSN;

        public int nSkillSN;
        public int nTalentSN;
        public int nStep;

        public bool bUp;
        public bool bNew;
    }


    #endregion

    public class HotFixBaoxiangUILogic : HotFixUIBase
    {
        public HotFixLobbyUILogic m_aHotFixLobbyUILogic;


       

        /// <summary>
        /// Reward buffer shared by the guide path and the server path; each path clears it before
        /// filling it and then passes it to its matching DevInit method.
        /// </summary>
        List<BaoxiangItemData> lt = new List<BaoxiangItemData>();

        Dictionary<int, Dictionary<int, BaoxiangItemData>> map =
          new Dictionary<int, Dictionary<int, BaoxiangItemData>>();

        public Button m_abutton;
        public Button m_aJump;
        public Text m_Text;

        public Transform m_Content;


        /// <summary>
        /// The DevInit methods load one instance of these prefabs per reward and parent each
        /// instance under m_Content.
        /// </summary>
        string strTalentPath = "Assets/Art/pgbundle/UI/package_baoxiang/BXTianfu.prefab";
        string strHeroPath = "Assets/Art/pgbundle/UI/package_baoxiang/BXHero.prefab";

        /// <summary>
        /// Live card components for the current draw; OnUIOpen and both DevInit methods destroy
        /// their objects and clear them before building new ones, so old cards never stay beside
        /// new ones.
        /// </summary>
        List<HotFixBaoxiangTalentCom> ltBaoxiangTalentCom = new List<HotFixBaoxiangTalentCom>();
        List<HotFixBaoxiangHeroCom> ltBaoxiangHeroCom = new List<HotFixBaoxiangHeroCom>();

        /// <summary>
        /// Countdown of card reveals still expected. It is reset to 10 on every rebuild and
        /// decremented in OnShowOverEvent, so with ten rewards the close button appears only after
        /// the tenth card reports.
        /// </summary>
        int nShowCount = 10;

        #region 实现逻辑


        /// <summary>
        /// Both buttons are wired once here; every rebuild hides the close button again, and
        /// _DelayOk shows it.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_Content = Find("BG", null);
            m_abutton = Find("CommonButton_faguang_Y", null).GetComponent<Button>();
            m_aJump = Find("JumpBtn", null).GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_abutton, OnClickBtn);
            HotFixTools.ButtonAddListener(m_aJump, OnClickJump);
        }



        public override void Init()
        {
            base.Init();


            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;

            UI_PATH = Singleton<UIManager>.Instance.GetUIPath("baoxingui");
        }

        /// <summary>
        /// The card components get frame time through this window; the loops cover whatever cards
        /// the latest rebuild created.
        /// </summary>
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);

            for (int i = 0; i < ltBaoxiangTalentCom.Count; i++)
            {
                ltBaoxiangTalentCom[i].Tick(deltaTime);
            }
            for (int i = 0; i < ltBaoxiangHeroCom.Count; i++)
			{
                ltBaoxiangHeroCom[i].Tick(deltaTime);
            }

        }


        protected override void AddListener()
        {
            base.AddListener();
            // Pairs with RemoveListener below, which removes the same handler so that open-bag
            // replies stop arriving while the window is not listening.
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)Proto.HotFix.HotFixCmdEnum.OpenBagS2C, OnHandleOpenBag);
        }
        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)Proto.HotFix.HotFixCmdEnum.OpenBagS2C, OnHandleOpenBag);
        }
        /// <summary>
        /// Handles the server's draw result. Each reward's Type is cast straight to T_ItemType, and
        /// for Talent rewards the owning skill is looked up from the talent SN. Any type other than
        /// Role or Talent keeps default fields and is later shown as a hero card.
        /// </summary>
        private void OnHandleOpenBag(NetEngine.MSGProtoBuf obj)
		{
            // While the first-open guide step is still unrecorded, the reply is dropped: the
            // window closes and the guide UI for that step opens instead.
            if (bCheckGuideOnOpenMsg())
            {
                return;
            }

            lt.Clear();

            Proto.HotFix.OpenBag_S2C msg_S2C = Proto.HotFix.OpenBag_S2C.Parser.ParseFrom(obj.Bytes);
            // ItemNum is credited as talent dust before the cards are built.
            Singleton<GameData>.Instance.AddTalentDust(msg_S2C.ItemNum);
            for (int i = 0; i < msg_S2C.Rewards.Count; i++)
            {
                BaoxiangItemData aBaoxiangItemData = new BaoxiangItemData();

                aBaoxiangItemData.m_eType = (T_ItemType)msg_S2C.Rewards[i].Type;

                switch ((T_ItemType)msg_S2C.Rewards[i].Type)
                {
                    case T_ItemType.Role:
                        aBaoxiangItemData.nHeroSN = msg_S2C.Rewards[i].Sn;
                        break;
                    case T_ItemType.Talent:
                        aBaoxiangItemData.nTalentSN = msg_S2C.Rewards[i].Sn;

                        aBaoxiangItemData.nSkillSN =
                            Singleton<GameRunTimeData>.Instance.
                            GetOneSkillByTalent(msg_S2C.Rewards[i].Sn);

                        aBaoxiangItemData.bUp = msg_S2C.Rewards[i].IsHigh;
                        aBaoxiangItemData.nStep = msg_S2C.Rewards[i].Lv;

                        aBaoxiangItemData.bNew = msg_S2C.Rewards[i].IsNew;

                        break;
                    default:
                        break;
                }

                lt.Add(aBaoxiangItemData);
              

            }

            DevInit(lt);

            // One tracking event is sent per handled reply, after the cards are created.
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_LuckDraw", null);
        }

        /// <summary>
        /// Reached from the close button; during the guide, CheckGuideClose may send another draw
        /// request instead of closing.
        /// </summary>
        private void OnBackEvent()
        {
            if (CheckGuideClose()) return;
            Close();
        }


        /// <summary>
        /// Every open records a lobby system event, destroys cards left from the previous visit,
        /// then takes either the guide path or the server path.
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();

            Dictionary<string, object> aF = new Dictionary<string, object>();
            aF.Add("Systemname", "抽卡");
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_LobbySystem", aF);


            {

                foreach (var v in ltBaoxiangTalentCom)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(v.m_aObj);
                }
                ltBaoxiangTalentCom.Clear();

            }
            {
                foreach (var v in ltBaoxiangHeroCom)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(v.m_aObj);
                }
                ltBaoxiangHeroCom.Clear();
            }
            // Guide path: rewards come from the guide config's chouka1 entries, using only the
            // first item of each entry, and talents are always marked up and new.
            if (bGuideKaiBao())
            {
                lt.Clear();

                Guidedataconfig aCsGuidedataconfig =
                            Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<Guidedataconfig>(T_DesignData.Guidedata, PublicConst.GuidedataconfigSN);
                for (int i = 0; i < aCsGuidedataconfig.chouka1.Count; i++)
                {
                    BaoxiangItemData aBaoxiangItemData = new BaoxiangItemData();

                    CommonItemClass aItemClass = aCsGuidedataconfig.chouka1[i].ltItem[0];

                    aBaoxiangItemData.m_eType = aItemClass.type;

                    switch (aBaoxiangItemData.m_eType)
                    {
                        case T_ItemType.Role:
                            aBaoxiangItemData.nHeroSN = aItemClass.sn;
                            break;
                        case T_ItemType.Talent:
                            aBaoxiangItemData.nTalentSN = aItemClass.sn;

                            aBaoxiangItemData.nSkillSN =
                                Singleton<GameRunTimeData>.Instance.
                                GetOneSkillByTalent(aItemClass.sn);

                            aBaoxiangItemData.bUp = true;
                            aBaoxiangItemData.nStep = aItemClass.lv;
                            aBaoxiangItemData.bNew = true;
                            break;
                        default:
                            break;
                    }

                    lt.Add(aBaoxiangItemData);

                }
                DevInitByGuide(lt);
            }
            else
            {

                // Server path: asks for ten items, and OnHandleOpenBag handles the reply.
                Proto.HotFix.OpenBag_C2S openBagInfo = new Proto.HotFix.OpenBag_C2S();
                openBagInfo.Count = 10;
                byte[] byMsg = HotFixTools.NetMessageToBytes(openBagInfo);
                NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.OpenBagC2S, byMsg);

            }
        }

        /// <summary>
        /// 比较天赋对象，
        ///     1、 品质高，
        ///     2、品质相同，等级高
        ///     3、前提天赋技能相同
        /// </summary>
        BaoxiangItemData CompareBaoxiangTalentData(BaoxiangItemData a, BaoxiangItemData b)
        {

            DesignTalentData aDesignTalentDataA =
                Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.Talent, a.nTalentSN);

            DesignTalentData aDesignTalentDataB =
               Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.Talent, b.nTalentSN);


            // Only talents of the same type are compared; otherwise the error is logged and a is
            // returned.
            if (aDesignTalentDataA.nType != aDesignTalentDataB.nType)
            {
                MyLog.LogError("错误的对比，天赋sn", a.nTalentSN, b.nTalentSN);
                return a;
            }

            // Higher quality wins by enum order. On equal quality the higher step wins and a tie
            // returns a; for example, two gold talents at steps 2 and 3 give b, and at steps 3 and
            // 3 give a.
            if (aDesignTalentDataA.eQuality < aDesignTalentDataB.eQuality)
            {
                return b;
            }
            else if (aDesignTalentDataA.eQuality > aDesignTalentDataB.eQuality)
            {
                return a;
            }
            else
            {
                if (a.nStep < b.nStep)
                {
                    return b;
                }
                else
                {
                    return a;
                }
            }

        }

        /// <summary>
        /// 获取当前已解锁，并且带有天赋的技能
        /// </summary>
        Dictionary<T_Quality, List<DesignTalentData>> GetCurAllDesignTalentData()
        {
            // Walks every unlocked skill's talents and groups their design data by quality. Talent
            // SNs without design data are logged and skipped, and a quality key exists only if at
            // least one talent has that quality.
            Dictionary<T_Quality, List<DesignTalentData>> aMapAllTalentDesignData = new Dictionary<T_Quality, List<DesignTalentData>>();
            foreach (var v in Singleton<GameData>.Instance.m_aSaveData.ltUnLoackSkillLv)
            {
                List<int> aLtTalentSN = Singleton<GameRunTimeData>.Instance.GetOneSkillAllTalent(v.nSN);


                foreach (var v1 in aLtTalentSN)
                {

                    DesignTalentData aDesignTalentData =
            Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.Talent, v1);

                    if (aDesignTalentData == null)
                    {
                        MyLog.LogError("技能配置了天赋，天赋SN：", v1, "技能sn", v.nSN);
                        continue;
                    }

                    if (!aMapAllTalentDesignData.ContainsKey(aDesignTalentData.eQuality))
                    {
                        aMapAllTalentDesignData.Add(aDesignTalentData.eQuality, new List<DesignTalentData>());
                    }
                    List<DesignTalentData> aLtTalentdata = aMapAllTalentDesignData[aDesignTalentData.eQuality];
                    aLtTalentdata.Add(aDesignTalentData);
                }
            }



            return aMapAllTalentDesignData;
        }

        /// <summary>
        /// Builds cards for the guide rewards; it differs from DevInit only in passing false as
        /// bCanClick to talent cards.
        /// </summary>
        public void DevInitByGuide(List<BaoxiangItemData> lt)
        {
            nShowCount = 10;
            // The close button stays hidden until all reveals are counted, and the jump button is
            // offered at once.
            m_abutton.gameObject.SetActive(false);
            m_aJump.gameObject.SetActive(true);

            {

                foreach (var v in ltBaoxiangTalentCom)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(v.m_aObj);
                }
                ltBaoxiangTalentCom.Clear();

            }
            {
                foreach (var v in ltBaoxiangHeroCom)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(v.m_aObj);
                }
                ltBaoxiangHeroCom.Clear();
            }

            for (int i = 0; i < lt.Count; i++)
            {
                if (lt[i].m_eType == T_ItemType.Talent)
                {


                    GameObject talentPrefab
             = Singleton<ResouceLoadManager>.Instance.LoadObj(strTalentPath);
                    // Instances are named by reward index, so the first reward's instance is
                    // KaiBaoItem0.
                    talentPrefab.name = "KaiBaoItem" + i.ToString();
                    talentPrefab.transform.SetParent(m_Content, false);

                    HotFixBaoxiangTalentCom aHotFixBaoxiangTalentCom
                        = new HotFixBaoxiangTalentCom(talentPrefab.transform);
                    ltBaoxiangTalentCom.Add(aHotFixBaoxiangTalentCom);

                    // Every card shares this window's countdown callback.
                    aHotFixBaoxiangTalentCom.OnShowOverEvent = OnShowOverEvent;


                    aHotFixBaoxiangTalentCom.SetData(
                        lt[i].nSkillSN,
                        lt[i].nTalentSN,
                        lt[i].nStep,
                        lt[i].bUp,
                        lt[i].bNew,false
                        );

                }
                else
                {
                    GameObject heroPrefab
                        = Singleton<ResouceLoadManager>.Instance.LoadObj(strHeroPath);
                    heroPrefab.name = "KaiBaoItem" + i.ToString();
                    heroPrefab.transform.SetParent(m_Content, false);

                    HotFixBaoxiangHeroCom aHotFixBaoxiangHeroCom =
                        new HotFixBaoxiangHeroCom(heroPrefab.transform);
                    ltBaoxiangHeroCom.Add(aHotFixBaoxiangHeroCom);


                    aHotFixBaoxiangHeroCom.OnShowOverEvent = OnShowOverEvent;

                    aHotFixBaoxiangHeroCom.SetData(
                        lt[i].nHeroSN
                        );

                }
            }

            // The content refresh and the guide check run 0.01 s after the cards are built, not
            // within this call.
            AddDelayTimeEvent(_Delay, 0.01f);
        }



        /// <summary>
        /// Builds cards for a server reply; talent cards keep the default bCanClick of true.
        /// </summary>
        public void DevInit(List<BaoxiangItemData> lt)
        {
            nShowCount = 10;
            m_abutton.gameObject.SetActive(false);
            m_aJump.gameObject.SetActive(true);

            {

                foreach (var v in ltBaoxiangTalentCom)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(v.m_aObj);
                }
                ltBaoxiangTalentCom.Clear();

            }
            {
                foreach (var v in ltBaoxiangHeroCom)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(v.m_aObj);
                }
                ltBaoxiangHeroCom.Clear();
            }

            for (int i = 0; i < lt.Count; i++)
            {
                if (lt[i].m_eType == T_ItemType.Talent)
                {


                    GameObject talentPrefab
                        = Singleton<ResouceLoadManager>.Instance.LoadObj(strTalentPath);
                    talentPrefab.name = "KaiBaoItem" + i.ToString();
                    talentPrefab.transform.SetParent(m_Content, false);

                    HotFixBaoxiangTalentCom
                        aHotFixBaoxiangTalentCom = new HotFixBaoxiangTalentCom(talentPrefab.transform);
                    ltBaoxiangTalentCom.Add(aHotFixBaoxiangTalentCom);

                    aHotFixBaoxiangTalentCom.OnShowOverEvent = OnShowOverEvent;


                    aHotFixBaoxiangTalentCom.SetData(
                        lt[i].nSkillSN,
                        lt[i].nTalentSN,
                        lt[i].nStep,
                        lt[i].bUp,
                        lt[i].bNew
                        );

                }
                else
                {
                    GameObject heroPrefab
                        = Singleton<ResouceLoadManager>.Instance.LoadObj(strHeroPath);
                    heroPrefab.name = "KaiBaoItem" + i.ToString();
                    heroPrefab.transform.SetParent(m_Content, false);

                    HotFixBaoxiangHeroCom aHotFixBaoxiangHeroCom =
                        new HotFixBaoxiangHeroCom(heroPrefab.transform);
                    ltBaoxiangHeroCom.Add(aHotFixBaoxiangHeroCom);


                    aHotFixBaoxiangHeroCom.OnShowOverEvent = OnShowOverEvent;

                    aHotFixBaoxiangHeroCom.SetData(
                        lt[i].nHeroSN
                        );

                }
            }

            AddDelayTimeEvent(_Delay, 0.01f);
        }

        /// <summary>
        /// Called once per card reveal. While reveals remain, it may advance the guide after 1 s;
        /// when the count reaches zero, it schedules the close button 1 s later. With ten cards,
        /// calls one to nine take the early branch and the tenth schedules _DelayOk.
        /// </summary>
        void OnShowOverEvent()
        {
            nShowCount--;

            if (nShowCount > 0)
            {
                CheckGuideOnClick();
                return;
            }
            AddDelayTimeEvent(_DelayOk, 1);
        }

        private void _DelayOk(object obj)
        {
            m_abutton.gameObject.SetActive(true);
            CheckGuideOver();
        }

        /// <summary>
        /// Deactivating and then reactivating the content object reruns the disable and enable
        /// steps of everything under it after the new cards are parented; then the guide gets a
        /// chance to advance.
        /// </summary>
        private void _Delay(object obj)
		{
            m_Content.gameObject.SetActive(false);
            m_Content.gameObject.SetActive(true);
            CheckGuideOnUIOpen();
        }

        /// <summary>
        /// Like every guide helper below, this returns at once when the saved guide is over; this
        /// helper and the next three act only while the current step is GuideNewHomenKaiBao1.
        /// </summary>
        void CheckGuideOnClick()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover) return;
            if (PublicConst.m_eCurGuideStep == T_GuideStep.GuideNewHomenKaiBao1)
            {
                AddDelayTimeEvent(DelayKaiBaoGuideNewGoToNext, 1);
            }
        }
  

        void CheckGuideOnJump()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover) return;
            if (PublicConst.m_eCurGuideStep == T_GuideStep.GuideNewHomenKaiBao1)
            {
                HotFixSingleton<HotFixUIManager>.Instance.GuideNewGoToNext();
            }
        }

        private void DelayKaiBaoGuideNewGoToNext(object obj)
        {
            HotFixSingleton<HotFixUIManager>.Instance.GuideNewGoToNext();
        }

        bool bGuideKaiBao()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover) return false;

            if (PublicConst.m_eCurGuideStep == T_GuideStep.GuideNewHomenKaiBao1)
            {
                return true;
            }

            return false;
        }

        void CheckGuideOnUIOpen()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover) return;
            if (PublicConst.m_eCurGuideStep == T_GuideStep.GuideNewHomenKaiBao1)
            {
                HotFixSingleton<HotFixUIManager>.Instance.GuideNewGoToNext();
            }
        }

        /// <summary>
        /// Runs once every card is revealed and opens the second chest-opening guide step unless
        /// that step is already recorded.
        /// </summary>
        void CheckGuideOver()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover) return;
            if (!Singleton<GameData>.Instance.HavGuideStep((int)T_GuideStep.GuideNewHomenKaiBao2))
            {
                HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true, T_GuideStep.GuideNewHomenKaiBao2);
            }
        }

        /// <summary>
        /// If the first-open step is unrecorded, a new ten-item draw request replaces the close and
        /// true is returned. The reply then reaches bCheckGuideOnOpenMsg, which closes the window
        /// and opens that guide step.
        /// </summary>
        bool CheckGuideClose()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover) return false;
            if (!Singleton<GameData>.Instance.HavGuideStep((int)T_GuideStep.GuideNewFirstKaibao))
            {
                Proto.HotFix.OpenBag_C2S openBagInfo = new Proto.HotFix.OpenBag_C2S();
                openBagInfo.Count = 10;
                byte[] byMsg = HotFixTools.NetMessageToBytes(openBagInfo);
                NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.OpenBagC2S, byMsg);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returning true after closing the window and opening the first-open guide step tells
        /// OnHandleOpenBag to ignore the reply.
        /// </summary>
        bool bCheckGuideOnOpenMsg()
		{
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover) return false;

            if (!Singleton<GameData>.Instance.HavGuideStep((int)T_GuideStep.GuideNewFirstKaibao))
            {
                
                Close();
                HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true, T_GuideStep.GuideNewFirstKaibao);
                return true;
            }

            return false;
        }

        #endregion
        #region 按钮
        public void OnClickBtn()
        {
            OnBackEvent();
        }

        /// <summary>
        /// Hides the jump button and may advance the guide; while reveals are pending, it presses
        /// every card's back. Cards already flipped ignore the press through their own guard, so
        /// each card still reports at most once.
        /// </summary>
        public void OnClickJump()
        {
            m_aJump.gameObject.SetActive(false);
            CheckGuideOnJump();
            if (nShowCount > 0)
            {
                foreach (var v in ltBaoxiangTalentCom)
                {
                    v.OnBackBtnClick();
                }
                foreach (var v in ltBaoxiangHeroCom)
                {
                    v.OnBackBtnClick();
                }
            }
        }
        #endregion
    }
}
