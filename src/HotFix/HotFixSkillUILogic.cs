/*
 * Runs the skill screen: a filtered, sorted scrolling list of skill cards on the left, a detail
 * panel for one selected skill on the right, four loadout slots, five loadout-group toggles, and
 * the upgrade, break and placement actions. Opening the window schedules DelayInit, which rebuilds
 * the card list, picks a first selection, fills the detail panel and loadout, creates the five
 * type-filter toggles and hooks up red-point callbacks. User actions either open helper windows
 * (the common upgrade popup or the placement picker) or send requests to the server. The reply
 * handlers registered in AddListener update GameData and then redraw the list and panels from it.
 * The selected skill is shared through nSelectSkillSN and m_aCurSelectSkill, and list cells are
 * tracked by GameObject name in mapLoopItem.
 */
using NetEngine;
using Proto.HotFix;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace HotFix
{
    /// <summary>
    /// Window logic built on HotFixUIBase; Init sets its layer and path, InitLoadSucceeObj binds
    /// widgets, OnUIOpen fills them, and AddListener/RemoveListener manage server and red-point
    /// subscriptions.
    /// </summary>
    public class HotFixSkillUILogic : HotFixUIBase
    {
        //技能升阶界面
        HotFixSkillUpgradeUILogic m_aHotFixSkillUpgradeUILogic = null;
        //上阵技能界面
        HotFixShangZhenUI m_aHotFixShangZhenUI = null;
        //左侧返回按钮
        Button m_aLeft_ButtonBackToLobby = null;
        //技能列表循环
        public LoopScrollRect m_aLoopScrollSkillCard;
        //当前选择的技能卡按钮
        public List<Toggle> m_lSkillSect = new List<Toggle>();
        public int nLastSelectIndex = 0;
        /// <summary>
        /// Wrapper of the list card whose highlight is on. It is null when the panel shows a skill
        /// picked from a loadout slot, which is why every highlight-clearing step checks it first.
        /// </summary>
        public HotFixSkillCardButton m_aCurSelectSkill = null;
        /// <summary>
        /// Cards currently shown in the left list, rebuilt by InitSkillItemData and passed as an
        /// array to the loop scroll; the scroll cells read from this data by index.
        /// </summary>
        List<SkillCardData> m_ltCurShowSkillCardData = new List<SkillCardData>();
        /// <summary>
        /// Current type filter. It starts at MaxType, which InitSkillItemData treats as no
        /// filtering, and is reused whenever the list is rebuilt after a server reply or a popup
        /// close.
        /// </summary>
        T_Random_SkillType m_eskilltype = T_Random_SkillType.MaxType;
        //右侧上阵按钮组
        public List<Toggle> m_lSkill_CurSkillGroup = new List<Toggle>();
        //右侧上阵技能
        public List<HotFixMiniSkillButton> m_lShangZhenSkill = new List<HotFixMiniSkillButton>();
        //右侧上阵技能 技能详细
        private Image m_aCurSkill_Icon = null;
        private Text m_aCurSkill_Name = null;
        private Text m_aCurSkill_CD = null;
        private Text m_aCurSkill_NengLiang = null;
        private Text m_aCurSkill_XiangXiJiNengMiaoShu = null;
        private Text m_aCurSkill_TeShuJINengMiaoShu = null;
        private GameObject m_aCurSkill_Content = null;
        //右侧上阵技能 技能详细滚动
        private Toggle m_aToggle_TianFu = null;
        private Toggle m_aToggle_MiaoShu = null;
        private GameObject m_aCurSkillMiaoShu = null;
        
        /// <summary>
        /// Talent slot widgets under m_aCurSkill_Content. Each of the three talent-row builders
        /// destroys all of them and recreates the whole row.
        /// </summary>
        private List<HotFixSkillTianFuUICom> m_lHotFixCurSkillTianFuItem = new List<HotFixSkillTianFuUICom>();
        /// <summary>
        /// Prefab for one talent slot, loaded once per slot by the talent-row builders.
        /// </summary>
        string strTianFuUIComPath = "Assets/Art/pgbundle/UI/package_commoneui/CurSkill_TianFuItem.prefab";
        //右侧上阵技能 技能升级
        private Text m_aJinBi_Text = null;
        private Button m_aSkill1Button = null;
        private Button m_aSkill2Button = null;
        private Button m_aSkill3Button = null;
        private Button m_aSkill4Button = null;
        private Text m_aCurSkill_ShengJiNeedGold = null;
        private Button m_aCurSkill_ButtonShengJi = null;
        private Button m_aCurSkill_ButtonShangZhen = null;
        private Text m_aCurSkill_CardNumber = null;
        private Slider m_aCurSkill_NumSlider = null;
        private Button m_aCurSkill_ButtonTuPo = null;
        private GameObject m_aCurSkillGroup_Skill = null;
        private ToggleGroup m_aSkillToggleContent = null;
        /// <summary>
        /// Five type-filter toggles in creation order: index 0 all, 1 Null, 2 DanDao, 3 ZhaoHuan, 4
        /// NengLiang. The red-point callbacks and the all-dot check use these fixed indexes.
        /// </summary>
        private List<HotFixSkillToggleItem> m_ltHotFixSkillToggleItem = new List<HotFixSkillToggleItem>();
        /// <summary>
        /// Prefab for one type-filter toggle, instanced five times by InitSkillToggle.
        /// </summary>
        string sTogglePath = "Assets/Art/pgbundle/UI/package_hotfix_skillui/SkillToggle_Item.prefab";

        private GameObject aTianFu_LanTiao;
        private GameObject aMiaoShu_LanTiao;
        private GameObject aCurSkillMiaoShu_;

        /// <summary>
        /// Serial number of the skill the right panel describes; the right-side upgrade, break and
        /// place buttons all act on this value.
        /// </summary>
        private int nSelectSkillSN = 0;
        /// <summary>
        /// Upgrade markers beside the four loadout slots, in the same index order as
        /// m_lShangZhenSkill; shown when MyTools.CheckSkillCanUpBySN reports the placed skill can
        /// be upgraded.
        /// </summary>
        public List<GameObject> ltSkillUpGameObject = new List<GameObject>();

        /// <summary>
        /// Invoked by the back button before the window closes.
        /// </summary>
        public Action OnHotFixSkillUICloseEvent = null;

        /// <summary>
        /// Common popup used for both upgrade and break; its close and the level-up reply both lead
        /// back into this screen's redraw.
        /// </summary>
        public HotFixCommonUpUILogic aHotFixCommonUpUILogic;

        /// <summary>
        /// Maps a loop-scroll cell GameObject name to the card wrapper built for it.
        /// OnAddNewItemEvent fills it, OnDelItemEvent trims it and OnSetScrollCellContent uses it
        /// to route cell data.
        /// </summary>
        private Dictionary<string, HotFixSkillCardButton> mapLoopItem = new Dictionary<string, HotFixSkillCardButton>();

        public Text aMiaoShuText;
        public Text aTianFuText;

        /// <summary>
        /// Marker shown in place of the place button when the selected skill is already in a
        /// loadout slot.
        /// </summary>
        public GameObject aCurSkill_GameObjectYiShangZhen;

        /// <summary>
        /// Looks up every widget by child name and wires its listeners once. Both helper windows
        /// get OnUpUICloseEvent as their close callback, so closing either redraws this screen.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aHotFixSkillUpgradeUILogic = new HotFixSkillUpgradeUILogic();
            m_aHotFixSkillUpgradeUILogic.Init();
            // Shared close handler with aHotFixCommonUpUILogic below.
            m_aHotFixSkillUpgradeUILogic.CloseEvent = OnUpUICloseEvent;
            m_aHotFixShangZhenUI = new HotFixShangZhenUI();
            m_aHotFixShangZhenUI.Init();
            // The picker reports a chosen skill and slot through OnShangZhenUI_SkillClickEvent,
            // and a background click through OnShangZhenUI_BGClickEvent; both show the group panel
            // again.
            m_aHotFixShangZhenUI.OnShangZhenUI_SkillClickEvent = OnShangZhenUI_SkillClickEvent;
            m_aHotFixShangZhenUI.OnShangZhenUI_BGClickEvent = OnShangZhenUI_BGClickEvent;
            //左侧返回按钮
            m_aLeft_ButtonBackToLobby = Find("CommonBack").GetComponent<Button>();
            m_aLeft_ButtonBackToLobby.onClick.AddListener(OnLeft_ButtonBackToLobbyClickEvent);
            //技能列表循环
            m_aLoopScrollSkillCard = Find("Left_LoopScroll").GetComponent<LoopScrollRect>();
            // Begin-drag on the list calls OnValueChangedEvent.
            m_aLoopScrollSkillCard.OnBeginDragEvent = OnValueChangedEvent;
            //右侧四个上阵技能
            HotFixMiniSkillButton aHotFixMiniSkillButton = new HotFixMiniSkillButton(Find("Skill_1_Button"));
            m_lShangZhenSkill.Add(aHotFixMiniSkillButton);
            aHotFixMiniSkillButton = new HotFixMiniSkillButton(Find("Skill_2_Button"));
            m_lShangZhenSkill.Add(aHotFixMiniSkillButton);
            aHotFixMiniSkillButton = new HotFixMiniSkillButton(Find("Skill_3_Button"));
            m_lShangZhenSkill.Add(aHotFixMiniSkillButton);
            aHotFixMiniSkillButton = new HotFixMiniSkillButton(Find("Skill_4_Button"));
            m_lShangZhenSkill.Add(aHotFixMiniSkillButton);
            //右侧上阵技能 技能详细
            m_aCurSkill_Icon = Find("CurSkill_Icon").GetComponent<Image>();
            m_aCurSkill_Name = Find("CurSkill_Name").GetComponent<Text>();
            m_aCurSkill_CD = Find("CurSkill_CD").GetComponent<Text>();
            m_aCurSkill_NengLiang = Find("CurSkill_NengLiang").GetComponent<Text>();
            m_aCurSkill_XiangXiJiNengMiaoShu = Find("CurSkill_XiangXiJiNengMiaoShu").GetComponent<Text>();
            m_aCurSkill_TeShuJINengMiaoShu = Find("CurSkill_CuLueJINengMiaoShu").GetComponent<Text>();
            m_aCurSkill_Content = Find("CurSkill_Content").gameObject;
            //右侧上阵技能 技能详细滚动
            m_aToggle_TianFu = Find("Toggle_TianFu").GetComponent<Toggle>();
            // Tab toggles for the talent row and the description; each handler shows or hides its
            // block and highlight bar with the toggle value.
            HotFixTools.ToggleAddlistener(m_aToggle_TianFu, OnToggle_TianFuValueChanged);
            m_aToggle_MiaoShu = Find("Toggle_MiaoShu").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aToggle_MiaoShu, OnToggle_MiaoShuValueChanged);
            m_aCurSkillMiaoShu = Find("CurSkillMiaoShu").gameObject;

            //右侧上阵按钮组
            var aCurSkillGroup_1 = Find("CurSkillGroup_1").GetComponent<Toggle>();
            aCurSkillGroup_1.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_1);
            m_lSkill_CurSkillGroup.Add(aCurSkillGroup_1);
            var aCurSkillGroup_2 = Find("CurSkillGroup_2").GetComponent<Toggle>();
            aCurSkillGroup_2.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_2);
            m_lSkill_CurSkillGroup.Add(aCurSkillGroup_2);
            var aCurSkillGroup_3 = Find("CurSkillGroup_3").GetComponent<Toggle>();
            aCurSkillGroup_3.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_3);
            m_lSkill_CurSkillGroup.Add(aCurSkillGroup_3);
            var aCurSkillGroup_4 = Find("CurSkillGroup_4").GetComponent<Toggle>();
            aCurSkillGroup_4.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_4);
            m_lSkill_CurSkillGroup.Add(aCurSkillGroup_4);
            var aCurSkillGroup_5 = Find("CurSkillGroup_5").GetComponent<Toggle>();
            aCurSkillGroup_5.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_5);
            m_lSkill_CurSkillGroup.Add(aCurSkillGroup_5);
            //右侧上阵技能 技能升级
            m_aJinBi_Text = Find("JinBi_Text").GetComponent<Text>();
            // Label1 starts black, the same color OnCurSkillGroupValueChangedEvent_1 gives it
            // while its toggle is on.
            Find("Label1").GetComponent<Text>().color = Color.black;
            m_aSkill1Button = Find("Skill1Button").GetComponent<Button>();
            m_aSkill2Button = Find("Skill2Button").GetComponent<Button>();
            m_aSkill3Button = Find("Skill3Button").GetComponent<Button>();
            m_aSkill4Button = Find("Skill4Button").GetComponent<Button>();
            // Each lambda captures a fixed slot index 0 to 3 that OnSkillButtonClick uses to read
            // the selection list.
            HotFixTools.ButtonAddListener(m_aSkill1Button, () => OnSkillButtonClick(0));
            HotFixTools.ButtonAddListener(m_aSkill2Button, () => OnSkillButtonClick(1));
            HotFixTools.ButtonAddListener(m_aSkill3Button, () => OnSkillButtonClick(2));
            HotFixTools.ButtonAddListener(m_aSkill4Button, () => OnSkillButtonClick(3));

            m_aCurSkill_ShengJiNeedGold = Find("CurSkill_ShengJiNeedGold").GetComponent<Text>();
            m_aCurSkill_ButtonShengJi = Find("CurSkill_ButtonShengJi").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aCurSkill_ButtonShengJi, OnCurSkill_ButtonShengJiClick);
            m_aCurSkill_ButtonShangZhen = Find("CurSkill_ButtonShangZhen").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aCurSkill_ButtonShangZhen, OnCurSkill_ButtonShangZhenClick);
            m_aCurSkill_CardNumber = Find("CurSkill_CardNumber").GetComponent<Text>();
            m_aCurSkill_NumSlider = Find("CurSkill_NumSlider").GetComponent<Slider>();
            m_aCurSkill_ButtonTuPo = Find("CurSkill_ButtonTuPo").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aCurSkill_ButtonTuPo, OnCurSkill_ButtonTuPoClick);
            m_aCurSkillGroup_Skill = Find("CurSkillGroup_Skill").gameObject;

            // Parent and ToggleGroup for the five type-filter toggles created later by
            // InitSkillToggle.
            m_aSkillToggleContent = Find("SkillToggleContent").GetComponent<ToggleGroup>();


            aTianFu_LanTiao = Find("TianFu_LanTiao").gameObject;
            aMiaoShu_LanTiao = Find("MiaoShu_LanTiao").gameObject;
            aCurSkillMiaoShu_ = Find("CurSkillMiaoShu_").gameObject;

            // Created and initialised here once; OnTuPoClickEvent and OnShengJiClickEvent open it
            // in different modes.
            aHotFixCommonUpUILogic = new HotFixCommonUpUILogic();
            aHotFixCommonUpUILogic.Init();
            aHotFixCommonUpUILogic.CloseEvent = OnUpUICloseEvent;

            // SkillUp_1 to SkillUp_4 are stored in slot order so ltSkillUpGameObject[i] pairs with
            // m_lShangZhenSkill[i].
            ltSkillUpGameObject.Add(Find("SkillUp_1").gameObject);
            ltSkillUpGameObject.Add(Find("SkillUp_2").gameObject);
            ltSkillUpGameObject.Add(Find("SkillUp_3").gameObject);
            ltSkillUpGameObject.Add(Find("SkillUp_4").gameObject);

            aMiaoShuText = Find("MiaoShuText").GetComponent<Text>();
            aTianFuText = Find("TianFuText").GetComponent<Text>();

            aCurSkill_GameObjectYiShangZhen = Find("CurSkill_GameObjectYiShangZhen").gameObject;
        }

        /// <summary>
        /// Red-point callbacks each show the dot on one type toggle when the node count is nonzero
        /// and hide it at zero. The index is fixed by the creation order in InitSkillToggle, so
        /// these must not fire before that list holds five items; DelayInit registers them only
        /// after InitSkillToggle.
        /// </summary>
        void RedSkillAllFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                m_ltHotFixSkillToggleItem[0].aRedPoint.SetActive(true);
            }
            else
            {
                m_ltHotFixSkillToggleItem[0].aRedPoint.SetActive(false);
            }
        }
        /// <summary>
        /// Node Lobby.skill.nengliang drives toggle index 4, the NengLiang toggle.
        /// </summary>
        void RedSkillNengLiangFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                m_ltHotFixSkillToggleItem[4].aRedPoint.SetActive(true);
            }
            else
            {
                m_ltHotFixSkillToggleItem[4].aRedPoint.SetActive(false);
            }
        }
        /// <summary>
        /// Node Lobby.skill.zhaohuan drives toggle index 3, the ZhaoHuan toggle.
        /// </summary>
        void RedSkillZhaoHuanFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                m_ltHotFixSkillToggleItem[3].aRedPoint.SetActive(true);
            }
            else
            {
                m_ltHotFixSkillToggleItem[3].aRedPoint.SetActive(false);
            }
        }
        /// <summary>
        /// Node Lobby.skill.dandao drives toggle index 2, the DanDao toggle.
        /// </summary>
        void RedSkillDanDaoFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                m_ltHotFixSkillToggleItem[2].aRedPoint.SetActive(true);
            }
            else
            {
                m_ltHotFixSkillToggleItem[2].aRedPoint.SetActive(false);
            }
        }
        /// <summary>
        /// Node Lobby.skill.tongyong drives toggle index 1, the toggle created for type Null.
        /// </summary>
        void RedSkillTongYongFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                m_ltHotFixSkillToggleItem[1].aRedPoint.SetActive(true);
            }
            else
            {
                m_ltHotFixSkillToggleItem[1].aRedPoint.SetActive(false);
            }
        }


        /// <summary>
        /// Picker background click only re-shows the group panel that OnClickShangZhenButtonEvent
        /// hid; the selection is not changed.
        /// </summary>
        private void OnShangZhenUI_BGClickEvent()
        {
            m_aCurSkillGroup_Skill.SetActive(true);
        }


        /// <summary>
        /// The three right-panel buttons forward the panel's skill, nSelectSkillSN, to the same
        /// handlers the list cards call with their own serial.
        /// </summary>
        private void OnCurSkill_ButtonTuPoClick()
        {
            OnTuPoClickEvent(nSelectSkillSN);
        }

        private void OnCurSkill_ButtonShangZhenClick()
        {
            OnClickShangZhenButtonEvent(nSelectSkillSN);
        }

        private void OnCurSkill_ButtonShengJiClick()
        {
            OnShengJiClickEvent(nSelectSkillSN);
        }

        /// <summary>
        /// Loadout slot click with nIndex 0 to 3. The list card highlight is turned off and
        /// m_aCurSelectSkill set to null, since the shown skill now comes from a slot rather than a
        /// card; then the talent row and detail panel are rebuilt for the slot's skill.
        /// </summary>
        private void OnSkillButtonClick(int nIndex)
        {
            int nSN = Singleton<GameData>.Instance.GetCurSelectSkill()[nIndex];
            // A slot value of 0 marks an empty slot, so clicking it changes nothing.
            if (nSN == 0) return;
            if (m_aCurSelectSkill != null)
            {
                m_aCurSelectSkill.m_aSkillCard_SelectImage.SetActive(false);
            }
            m_aCurSelectSkill = null;
            nSelectSkillSN = nSN;
            SetTianFuData();
            SetRightInitData();
            // Fills the panel again through SetRightData_2 using the slot index, which also sets
            // the button states and talent row from the slot's serial.
            SetRightData(nIndex);
        }
        /// <summary>
        /// Reads slot n of the current selection list; an empty slot (0) leaves the panel as it is.
        /// </summary>
        void SetRightData(int n)
        {
            int sn = Singleton<GameData>.Instance.GetCurSelectSkill()[n];
            if (sn == 0) return;
            SetRightData_2(sn);
        }
        /// <summary>
        /// Fills the detail panel for an explicit serial rather than nSelectSkillSN. Cost entry 0
        /// goes to the gold text and entry 1 is the card count needed; for example 6 owned cards
        /// against a need of 10 shows 6/10 and sets the slider to 0.6, a float division because the
        /// cost list holds floats. A skill at level 9 takes the other branch with fixed text and a
        /// full slider.
        /// </summary>
        void SetRightData_2(int sn)
        {
            SkillData aData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(sn);
            m_aCurSkill_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aData.SkillIconPath);
            m_aCurSkill_Name.text = aData.m_strSkillName;
            m_aCurSkill_CD.text = aData.m_fCD.ToString() + "s";
            m_aCurSkill_NengLiang.text = aData.m_nMagicCost.ToString();
            // The detailed description depends on the current level from GetSkillLvBySN, so it
            // changes after each upgrade.
            m_aCurSkill_XiangXiJiNengMiaoShu.text = string.Format(MyTools.GetSkillDescribe(aData, Singleton<GameData>.Instance.GetSkillLvBySN(aData.m_nSN)));
            // The special description comes from the Skill design table entry for the same serial.
            m_aCurSkill_TeShuJINengMiaoShu.text = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, aData.m_nSN).strSPDescribe;
            //按钮相关
            List<float> aShuZhiss = Singleton<GameData>.Instance.GetSkillUpNeedGoldAndCardByLvAndQua(Singleton<GameData>.Instance.GetSkillLvBySN(sn), aData.m_eQuality);
            //技能等级满级的时候
            if (Singleton<GameData>.Instance.GetSkillLvBySN(sn) != 9)
            {
                m_aCurSkill_ShengJiNeedGold.text = aShuZhiss[0].ToString();
                m_aCurSkill_CardNumber.text = Singleton<GameData>.Instance.GetSkillCardNumBySN(sn).ToString() + "/" + aShuZhiss[1].ToString();
                m_aCurSkill_NumSlider.value = Singleton<GameData>.Instance.GetSkillCardNumBySN(sn) / aShuZhiss[1];
            }
            else
            {
                m_aCurSkill_ShengJiNeedGold.text = "999999";
                m_aCurSkill_CardNumber.text = "max";
                m_aCurSkill_NumSlider.value = 1;
            }
            // The layout rebuild is deferred by 0.01 s so it runs after the new name and
            // description text are assigned.
            AddDelayTimeEvent(_Delay, 0.01f);
            // Button states and talent row are all driven by sn here, not by nSelectSkillSN.
            SetCurSkill_ButtonShangZhenInteractable_2(sn);
            SetCurSkill_ButtonShengJiOrTuPoActive_2(sn);
            SetTianFuData_2(sn);
        }

        /// <summary>
        /// Turning the ContentSizeFitter and VerticalLayoutGroup off and on again makes Unity
        /// recompute the name box size and the description layout for the text just set.
        /// </summary>
        private void _Delay(object obj)
        {
            m_aCurSkill_Name.gameObject.GetComponent<ContentSizeFitter>().enabled = false;
            m_aCurSkill_Name.gameObject.GetComponent<ContentSizeFitter>().enabled = true;
            aCurSkillMiaoShu_.GetComponent<VerticalLayoutGroup>().enabled = false;
            aCurSkillMiaoShu_.GetComponent<VerticalLayoutGroup>().enabled = true;
        }

        /// <summary>
        /// Rebuilds the talent slot row for sn. Open slots come from
        /// GetCurrentSoltNumBySN_AND_BreakLv at the current break level; each shows the talent at
        /// the same index if one exists and the Talent table resolves it, otherwise Empty. The rest
        /// up to nSoltMaxNum show None. Example: max 5, open 3, two talents gives filled, filled,
        /// Empty, None, None, named SoltNum1 to SoltNum5.
        /// </summary>
        void SetTianFuData_2(int sn)
        {
            SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, sn);
            T_Random_SkillType aSkillLp = aSkillData.ltRandom_SkillType[0];
            int nCurBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(sn);
            List<SubTalentData> aTalentDataList = Singleton<GameData>.Instance.GetTalentDataBySkillSN(sn);
            int aTalentNum = 0;
            if (aTalentDataList != null) aTalentNum = aTalentDataList.Count;
            // Open slot count depends on the break level, so breaking a skill can open more slots.
            int aDefaultSoltNum = Singleton<GameData>.Instance.GetCurrentSoltNumBySN_AND_BreakLv(sn, nCurBreakLv);
            //摧毀
            foreach (var item in m_lHotFixCurSkillTianFuItem)
            {
                // Old slot objects are destroyed before the list is cleared so the row never keeps
                // widgets from a previous skill.
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_aObj);
            }
            m_lHotFixCurSkillTianFuItem.Clear();
            //创建
            int aNameNumber = 0;
            // aNameNumber keeps counting across both loops so slot names stay sequential over the
            // whole row.
            for (int j = 0; j < aDefaultSoltNum; j++)
            {
                aNameNumber++;
                GameObject aTianFu = Singleton<ResouceLoadManager>.Instance.LoadObj(strTianFuUIComPath, m_aCurSkill_Content.transform);
                aTianFu.name = "SoltNum" + aNameNumber;
                HotFixSkillTianFuUICom aXin = new HotFixSkillTianFuUICom(aTianFu.transform);
                m_lHotFixCurSkillTianFuItem.Add(aXin);
                DesignTalentData aData = null;
                if (aTalentDataList != null && aTalentDataList.Count > j)
                    aData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.Talent, aTalentDataList[j].nTalentSN);
                // A talent serial that the Talent table does not resolve falls through to an Empty
                // slot.
                if (aData != null)
                {
                    aXin.SetData(aTalentDataList[j].nTalentSN, sn, aTalentDataList[j].nStep, true, true);
                    continue;
                }
                aXin.SetData(HotFixSkillTianFuUICom.T_SkillTianFuUIComType.Empty);
            }

            // If nSoltMaxNum does not exceed the open count this loop runs zero times.
            for (int j = 0; j < aSkillData.nSoltMaxNum - aDefaultSoltNum; j++)
            {
                aNameNumber++;
                GameObject aTianFu = Singleton<ResouceLoadManager>.Instance.LoadObj(strTianFuUIComPath, m_aCurSkill_Content.transform);
                aTianFu.name = "SoltNum" + aNameNumber;
                HotFixSkillTianFuUICom aXin = new HotFixSkillTianFuUICom(aTianFu.transform);
                m_lHotFixCurSkillTianFuItem.Add(aXin);
                aXin.SetData(HotFixSkillTianFuUICom.T_SkillTianFuUIComType.None);
            }
        }

        /// <summary>
        /// Shows the break button in place of upgrade when the level equals NeedBreakSkillLv[j] and
        /// the break level equals that same index j. With thresholds 3 and 6, level 3 at break
        /// level 0 shows break; after one break (break level 1) level 3 shows upgrade until level 6
        /// is reached. The first match returns.
        /// </summary>
        void SetCurSkill_ButtonShengJiOrTuPoActive_2(int sn)
        {
            m_aCurSkill_ButtonShengJi.gameObject.SetActive(true);
            m_aCurSkill_ButtonTuPo.gameObject.SetActive(false);
            for (int j = 0; j < Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.NeedBreakSkillLv.Count; j++)
            {
                // Both conditions on the same j tie each level threshold to exactly one break
                // step.
                if (Singleton<GameData>.Instance.GetSkillLvBySN(sn) == Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.NeedBreakSkillLv[j] && j == Singleton<GameData>.Instance.GetSkillBreakLvBySN(sn))
                {
                    m_aCurSkill_ButtonShengJi.gameObject.SetActive(false);
                    m_aCurSkill_ButtonTuPo.gameObject.SetActive(true);
                    return;
                }
            }
        }

        /// <summary>
        /// If sn sits in any slot of the current group, the place button is hidden and the
        /// already-placed marker shown; otherwise the reverse.
        /// </summary>
        void SetCurSkill_ButtonShangZhenInteractable_2(int sn)
        {
            List<int> aCurSelectSkillOne = Singleton<GameData>.Instance.GetCurSelectSkill();
            if (aCurSelectSkillOne.Contains(sn))
            {
                m_aCurSkill_ButtonShangZhen.gameObject.SetActive(false);
                aCurSkill_GameObjectYiShangZhen.SetActive(true);
            }
            else
            {
                m_aCurSkill_ButtonShangZhen.gameObject.SetActive(true);
                aCurSkill_GameObjectYiShangZhen.SetActive(false);
            }
        }
        private void OnSkill2ButtonClick()
        {
            SetRightData(1);
        }
        private void OnSkill3ButtonClick()
        {
            SetRightData(2);
        }
        private void OnSkill4ButtonClick()
        {
            SetRightData(3);
        }
        /// <summary>
        /// Description tab: its block and highlight bar follow the toggle value together.
        /// </summary>
        private void OnToggle_MiaoShuValueChanged(bool arg0)
        {
            m_aCurSkillMiaoShu.SetActive(arg0);
            aMiaoShu_LanTiao.SetActive(arg0);
        }

        /// <summary>
        /// Talent tab: the talent row and its highlight bar follow the toggle value together.
        /// </summary>
        private void OnToggle_TianFuValueChanged(bool arg0)
        {
            m_aCurSkill_Content.SetActive(arg0);
            aTianFu_LanTiao.SetActive(arg0);
        }

        /// <summary>
        /// Runs when either upgrade popup closes. Redraws the panel for the selected skill,
        /// rebuilds the list under the current filter and redraws cells in place without refilling,
        /// then re-evaluates the upgrade or break button.
        /// </summary>
        private void OnUpUICloseEvent(bool obj)
        {
            if (m_aCurSelectSkill != null)
            {
                m_aCurSelectSkill.m_aSkillCard_SelectImage.SetActive(false);
            }
            SetRightData_2(nSelectSkillSN);

            // The list is rebuilt because the popup may have changed levels, card counts or unlock
            // state that the sort and cards use.
            InitSkillItemData(m_eskilltype);
            // false keeps the existing cells and scroll position instead of refilling from the
            // start.
            SetLoopScrollData(m_ltCurShowSkillCardData,false);
            SetCurSkill_ButtonShengJiOrTuPoActive_2(nSelectSkillSN);
        }

        /// <summary>
        /// Type filter change. Only the turning-on call (bTemp true) does anything, so the off
        /// event from the previously active toggle in the group is ignored. It stores the type,
        /// rebuilds and refills the list, then selects the first card wrapper the dictionary
        /// enumerates and redraws the panel and talents for it.
        /// </summary>
        void OnSkillGroupValueChangedEvent(T_Random_SkillType m_aSkillType, bool bTemp)
        {
            if (bTemp == true)
            {
                // Stored so later rebuilds after replies or popup closes keep the same filter.
                m_eskilltype = m_aSkillType;
                //设置技能列表
                switch (m_aSkillType)
                {
                    case T_Random_SkillType.Null:
                        InitSkillItemData(T_Random_SkillType.Null);
                        SetLoopScrollData(m_ltCurShowSkillCardData, true);
                        break;
                    case T_Random_SkillType.DanDao:
                        InitSkillItemData(T_Random_SkillType.DanDao);
                        SetLoopScrollData(m_ltCurShowSkillCardData, true);
                        break;
                    case T_Random_SkillType.ZhaoHuan:
                        InitSkillItemData(T_Random_SkillType.ZhaoHuan);
                        SetLoopScrollData(m_ltCurShowSkillCardData, true);
                        break;
                    case T_Random_SkillType.NengLiang:
                        InitSkillItemData(T_Random_SkillType.NengLiang);
                        SetLoopScrollData(m_ltCurShowSkillCardData, true);
                        break;
                    case T_Random_SkillType.MaxType:
                        InitSkillItemData(T_Random_SkillType.MaxType);
                        SetLoopScrollData(m_ltCurShowSkillCardData, true);
                        break;
                    default:
                        break;
                }
                //技能详细数据
                foreach (var item in mapLoopItem)
                {
                    // The loop stops after one entry; it only serves to read a single wrapper.
                    // With an empty map the previous selection stays.
                    m_aCurSelectSkill = item.Value;
                    nSelectSkillSN = item.Value.m_nSN;
                    break;
                }
                // SetRightInitData reads nSelectSkillSN, so the selection must be set first.
                SetRightInitData();
                SetTianFuData_2();
            }
        }

        /// <summary>
        /// Picker callback that places skill m_nSN into slot n (0 to 3). The selection list is
        /// first rewritten from the four slot wrappers, then slot n is updated in both the wrapper
        /// and the list, and a SkillSetUse_C2S carrying the group index and every slot value is
        /// sent. The list and loadout redraw when the reply reaches OnHandleSkillSetUse.
        /// </summary>
        private void OnShangZhenUI_SkillClickEvent(int m_nSN, int n)
        {
            CheckGuideOnShangZhenClick();
            //1. 保存技能记录
            List<int> aCurSelectSkillOne = Singleton<GameData>.Instance.GetCurSelectSkill(); //存与设置
            m_aCurSkillGroup_Skill.SetActive(true);     //开技能选择
            //技能记录
            aCurSelectSkillOne.Clear();
            // Rewriting from the wrappers, with 0 for an empty slot, gives the list one entry per
            // slot before index n is written.
            foreach (var item in m_lShangZhenSkill)
            {
                if (item.m_aSkillData != null)
                {
                    aCurSelectSkillOne.Add(item.m_aSkillData.m_nSN);
                }
                else aCurSelectSkillOne.Add(0);
            }
            //设置技能
            m_lShangZhenSkill[n].SetData(Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(m_nSN));
            // The upgrade marker for slot n follows the newly placed skill.
            ltSkillUpGameObject[n].SetActive(MyTools.CheckSkillCanUpBySN(m_nSN));
            // The new serial is written after the rebuild so it is not overwritten by the old
            // wrapper data.
            Singleton<GameData>.Instance.GetCurSelectSkill()[n] = m_nSN;
            SkillSetUse_C2S aSkillSetUse_C2S = new SkillSetUse_C2S();
            // The request names the group the slots belong to, taken from
            // CurSelectSkillGroupIndxe.
            aSkillSetUse_C2S.Group = Singleton<GameData>.Instance.CurSelectSkillGroupIndxe;
            for (int i = 0; i < Singleton<GameData>.Instance.GetCurSelectSkill().Count; i++)
            {
                aSkillSetUse_C2S.PlaceSkill.Add(Singleton<GameData>.Instance.GetCurSelectSkill()[i]);
            }
            // Sent through HotFixTools.SentMSG, while the group request below serializes the
            // message and calls the TCP socket directly.
            HotFixTools.SentMSG(aSkillSetUse_C2S, 106);
        }

        /// <summary>
        /// Talent row for nSelectSkillSN, using the same open, Empty and None slot rules as the
        /// overload that takes a serial.
        /// </summary>
        void SetTianFuData_2()
        {
            SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, nSelectSkillSN);
            T_Random_SkillType aSkillLp = aSkillData.ltRandom_SkillType[0];
            int nCurBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(nSelectSkillSN);
            List<SubTalentData> aTalentDataList = Singleton<GameData>.Instance.GetTalentDataBySkillSN(nSelectSkillSN);
            int aTalentNum = 0;
            if (aTalentDataList != null) aTalentNum = aTalentDataList.Count;
            //还有几个打洞的
            int aDefaultSoltNum = Singleton<GameData>.Instance.GetCurrentSoltNumBySN_AND_BreakLv(nSelectSkillSN, nCurBreakLv);
            //摧毀

            foreach (var item in m_lHotFixCurSkillTianFuItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_aObj);
            }
            int aNameNumber = 0;
            m_lHotFixCurSkillTianFuItem.Clear();
            //创建
            for (int j = 0; j < aDefaultSoltNum; j++)
            {
                aNameNumber++;
                GameObject aTianFu = Singleton<ResouceLoadManager>.Instance.LoadObj(strTianFuUIComPath, m_aCurSkill_Content.transform);
                aTianFu.name = "SoltNum" + aNameNumber;
                HotFixSkillTianFuUICom aXin = new HotFixSkillTianFuUICom(aTianFu.transform);
                m_lHotFixCurSkillTianFuItem.Add(aXin);
                DesignTalentData aData = null;
                if (aTalentDataList != null && aTalentDataList.Count > j)
                {
                    aData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.Talent, aTalentDataList[j].nTalentSN);
                }
                if (aData != null)
                {
                    aXin.SetData(aTalentDataList[j].nTalentSN, nSelectSkillSN, aTalentDataList[j].nStep, true, true);
                    continue;
                }
                aXin.SetData(HotFixSkillTianFuUICom.T_SkillTianFuUIComType.Empty);
            }

            for (int j = 0; j < aSkillData.nSoltMaxNum - aDefaultSoltNum; j++)
            {
                aNameNumber++;
                GameObject aTianFu = Singleton<ResouceLoadManager>.Instance.LoadObj(strTianFuUIComPath, m_aCurSkill_Content.transform);
                aTianFu.name = "SoltNum" + aNameNumber;
                HotFixSkillTianFuUICom aXin = new HotFixSkillTianFuUICom(aTianFu.transform);
                m_lHotFixCurSkillTianFuItem.Add(aXin);
                aXin.SetData(HotFixSkillTianFuUICom.T_SkillTianFuUIComType.None);
            }
        }

        /// <summary>
        /// Group toggle 1 forwards to the shared handler with group number 1 and colors its label
        /// black while on and white while off; toggles 2 to 5 repeat this with their own number and
        /// label.
        /// </summary>
        private void OnCurSkillGroupValueChangedEvent_1(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 1);
            if (temp)
            {
                Find("Label1").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label1").GetComponent<Text>().color = Color.white;
            }
        }
        private void OnCurSkillGroupValueChangedEvent_2(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 2);
            if (temp)
            {
                Find("Label2").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label2").GetComponent<Text>().color = Color.white;
            }
        }
        private void OnCurSkillGroupValueChangedEvent_3(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 3);
            if (temp)
            {
                Find("Label3").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label3").GetComponent<Text>().color = Color.white;
            }
        }
        private void OnCurSkillGroupValueChangedEvent_4(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 4);
            if (temp)
            {
                Find("Label4").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label4").GetComponent<Text>().color = Color.white;
            }
        }
        private void OnCurSkillGroupValueChangedEvent_5(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 5);
            if (temp)
            {
                Find("Label5").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label5").GetComponent<Text>().color = Color.white;
            }
        }

        /// <summary>
        /// Only a toggle turning on sends SkillGroupSetUse_C2S with its 1-based group number. The
        /// local group index changes only when OnHandleSkillGroupSetUse receives the reply.
        /// </summary>
        void OnCurSkillGroupValueChangedEvent(bool temp, int i)
        {
            if (temp)
            {
                //构建消息体
                SkillGroupSetUse_C2S send = new SkillGroupSetUse_C2S();
                send.Group = i;
                // The message is serialized to bytes here and sent under the SkillGroupSetUseC2S
                // command id.
                byte[] sendData = HotFixTools.NetMessageToBytes(send);
                //发送请求
                NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.SkillGroupSetUseC2S, sendData);
            }
        }
        /// <summary>
        /// 左侧返回按钮点击
        /// </summary>
        private void OnLeft_ButtonBackToLobbyClickEvent()
        {
            //回调其他包
            OnHotFixSkillUICloseEvent?.Invoke();
            // The close callback runs before Close, and the guide check after it.
            Close();
            CheckGuideOnBackClick();
        }

        private void OnValueChangedEvent(bool temp)
        {
            if (m_aCurSelectSkill == null)
            {
            }
        }

        /// <summary>
        /// Rebuilds m_ltCurShowSkillCardData from every PlayerSkill entry with its unlock flag,
        /// removes cards whose first ltRandom_SkillType differs from the requested type, then
        /// sorts. MaxType, or any type without a case, reaches the default branch and keeps every
        /// card.
        /// </summary>
        private void InitSkillItemData(T_Random_SkillType m_eSkillType)
        {
            // The list is cleared first so repeated calls never add duplicate cards.
            m_ltCurShowSkillCardData.Clear();
            //生成的时候，有锁定技能.
            for (int i = 0; i < Singleton<GameRunTimeData>.Instance.PlayerSkill.Count; i++)
            {
                SkillCardData data = new SkillCardData();
                data.m_aSkillData = Singleton<GameRunTimeData>.Instance.PlayerSkill[i];
                data.bUnLock = Singleton<GameData>.Instance.HasSkillUnLock(Singleton<GameRunTimeData>.Instance.PlayerSkill[i].m_nSN);
                data.nSN = Singleton<GameRunTimeData>.Instance.PlayerSkill[i].m_nSN;
                m_ltCurShowSkillCardData.Add(data);
            }
            // Cards to drop are collected first and removed after the scan so the index loop over
            // the same list is not disturbed.
            List<SkillCardData> aDeleteSkillCardData = new List<SkillCardData>();
            //删除非对应类型技能
            for (int i = 0; i < m_ltCurShowSkillCardData.Count; i++)
            {
                switch (m_eSkillType)
                {
                    case T_Random_SkillType.Null:
                        // Only the first entry of ltRandom_SkillType decides a card's type, so a
                        // skill whose list has more entries is filtered by its first one.
                        if (m_ltCurShowSkillCardData[i].m_aSkillData.ltRandom_SkillType[0] == T_Random_SkillType.Null)
                        {
                            continue;
                        }
                        aDeleteSkillCardData.Add(m_ltCurShowSkillCardData[i]);
                        break;
                    case T_Random_SkillType.DanDao:
                        if (m_ltCurShowSkillCardData[i].m_aSkillData.ltRandom_SkillType[0] == T_Random_SkillType.DanDao)
                        {
                            continue;
                        }
                        aDeleteSkillCardData.Add(m_ltCurShowSkillCardData[i]);
                        break;
                    case T_Random_SkillType.ZhaoHuan:
                        if (m_ltCurShowSkillCardData[i].m_aSkillData.ltRandom_SkillType[0] == T_Random_SkillType.ZhaoHuan)
                        {
                            continue;
                        }
                        aDeleteSkillCardData.Add(m_ltCurShowSkillCardData[i]);
                        break;
                    case T_Random_SkillType.NengLiang:
                        if (m_ltCurShowSkillCardData[i].m_aSkillData.ltRandom_SkillType[0] == T_Random_SkillType.NengLiang)
                        {
                            continue;
                        }
                        aDeleteSkillCardData.Add(m_ltCurShowSkillCardData[i]);
                        break;
                    default:
                        break;
                }
            }

            for (int i = 0; i < aDeleteSkillCardData.Count; i++)
            {
                m_ltCurShowSkillCardData.Remove(aDeleteSkillCardData[i]);
            }
            // Sorting happens after filtering so only the shown cards are ordered.
            SortSkillItemData(m_ltCurShowSkillCardData);
        }
        /// <summary>
        /// Sort order is unlocked before locked, then higher m_eQuality first, then ascending
        /// serial. Example with (quality, serial): unlocked (2,40), (2,7), (1,30) and locked (2,12)
        /// sort as (2,7), (2,40), (1,30), then locked (2,12).
        /// </summary>
        void SortSkillItemData(List<SkillCardData> lt)
        {
            lt.Sort((SkillCardData a, SkillCardData b) =>
            {
                if (a.bUnLock == true && b.bUnLock == false)
                    return -1;
                else if (a.bUnLock == false && b.bUnLock == true)
                    return 1;
                // Reached only when both cards share the same unlock flag; the final return 1
                // covers a lower quality on a.
                if (a.m_aSkillData.m_eQuality > b.m_aSkillData.m_eQuality)
                    return -1;
                else if (a.m_aSkillData.m_eQuality == b.m_aSkillData.m_eQuality)
                {
                    if (a.m_aSkillData.m_nSN > b.m_aSkillData.m_nSN)
                        return 1;
                    return a.m_aSkillData.m_nSN < b.m_aSkillData.m_nSN ? -1 : 0;
                }
                return 1;
            });
        }


        /// <summary>
        /// Records the system-open analytics event, then starts the deferred fill through DevInit.
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_LobbySystem", new Dictionary<string, object>() { { "Systemname", "技能" }, });
            DevInit();
        }

        public void DevInit()
        {
            // DelayInit is queued through AddDelayTimeEvent with zero delay instead of being
            // called directly.
            AddDelayTimeEvent(DelayInit, 0.0f);
        }

        /// <summary>
        /// Order matters: group toggle and list first, then the first list card becomes the
        /// selection before SetRightInitData reads nSelectSkillSN. InitSkillToggle must create the
        /// five toggles before the red-point callbacks that index them are registered and before
        /// one of them is switched on.
        /// </summary>
        void DelayInit(object a)
        {
            // CurSelectSkillGroupIndxe is 1-based, so group 1 maps to index 0. Switching the
            // toggle on runs its listener, which sends a group request when the value actually
            // changes.
            m_lSkill_CurSkillGroup[Singleton<GameData>.Instance.CurSelectSkillGroupIndxe - 1].isOn = true;
            m_aJinBi_Text.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);
            InitSkillItemData(m_eskilltype);
            SetLoopScrollData(m_ltCurShowSkillCardData,true);
            //技能详细数据
            foreach (var item in mapLoopItem)
            {
                m_aCurSelectSkill = item.Value;
                nSelectSkillSN = m_aCurSelectSkill.m_nSN;
                break;
            }
            SetRightInitData();
            SetRightSkillGroupData();
            InitSkillToggle();
            // Each registration passes true; RemoveListener removes the same five callbacks when
            // the window stops listening.
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.skill", RedSkillAllFunc, true);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.skill.tongyong", RedSkillTongYongFunc, true);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.skill.dandao", RedSkillDanDaoFunc, true);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.skill.zhaohuan", RedSkillZhaoHuanFunc, true);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.skill.nengliang", RedSkillNengLiangFunc, true);
            // Recomputes the red-point tree once all five callbacks are in place.
            HotFixSingleton<RedManager>.Instance.InitRedSkillSystem();
            // aHotFixSkillToggleItem remembers the last clicked type toggle across openings.
            // InitSkillToggle has just destroyed and recreated the items, so the old reference is
            // only used for its m_eType and the new item with that type is switched on. On first
            // open the all toggle at index 0 is used.
            if(aHotFixSkillToggleItem == null)
            {
                m_ltHotFixSkillToggleItem[0].aToggle_toggle.isOn = true;
                m_ltHotFixSkillToggleItem[0].aRedPoint.SetActive(false);
            }
            else
            {
                T_Random_SkillType eLastType = aHotFixSkillToggleItem.m_eType;
                // Replaces the stored reference with the live item of the same type.
                aHotFixSkillToggleItem = m_ltHotFixSkillToggleItem.Find(t => t.m_eType == eLastType);
                aHotFixSkillToggleItem.aToggle_toggle.isOn = true;
                aHotFixSkillToggleItem.aRedPoint.SetActive(false);
            }

            CheckGuideOnUIOpen();
        }

        /// <summary>
        /// Destroys any previous toggle objects, then creates five from the same prefab in a fixed
        /// order and puts them in one ToggleGroup so only one is on at a time. That order
        /// (all/MaxType, Null, DanDao, ZhaoHuan, NengLiang) is the index contract used by the
        /// red-point callbacks and by OnToggle_IconToggleValueChangedEvent.
        /// </summary>
        void InitSkillToggle()
        {
            foreach(var a in m_ltHotFixSkillToggleItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(a.m_aObj);
            }
            m_ltHotFixSkillToggleItem.Clear();
            GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sTogglePath, m_aSkillToggleContent.transform);
            HotFixSkillToggleItem ab = new HotFixSkillToggleItem(aObj.transform);
            ab.aToggle_toggle.group = m_aSkillToggleContent;
            // The all toggle carries MaxType, which InitSkillItemData does not filter on.
            ab.SetData(PublicConst.AllTypePath, "全部", T_Random_SkillType.MaxType);
            ab.OnToggle_IconToggleValueChangedEvent = OnToggle_IconToggleValueChangedEvent;
            m_ltHotFixSkillToggleItem.Add(ab);
            aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sTogglePath, m_aSkillToggleContent.transform);
            ab = new HotFixSkillToggleItem(aObj.transform);
            ab.aToggle_toggle.group = m_aSkillToggleContent;
            ab.SetData(PublicConst.TongYongTypePath, "通用", T_Random_SkillType.Null);
            ab.OnToggle_IconToggleValueChangedEvent = OnToggle_IconToggleValueChangedEvent;
            m_ltHotFixSkillToggleItem.Add(ab);
            aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sTogglePath, m_aSkillToggleContent.transform);
            ab = new HotFixSkillToggleItem(aObj.transform);
            ab.aToggle_toggle.group = m_aSkillToggleContent;
            ab.SetData(PublicConst.DanDaoTypePath, "弹道", T_Random_SkillType.DanDao);
            ab.OnToggle_IconToggleValueChangedEvent = OnToggle_IconToggleValueChangedEvent;
            m_ltHotFixSkillToggleItem.Add(ab);
            aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sTogglePath, m_aSkillToggleContent.transform);
            ab = new HotFixSkillToggleItem(aObj.transform);
            ab.aToggle_toggle.group = m_aSkillToggleContent;
            ab.SetData(PublicConst.ZhaoHuanTypePath, "召唤", T_Random_SkillType.ZhaoHuan);
            ab.OnToggle_IconToggleValueChangedEvent = OnToggle_IconToggleValueChangedEvent;
            m_ltHotFixSkillToggleItem.Add(ab);
            aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sTogglePath, m_aSkillToggleContent.transform);
            ab = new HotFixSkillToggleItem(aObj.transform);
            ab.aToggle_toggle.group = m_aSkillToggleContent;
            ab.SetData(PublicConst.NengLiangTypePath, "能量", T_Random_SkillType.NengLiang);
            ab.OnToggle_IconToggleValueChangedEvent = OnToggle_IconToggleValueChangedEvent;
            m_ltHotFixSkillToggleItem.Add(ab);
        }

        /// <summary>
        /// Last type toggle item that raised a change; DelayInit reads it to restore the filter on
        /// the next opening.
        /// </summary>
        HotFixSkillToggleItem aHotFixSkillToggleItem;
        /// <summary>
        /// Called for the toggle going off and for the one coming on. It stores the item, refreshes
        /// the red-point system, then styles the item: black with its background and its own dot
        /// cleared when on, white when off. The card highlight is cleared before the filter handler
        /// selects a new card.
        /// </summary>
        private void OnToggle_IconToggleValueChangedEvent(HotFixSkillToggleItem aHotFixSkillToggleItem,bool b)
        {
            this.aHotFixSkillToggleItem = aHotFixSkillToggleItem;
            HotFixSingleton<RedManager>.Instance.InitRedSkillSystem();
            // The loop starts at 1 to skip the all toggle itself; any lit type dot lights the all
            // dot and stops the scan.
            for (int i = 1; i < m_ltHotFixSkillToggleItem.Count;i++)
            {
                // activeInHierarchy also requires every parent to be active, so a dot under a
                // hidden parent does not count.
                if (m_ltHotFixSkillToggleItem[i].aRedPoint.activeInHierarchy == true)
                {
                    m_ltHotFixSkillToggleItem[0].aRedPoint.SetActive(true);
                    break;
                }
            }
            if (b==true)
            {
                aHotFixSkillToggleItem.m_aToggle_name.color = Color.black;
                aHotFixSkillToggleItem.m_aToggle_Icon.color = Color.black;
                aHotFixSkillToggleItem.m_aToggle_BG.SetActive(true);
                aHotFixSkillToggleItem.aRedPoint.SetActive(false);
            }
            else
            {
                aHotFixSkillToggleItem.m_aToggle_name.color = Color.white;
                aHotFixSkillToggleItem.m_aToggle_Icon.color = Color.white;
                aHotFixSkillToggleItem.m_aToggle_BG.SetActive(false);
            }

            if (m_aCurSelectSkill != null)
            {
                m_aCurSelectSkill.m_aSkillCard_SelectImage.SetActive(false);
            }

            // Only the call with b true changes the list and selection.
            OnSkillGroupValueChangedEvent(aHotFixSkillToggleItem.m_eType, b);
        }

        /// <summary>
        /// Clears all four slot wrappers, then fills each slot whose selection value is nonzero and
        /// sets its upgrade marker; empty slots hide the marker. The selection list must not hold
        /// more than four entries, the size of m_lShangZhenSkill and ltSkillUpGameObject.
        /// </summary>
        void SetRightSkillGroupData()
        {
            List<int> aCurSelectSkillOne = Singleton<GameData>.Instance.GetCurSelectSkill();
            for (int i = 0; i < m_lShangZhenSkill.Count; i++)
            {
                m_lShangZhenSkill[i].SetData(null);
            }
            for (int i = 0; i < aCurSelectSkillOne.Count; i++)
            {
                if (aCurSelectSkillOne[i] != 0)
                {
                    var aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(aCurSelectSkillOne[i]);
                    m_lShangZhenSkill[i].SetData(aSkillData);
                    // The marker uses the serial from the loaded skill data for that slot.
                    ltSkillUpGameObject[i].SetActive(MyTools.CheckSkillCanUpBySN(aSkillData.m_nSN));
                }
                else
                {
                    ltSkillUpGameObject[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Fills the detail panel for nSelectSkillSN from the player's SkillLv record; the level-9
        /// branch and slider ratio match SetRightData_2. It ends by updating the place button, the
        /// upgrade or break button and the talent row.
        /// </summary>
        void SetRightInitData()
        {
            // Both lookups use nSelectSkillSN, so the selection must be set before this runs.
            SkillData aData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSelectSkillSN);
            SkillLv aSkillLv = Singleton<GameData>.Instance.GetSkillBySn(nSelectSkillSN);
            //技能详细数据
            m_aCurSkill_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aData.SkillIconPath);
            m_aCurSkill_Name.text = aData.m_strSkillName;
            m_aCurSkill_CD.text = aData.m_fCD.ToString() + "s";
            m_aCurSkill_NengLiang.text = aData.m_nMagicCost.ToString();
            m_aCurSkill_XiangXiJiNengMiaoShu.text = string.Format(MyTools.GetSkillDescribe(aData, Singleton<GameData>.Instance.GetSkillLvBySN(aData.m_nSN)));
            m_aCurSkill_TeShuJINengMiaoShu.text = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, aData.m_nSN).strSPDescribe;
            //按钮相关
            //技能等级满级的时候
            if (aSkillLv.nLv != 9)
            {
                // The cost lookup runs only below level 9, so the max-level branch never reads it.
                List<float> aShuZhiss = Singleton<GameData>.Instance.GetSkillUpNeedGoldAndCardByLvAndQua(aSkillLv.nLv, aData.m_eQuality);
                m_aCurSkill_ShengJiNeedGold.text = aShuZhiss[0].ToString();
                m_aCurSkill_CardNumber.text = Singleton<GameData>.Instance.GetSkillCardNumBySN(nSelectSkillSN).ToString() + "/" + aShuZhiss[1].ToString();
                m_aCurSkill_NumSlider.value = Singleton<GameData>.Instance.GetSkillCardNumBySN(nSelectSkillSN)/ aShuZhiss[1];
            }
            else
            {
                m_aCurSkill_ShengJiNeedGold.text = "999999";
                m_aCurSkill_CardNumber.text = "max";
                m_aCurSkill_NumSlider.value = 1;
            }
            // Same deferred layout rebuild as SetRightData_2, with a 0.001 s delay.
            AddDelayTimeEvent(_Delay, 0.001f);
            SetCurSkill_ButtonShangZhenInteractable();
            SetCurSkill_ButtonShengJiOrTuPoActive();
            SetTianFuData();
        }

        /// <summary>
        /// Same threshold rule as SetCurSkill_ButtonShengJiOrTuPoActive_2, with the level taken
        /// from the SkillLv record of nSelectSkillSN.
        /// </summary>
        void SetCurSkill_ButtonShengJiOrTuPoActive()
        {
            m_aCurSkill_ButtonShengJi.gameObject.SetActive(true);
            m_aCurSkill_ButtonTuPo.gameObject.SetActive(false);
            SkillLv aSkillLv = Singleton<GameData>.Instance.GetSkillBySn(nSelectSkillSN);
            for (int j = 0; j < Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.NeedBreakSkillLv.Count; j++)
            {
                // The level must match the threshold at exactly the index equal to the current
                // break level.
                if (aSkillLv.nLv == Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.NeedBreakSkillLv[j] && j == Singleton<GameData>.Instance.GetSkillBreakLvBySN(nSelectSkillSN))
                {
                    m_aCurSkill_ButtonShengJi.gameObject.SetActive(false);
                    m_aCurSkill_ButtonTuPo.gameObject.SetActive(true);
                    return;
                }
            }
        }

        /// <summary>
        /// Placed-check for nSelectSkillSN; called after selecting a card and after placement and
        /// group replies.
        /// </summary>
        public void SetCurSkill_ButtonShangZhenInteractable()
        {
            List<int> aCurSelectSkillOne = Singleton<GameData>.Instance.GetCurSelectSkill();
            if (aCurSelectSkillOne.Contains(nSelectSkillSN))
            {
                m_aCurSkill_ButtonShangZhen.gameObject.SetActive(false);
                aCurSkill_GameObjectYiShangZhen.SetActive(true);
            }
            else
            {
                m_aCurSkill_ButtonShangZhen.gameObject.SetActive(true);
                aCurSkill_GameObjectYiShangZhen.SetActive(false);
            }
        }

        /// <summary>
        /// Hands the list to the loop scroll: totalCount and the data array first, then the create
        /// and delete callbacks. bRefill true rebuilds cells through RefillCells, used when the
        /// filter or screen changes; false calls RefreshCells to redraw existing cells after data
        /// updates.
        /// </summary>
        private void SetLoopScrollData(List<SkillCardData> arr,bool bRefill)
        {
            // totalCount must match the array length so the scroll asks only for indexes that
            // exist.
            m_aLoopScrollSkillCard.totalCount = arr.Count;
            m_aLoopScrollSkillCard.SetObjectsToFill(arr.ToArray(), OnSetScrollCellContent);
            m_aLoopScrollSkillCard.OnAddNewItemEvent = OnAddNewItemEvent;
            m_aLoopScrollSkillCard.OnDelItemEvent = OnDelItemEvent;
            if (bRefill)
            {
                m_aLoopScrollSkillCard.RefillCells();
            }
            else
            {
                m_aLoopScrollSkillCard.RefreshCells();
            }
        }

        /// <summary>
        /// Drops the wrapper of a cell the scroll deletes, keyed by its name; unknown names are
        /// ignored.
        /// </summary>
        private void OnDelItemEvent(Transform aObj)
        {
            if (mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Remove(aObj.name);
            }
        }

        /// <summary>
        /// Wraps each new cell and routes its click, upgrade and break events to this screen. An
        /// existing key is overwritten, so the map keeps the newest wrapper for that name.
        /// </summary>
        private void OnAddNewItemEvent(GameObject aObj)
        {
            HotFixSkillCardButton aHotFixSkillCardButton = new HotFixSkillCardButton(aObj.transform);
            aHotFixSkillCardButton.OnClickHotFixSkillCardButtonEvent = OnClickHotFixSkillCardButtonEvent;
            aHotFixSkillCardButton.OnShengJiClickEvent = OnShengJiClickEvent;
            aHotFixSkillCardButton.OnTuPoClickEvent = OnTuPoClickEvent;
            if (!mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Add(aObj.name, aHotFixSkillCardButton);
            }
            else
            {
                mapLoopItem[aObj.name] = aHotFixSkillCardButton;
            }
        }
        /// <summary>
        /// Break action: opens the common popup in SkillTuPo mode for the given skill, without
        /// further checks here.
        /// </summary>
        private void OnTuPoClickEvent(int obj)
        {
            aHotFixCommonUpUILogic.Open();
            aHotFixCommonUpUILogic.SetData(obj, T_UpType.SkillTuPo);
        }

        /// <summary>
        /// Upgrade action; two checks may stop it with a message box before the popup opens in
        /// SkillShengJi mode.
        /// </summary>
        private void OnShengJiClickEvent(int nSkillSN)
        {
            SkillData aData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, nSkillSN);
            DesignWordLvData aWordLv = Singleton<GameRunTimeData>.Instance.GetCurDesignWordLv();
            int nCurLv = Singleton<GameData>.Instance.GetSkillLvBySN(nSkillSN);
            // A level equal to the entry count of ltQua1ChuanShuoSkillLvUpCardNumAndGold plus one
            // shows language text 30023; a 9-entry table stops at level 10.
            if(nCurLv == Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ChuanShuoSkillLvUpCardNumAndGold.Count+1)
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30023));
                return;
            }
            // Otherwise a level at or above nSkillMaxLv from the current GetCurDesignWordLv shows
            // language text 30012.
            if (nCurLv >= aWordLv.nSkillMaxLv)
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30012));
                return;
            }
            aHotFixCommonUpUILogic.Open();
            aHotFixCommonUpUILogic.SetData(nSkillSN, T_UpType.SkillShengJi);
        }

        /// <summary>
        /// Subscribes to three server replies (skill level-up, group change, slot placement) and to
        /// the gold refresh command. RemoveListener undoes each of these and also removes the
        /// red-point callbacks DelayInit registered.
        /// </summary>
        protected override void AddListener()
        {
            base.AddListener();
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.SkillLvUpS2C, OnHandleUpdataSkillUp);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.SkillGroupSetUseS2C, OnHandleSkillGroupSetUse);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.SkillSetUseS2C, OnHandleSkillSetUse);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnHandleRefreshGold, HotFixCommandType.CmdType_RefreshGold);
        }
        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.SkillLvUpS2C, OnHandleUpdataSkillUp);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.SkillGroupSetUseS2C, OnHandleSkillGroupSetUse);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.SkillSetUseS2C, OnHandleSkillSetUse);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnHandleRefreshGold, HotFixCommandType.CmdType_RefreshGold);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.skill", RedSkillAllFunc);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.skill.dandao", RedSkillDanDaoFunc);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.skill.nengliang", RedSkillNengLiangFunc);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.skill.tongyong", RedSkillTongYongFunc);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.skill.zhaohuan", RedSkillZhaoHuanFunc);
        }

        /// <summary>
        /// Gold text follows GameData.GoldNum whenever the refresh command fires.
        /// </summary>
        private void OnHandleRefreshGold(HotFixIEngineCommandData cmd)
        {
            m_aJinBi_Text.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);
        }

        /// <summary>
        /// Placement reply: the message body is not read; the list, loadout and place button redraw
        /// from GameData and the player data is saved.
        /// </summary>
        private void OnHandleSkillSetUse(MSGProtoBuf obj)
        {
            InitSkillItemData(m_eskilltype);
            SetLoopScrollData(m_ltCurShowSkillCardData, false);
            SetRightSkillGroupData();
            SetCurSkill_ButtonShangZhenInteractable();
            Singleton<GameData>.Instance.SavePlayerData(true);
        }

        /// <summary>
        /// Group reply: stores the group number the server sent, saves, then redraws the loadout
        /// and place button for that group.
        /// </summary>
        private void OnHandleSkillGroupSetUse(MSGProtoBuf obj)
        {
            SkillGroupSetUse_S2C d = SkillGroupSetUse_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.CurSelectSkillGroupIndxe = d.Group;
            Singleton<GameData>.Instance.SavePlayerData(true);
            SetRightSkillGroupData();
            SetCurSkill_ButtonShangZhenInteractable();
        }

        /// <summary>
        /// Level-up or break reply. The popup closes first, then the talents are converted to
        /// key/value pairs (talent serial, step) and all skill fields are written to GameData
        /// before anything redraws, since every redraw reads GameData.
        /// </summary>
        private void OnHandleUpdataSkillUp(MSGProtoBuf obj)
        {
            aHotFixCommonUpUILogic.Close();
            SkillLvUp_S2C aSkillLvUp_S2C = SkillLvUp_S2C.Parser.ParseFrom(obj.Bytes);
            // A null parse result stops here, after the popup has already closed.
            if (aSkillLvUp_S2C == null) return;
            SkillInfoVO aSkillInfoVO = aSkillLvUp_S2C.Info;
            List<KeyValue> ltTalentData = new List<KeyValue>();
            foreach (SubTalentDataVO item in aSkillInfoVO.TalentData)
            {
                KeyValue aKeyValue = new KeyValue();
                aKeyValue.m_nKey = item.NTalentSN;
                aKeyValue.m_nValue = item.NStep;
                ltTalentData.Add(aKeyValue);
            }
            // Level, card count, break level, slot count, new flag and talents are all replaced in
            // one call.
            Singleton<GameData>.Instance.UpdateSkillData(aSkillInfoVO.Sn, aSkillInfoVO.Lv, aSkillInfoVO.Num, aSkillInfoVO.BreakLv, aSkillInfoVO.SoltNum, aSkillInfoVO.New, ltTalentData);
            InitSkillItemData(m_eskilltype);
            SetLoopScrollData(m_ltCurShowSkillCardData, false);
            SetRightInitData();
            // Uses the serial from the reply, which can differ from nSelectSkillSN when the
            // upgrade was started from another list card.
            SetCurSkill_ButtonShengJiOrTuPoActive_2(aSkillInfoVO.Sn);
            SetRightSkillGroupData();
            m_aJinBi_Text.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);

            // After the redraws, a result message shows, red points are recomputed and an
            // analytics event is sent.
            Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30025));
            HotFixSingleton<RedManager>.Instance.InitRedSkillSystem();
            SkillData aData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill,aSkillInfoVO.Sn);
            Dictionary<string, object> aEventData = new Dictionary<string, object>() { { "SkillSn", aSkillInfoVO.Sn }, { "SkillLv", aSkillInfoVO.Lv } };
            // The skill name field is added only when the Skill table resolves the serial.
            if (aData != null) aEventData.Add("SkillName", Singleton<GameRunTimeData>.Instance.GetLanguageData(aData.nShowNameID));
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_SkillUp", aEventData);
        }

        /// <summary>
        /// List card click. The guide check runs for every click; a card reporting bHave false does
        /// nothing else.
        /// </summary>
        private void OnClickHotFixSkillCardButtonEvent(HotFixSkillCardButton obj, bool bHave)
        {
            CheckGuideOnSkillCardClick();
            if (!bHave)
            {
            }
            else
            {
                List<int> aCurSelectSkillOne = Singleton<GameData>.Instance.GetCurSelectSkill();
                if (m_aCurSelectSkill != null)
                {
                    m_aCurSelectSkill.m_aSkillCard_SelectImage.SetActive(false);
                }
                // The old highlight goes off before the new card becomes the selection and gets
                // its own highlight.
                m_aCurSelectSkill = obj;
                nSelectSkillSN = m_aCurSelectSkill.m_nSN;
                m_aCurSelectSkill.m_aSkillCard_SelectImage.SetActive(true);

                SetCurSkill_ButtonShangZhenInteractable();
                SetTianFuData();
                //技能详细数据
                SetRightInitData();
            }
        }

        /// <summary>
        /// Talent row for nSelectSkillSN. Unlike the other two builders it moves each new slot to
        /// the last sibling, so the row follows creation order.
        /// </summary>
        private void SetTianFuData()
        {
            SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.Skill, nSelectSkillSN);
            T_Random_SkillType aSkillLp = aSkillData.ltRandom_SkillType[0];
            int nCurBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(nSelectSkillSN);
            List<SubTalentData> aTalentDataList = Singleton<GameData>.Instance.GetTalentDataBySkillSN(nSelectSkillSN);
            int aTalentNum = 0;
            if (aTalentDataList != null) aTalentNum = aTalentDataList.Count;
                //还有几个打洞的
            int aDefaultSoltNum = Singleton<GameData>.Instance.GetCurrentSoltNumBySN_AND_BreakLv(nSelectSkillSN, nCurBreakLv);
            //看看有没有解锁
            SkillLv aOwnSkillLv = Singleton<GameData>.Instance.GetSkillBySn(nSelectSkillSN);
            // The values above are read again only when GetSkillBySn returns a record for the
            // selected skill.
            if (aOwnSkillLv != null)
            {
                aSkillLp = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSelectSkillSN).ltRandom_SkillType[0];
                nCurBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(nSelectSkillSN);
                aTalentDataList = Singleton<GameData>.Instance.GetTalentDataBySkillSN(nSelectSkillSN);
                if (aTalentDataList != null) aTalentNum = aTalentDataList.Count; 
                aDefaultSoltNum = Singleton<GameData>.Instance.GetCurrentSoltNumBySN_AND_BreakLv(nSelectSkillSN, nCurBreakLv);
            }
            //摧毀
            foreach (var item in m_lHotFixCurSkillTianFuItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_aObj);
            }
            int aNameNumber = 0;
            m_lHotFixCurSkillTianFuItem.Clear();
            //创建
            for (int j = 0; j < aDefaultSoltNum; j++)
            {
                GameObject aTianFu = Singleton<ResouceLoadManager>.Instance.LoadObj(strTianFuUIComPath, m_aCurSkill_Content.transform);
                aNameNumber++;
                aTianFu.name = "SoltNum" + aNameNumber;
                // Placing each new slot last keeps SoltNum1 to SoltNumN in display order.
                aTianFu.transform.SetAsLastSibling();
                HotFixSkillTianFuUICom aXin = new HotFixSkillTianFuUICom(aTianFu.transform);
                m_lHotFixCurSkillTianFuItem.Add(aXin);
                DesignTalentData aData = null;
                if (aTalentDataList != null && aTalentDataList.Count > j)
                {
                    aData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.Talent, aTalentDataList[j].nTalentSN);
                }
                if (aData != null)
                {
                    T_Quality aTalentQua = aData.eQuality;
                    string path1 = MyTools.GetTalentAoCaoPathByQua(aTalentQua);
                    string path2 = MyTools.GetTalentBaoShiPathByQua(aTalentQua);
                    aXin.SetData(aTalentDataList[j].nTalentSN, nSelectSkillSN, aTalentDataList[j].nStep, true, true);
                    continue;
                }
                aXin.SetData(HotFixSkillTianFuUICom.T_SkillTianFuUIComType.Empty);
            }

            for (int j = 0; j < aSkillData.nSoltMaxNum - aDefaultSoltNum; j++)
            {
                GameObject aTianFu = Singleton<ResouceLoadManager>.Instance.LoadObj(strTianFuUIComPath, m_aCurSkill_Content.transform);
                aNameNumber++;
                aTianFu.name = "SoltNum" + aNameNumber;
                aTianFu.transform.SetAsLastSibling();
                HotFixSkillTianFuUICom aXin = new HotFixSkillTianFuUICom(aTianFu.transform);
                m_lHotFixCurSkillTianFuItem.Add(aXin);
                aXin.SetData(HotFixSkillTianFuUICom.T_SkillTianFuUIComType.None);
            }
        }

        /// <summary>
        /// Builds an atlas sprite key for a talent gem: the base key plus 1 to 4 for Common, Rare,
        /// SpecialChuanShuo and SeniorChuanShuo. Example: DanDao with Rare gives the base key
        /// followed by 2. The four types append the same digits; any other quality appends nothing.
        /// </summary>
        private string GetBaoShiPath(T_Random_SkillType aSkillLp, T_Quality aTalentQua)
        {
            string strCur = "Assets/Art/pgbundle/Altas/package_altascommone1new/newCommone_1.spriteatlas:tian_fu";
            switch (aSkillLp)
            {
                case T_Random_SkillType.Null:
                    strCur = strCur + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.Common:
                            strCur = strCur + 1.ToString();
                            break;
                        case T_Quality.Rare:
                            strCur = strCur + 2.ToString();
                            break;
                        case T_Quality.SpecialChuanShuo:
                            strCur = strCur + 3.ToString();
                            break;
                        case T_Quality.SeniorChuanShuo:
                            strCur = strCur + 4.ToString();
                            break;
                    }
                    break;
                case T_Random_SkillType.DanDao:
                    strCur = strCur + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.Common:
                            strCur = strCur + 1.ToString();
                            break;
                        case T_Quality.Rare:
                            strCur = strCur + 2.ToString();
                            break;
                        case T_Quality.SpecialChuanShuo:
                            strCur = strCur + 3.ToString();
                            break;
                        case T_Quality.SeniorChuanShuo:
                            strCur = strCur + 4.ToString();
                            break;
                    }
                    break;
                case T_Random_SkillType.NengLiang:
                    strCur = strCur + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.Common:
                            strCur = strCur + 1.ToString();
                            break;
                        case T_Quality.Rare:
                            strCur = strCur + 2.ToString();
                            break;
                        case T_Quality.SpecialChuanShuo:
                            strCur = strCur + 3.ToString();
                            break;
                        case T_Quality.SeniorChuanShuo:
                            strCur = strCur + 4.ToString();
                            break;
                    }
                    break;
                case T_Random_SkillType.ZhaoHuan:
                    strCur = strCur + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.Common:
                            strCur = strCur + 1.ToString();
                            break;
                        case T_Quality.Rare:
                            strCur = strCur + 2.ToString();
                            break;
                        case T_Quality.SpecialChuanShuo:
                            strCur = strCur + 3.ToString();
                            break;
                        case T_Quality.SeniorChuanShuo:
                            strCur = strCur + 4.ToString();
                            break;
                    }
                    break;
                default:
                    // A type outside the four logs an error and the bare base key is returned.
                    MyLog.LogError("此技能不在四个流派之中");
                    break;
            }
            return strCur;
        }

        /// <summary>
        /// Slot background key: Common and Rare append 1, SpecialChuanShuo and SeniorChuanShuo
        /// append 2; other qualities and types fall back as in GetBaoShiPath.
        /// </summary>
        string GetAoCaoPath(T_Random_SkillType aSkillLp, T_Quality aTalentQua)
        {
            string strCur = "Assets/Art/pgbundle/Altas/package_altascommone1new/newCommone_1.spriteatlas:tian_fu_cao";
            switch (aSkillLp)
            {
                case T_Random_SkillType.Null:
                    strCur = strCur + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.Common:
                        case T_Quality.Rare:
                            strCur = strCur + 1.ToString();
                            break;
                        case T_Quality.SpecialChuanShuo:
                        case T_Quality.SeniorChuanShuo:
                            strCur = strCur + 2.ToString();
                            break;
                    }
                    break;
                case T_Random_SkillType.DanDao:
                    strCur = strCur + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.Common:
                        case T_Quality.Rare:
                            strCur = strCur + 1.ToString();
                            break;
                        case T_Quality.SpecialChuanShuo:
                        case T_Quality.SeniorChuanShuo:
                            strCur = strCur + 2.ToString();
                            break;
                    }
                    break;
                case T_Random_SkillType.NengLiang:
                    strCur = strCur + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.Common:
                        case T_Quality.Rare:
                            strCur = strCur + 1.ToString();
                            break;
                        case T_Quality.SpecialChuanShuo:
                        case T_Quality.SeniorChuanShuo:
                            strCur = strCur + 2.ToString();
                            break;
                    }
                    break;
                case T_Random_SkillType.ZhaoHuan:
                    strCur = strCur + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.Common:
                        case T_Quality.Rare:
                            strCur = strCur + 1.ToString();
                            break;
                        case T_Quality.SpecialChuanShuo:
                        case T_Quality.SeniorChuanShuo:
                            strCur = strCur + 2.ToString();
                            break;
                    }
                    break;
                default:
                    MyLog.LogError("此技能不在四个流派之中");
                    break;
            }
            return strCur;
        }

        /// <summary>
        /// Hides the group panel and opens the placement picker for nSelectSkillSN; the picker's
        /// skill or background callbacks show the panel again.
        /// </summary>
        private void OnClickShangZhenButtonEvent(int obj)
        {
            m_aCurSkillGroup_Skill.SetActive(false);
            m_aHotFixShangZhenUI.Open();
            m_aHotFixShangZhenUI.SetData(nSelectSkillSN);
        }

        /// <summary>
        /// Rebuilds and refills the list, then redraws each loadout slot from the PlayerSkill entry
        /// matching its serial; empty slots are cleared.
        /// </summary>
        private void RefreshSelectGroup()
        {
            InitSkillItemData(m_eskilltype);
            SetLoopScrollData(m_ltCurShowSkillCardData,true);

            for (int i = 0; i < m_lShangZhenSkill.Count; i++)
            {
                m_lShangZhenSkill[i].SetData(null);
            }
            for (int i = 0; i < Singleton<GameData>.Instance.GetCurSelectSkill().Count; i++)
            {
                int nSKillSN = Singleton<GameData>.Instance.GetCurSelectSkill()[i];
                if (nSKillSN != 0)
                {
                    // Looks the skill up among PlayerSkill entries instead of through
                    // GetSkillDataBySN.
                    var aSkillData = Singleton<GameRunTimeData>.Instance.PlayerSkill.Find(b => b.m_nSN == nSKillSN);
                    m_lShangZhenSkill[i].SetData(aSkillData);
                    ltSkillUpGameObject[i].SetActive(MyTools.CheckSkillCanUpBySN(aSkillData.m_nSN));
                }
                else
                {
                    m_lShangZhenSkill[i].SetData(null);
                }
            }
        }

        /// <summary>
        /// Routes data for cell idx to the wrapper registered under the cell's name; a cell without
        /// a wrapper is skipped.
        /// </summary>
        private void OnSetScrollCellContent(Transform aTran, object a, int idx)
        {
            if (mapLoopItem.ContainsKey(aTran.name))
            {
                mapLoopItem[aTran.name].ScrollCellContent(a, idx);
            }
        }

        /// <summary>
        /// Sets the window to the menu layer and the UI path registered under hotfixskillui.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixskillui");
        }
        public override void Release()
        {
            base.Release();
        }
        /// <summary>
        /// Closing turns off the list card highlight so it does not stay lit when the window is
        /// shown again.
        /// </summary>
        public override void Close()
        {
            base.Close();
            if (m_aCurSelectSkill != null)
            {
                m_aCurSelectSkill.m_aSkillCard_SelectImage.SetActive(false);
            }
        }
        public override void Open()
        {
            base.Open();
        }
        /// <summary>
        /// Guide hooks do nothing once bGuideover is set. On open, steps 2 and 7 advance the guide
        /// after a 0.1 s delay.
        /// </summary>
        void CheckGuideOnUIOpen()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover) return;
            if(PublicConst.m_eCurGuideStep == T_GuideStep.GuideStep2)
            {
                AddDelayTimeEvent(DelayGuideOnUIOpen, 0.1f);
            }
            else if(PublicConst.m_eCurGuideStep == T_GuideStep.GuideStep7)
            {
                AddDelayTimeEvent(DelayGuideOnUIOpen, 0.1f);
            }
        }
        void DelayGuideOnUIOpen(object obj)
        {
            HotFixSingleton<HotFixUIManager>.Instance.GuideNewGoToNext();
        }
        /// <summary>
        /// A card click advances steps 2 and 7 at once.
        /// </summary>
        void CheckGuideOnSkillCardClick()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover) return;
            if (PublicConst.m_eCurGuideStep == T_GuideStep.GuideStep2|| PublicConst.m_eCurGuideStep == T_GuideStep.GuideStep7)
            {
                HotFixSingleton<HotFixUIManager>.Instance.GuideNewGoToNext();
            }
        }
        /// <summary>
        /// Placing a skill advances only step 2.
        /// </summary>
        void CheckGuideOnShangZhenClick()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover) return;
            if (PublicConst.m_eCurGuideStep == T_GuideStep.GuideStep2)
            {
                HotFixSingleton<HotFixUIManager>.Instance.GuideNewGoToNext();
            }
        }
        /// <summary>
        /// Leaving the screen opens the guide at step 3 when at step 2, or at step 9 when at step
        /// 8.
        /// </summary>
        void CheckGuideOnBackClick()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover) return;
            if (PublicConst.m_eCurGuideStep == T_GuideStep.GuideStep2)
            {
                //打开引导系统
                HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true, T_GuideStep.GuideStep3);
            }
            else if (PublicConst.m_eCurGuideStep == T_GuideStep.GuideStep8)
            {
                //打开引导系统
                HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true, T_GuideStep.GuideStep9);
            }
        }
    }
}
