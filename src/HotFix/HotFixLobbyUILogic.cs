/*
 * Builds and runs the lobby HUD. Once the window object has loaded, it creates the child windows
 * and routes their close and jump callbacks back here. It also binds the lobby buttons and fills
 * the experience bar, currency texts, level and portrait from the saved game data. RefreshLobbyUI
 * recomputes the same values, and child-window closes plus the gold, diamond and world-experience
 * commands all end up there. Red-point callbacks registered in OnUIOpen toggle badge objects by
 * node count. Battle entry buttons first offer to resume saved run-time data; otherwise
 * PublicConst scene fields are set and StartGameEvent builds the skill list before firing
 * Cmd_StartGame.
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
    /// The lobby keeps one instance of each child window logic in a field, so buttons, jump events
    /// and Release all act on the same objects.
    /// </summary>
    public class HotFixLobbyUILogic : HotFixUIBase
    {
        /// <summary>
        /// Badge objects found by name in InitLoadSucceeObj. Each is switched on or off by the
        /// matching red-point callback further down.
        /// </summary>
        private GameObject alanhuoRed;
        private GameObject aworldExpRedPoint;
        private GameObject achuangGuanRedPoint;
        private GameObject achallengeRedPoint;
        private GameObject asigninRedPoint;
        private GameObject aPiaoLiuPingRedPoint;
        /// <summary>
        /// The child window logics are created and initialised once in InitLoadSucceeObj, so any
        /// handler that opens one assumes that method has already run.
        /// </summary>
        private HotFixHeroUILogic m_aHotFixHeroUILogic;
        private HotFixSkillUILogic m_aHotFixSkillUILogic;
        private HotFixChuangGuanUILogic_2 m_aHotFixChuangGuanUILogic;
        private HotFixBaoxiangUILogic m_aHotFixBaoxiangUILogic;
        private HotFixChallengeUILogic_2 m_aHotFixChallengeUILogic;
        private HotFixDriftingBottleUILogic m_aHotFixDriftingBottleUILogic;
        private HotFixTaskUILogic m_aHotFixTaskUILogic;
        private HotFixWorldUILogic m_aHotFixWorldUILogic;
        private HotFixBagUILogic m_aHotFixBagUILogic;
        private HotFixTempleUILogic aHotFixTempleUILogic;
        private HotFixSignInUILogic aHotFixSignInUILogic;
        public Image m_aImageTouXiang;
        public Slider m_aSliderJingYanTiao;
        public Text m_aTextZuanSHi;
        public Text m_aTextJinBi;
        public Text m_aTextName;
        public Text m_aTextLV;
        private Text ajingyantiao_num;
        /// <summary>
        /// Filled in the order hero, skill, chengjiu, shendian, bag, as each bottom button wrapper
        /// is built during load.
        /// </summary>
        private List<LobbyBottomBtnCom> m_ltLobbyBottomBtnCom = new List<LobbyBottomBtnCom>();
        private Button m_ahero_ButtonWorld;
        private Button m_aButtonChongQian;
        private Button m_aButtonChuangGuan;
        private Button m_aButtonBOSS;
        private Button m_aButtonDaLuanDou;
        private Button m_aButtonDaQunJia;
        private Button m_aButtonHuoDong;
        private Button m_aButtonPiaoLiuPing;
        private Button m_aButtonShop;
        private Button m_aButtonKaiBao;
        /// <summary>
        /// Indicator that is active only while CheckItemNum reports enough resources. It is set at
        /// load and again on every RefreshLobbyUI.
        /// </summary>
        public GameObject aCanKaiBao;
        private Button m_aButtonLanHuo;
        private Button m_aButtonTiaoZhan;
        private LobbyBottomBtnCom m_aButtonHero;
        private LobbyBottomBtnCom m_aButtonSkill;
        private LobbyBottomBtnCom m_aButtonChengJiu;
        private LobbyBottomBtnCom m_aButtonShenDian;
        private LobbyBottomBtnCom m_aButtonBag;
        /// <summary>
        /// Seconds accumulated by UpdateTick since the last per-minute check. It resets to zero
        /// each time MinuteFunc fires.
        /// </summary>
        private float minuteTime = 0f;

        /// <summary>
        /// Runs after the lobby prefab is loaded. Every field read by RefreshLobbyUI, the click
        /// handlers and the red-point callbacks is assigned here, so none of those may run before
        /// this method completes.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            alanhuoRed = Find("lanhuoRed").gameObject;
            aworldExpRedPoint = Find("worldExpRedPoint").gameObject;
            achuangGuanRedPoint = Find("chuangGuanRedPoint").gameObject;
            achallengeRedPoint = Find("challengeRedPoint").gameObject;
            asigninRedPoint = Find("signinRedPoint").gameObject;
            aPiaoLiuPingRedPoint = Find("PiaoLiuPingRedPoint").gameObject;
            // 漂流瓶
            m_aHotFixDriftingBottleUILogic = new HotFixDriftingBottleUILogic();
            m_aHotFixDriftingBottleUILogic.Init();
            // Bound as a method group, while the hero, skill and task windows use lambdas. Either
            // way, closing the window ends in RefreshLobbyUI, so values changed inside it show on
            // the lobby.
            m_aHotFixDriftingBottleUILogic.OnHotFixDriftingBottleUICloseEvent = OnHotFixAllUICloseEvent;

            // 英雄界面
            m_aHotFixHeroUILogic = new HotFixHeroUILogic();
            m_aHotFixHeroUILogic.Init();
            m_aHotFixHeroUILogic.OnHotFixHeroUICloseEvent = () => { OnHotFixAllUICloseEvent(); };
            // 技能界面
            m_aHotFixSkillUILogic = new HotFixSkillUILogic();
            m_aHotFixSkillUILogic.Init();
            m_aHotFixSkillUILogic.OnHotFixSkillUICloseEvent = () => { OnHotFixAllUICloseEvent(); };
            // 闯关
            m_aHotFixChuangGuanUILogic = new HotFixChuangGuanUILogic_2();
            m_aHotFixChuangGuanUILogic.Init();
            m_aHotFixChuangGuanUILogic.OnButtonTiaoZhuanSkillUIClickEvent = () => { OnButtonTiaoZhuanSkillUIClickEvent(); };
            m_aHotFixChuangGuanUILogic.OnChuangGuan_ButtonBackClickEvent = () => { OnChuangGuan_ButtonBackClickEvent(); };
            // Gives the child window a reference back to this lobby instance. The treasure-box and
            // challenge windows below get the same reference.
            m_aHotFixChuangGuanUILogic.m_aHotFixLobbyUILogic = this;
            // 开宝箱
            m_aHotFixBaoxiangUILogic = new HotFixBaoxiangUILogic();
            m_aHotFixBaoxiangUILogic.Init();
            m_aHotFixBaoxiangUILogic.m_aHotFixLobbyUILogic = this;
            // 挑战
            m_aHotFixChallengeUILogic = new HotFixChallengeUILogic_2();
            m_aHotFixChallengeUILogic.Init();
            m_aHotFixChallengeUILogic.m_aHotFixLobbyUILogic = this;

            // 任务 蓝火
            m_aHotFixTaskUILogic = new HotFixTaskUILogic();
            m_aHotFixTaskUILogic.Init();
            m_aHotFixTaskUILogic.CloseEvent = () => { OnHotFixAllUICloseEvent(); };

            // The task window forwards its jump requests here. The sn argument is a task serial
            // number, which the hero and skill handlers look up in the main and daily task tables.
            m_aHotFixTaskUILogic.TiaoZhuanHeroUIEvent = (sn) => { TiaoZhuanHeroUIEvent(sn); };
            m_aHotFixTaskUILogic.TiaoZhuanSkillUIEvent = (sn) => { TiaoZhuanSkillUIEvent(sn); };
            m_aHotFixTaskUILogic.TiaoZhuanChuangGuanUIEvent = () => { TiaoZhuanChuangGuanUIEvent(); };
            m_aHotFixTaskUILogic.TiaoZhuanKaiBaoUIEvent = () => { TiaoZhuanKaiBaoUIEvent(); };
            m_aHotFixTaskUILogic.TiaoZhuanTiaoZhanUIEvent = () => { TiaoZhuanTiaoZhanUIEvent(); };
            m_aHotFixTaskUILogic.TiaoZhuanDriftingBottleUIEvent = () => { TiaoZhuanDriftingBottleUIEvent(); };

            // 世界
            m_aHotFixWorldUILogic = new HotFixWorldUILogic();
            m_aHotFixWorldUILogic.Init();
            // 包裹
            m_aHotFixBagUILogic = new HotFixBagUILogic();
            m_aHotFixBagUILogic.Init();
            // 神殿
            aHotFixTempleUILogic = new HotFixTempleUILogic();
            aHotFixTempleUILogic.Init();
            // 签到
            aHotFixSignInUILogic = new HotFixSignInUILogic();
            aHotFixSignInUILogic.Init();
            m_aImageTouXiang = Find("hero_Image_touxiang").GetComponent<Image>();
            // The portrait comes from the hero table indexed by the selected hero's serial number.
            // RefreshLobbyUI repeats this lookup, so a hero change shows after any refresh.
            DesignPlayerPawnData character = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[Singleton<GameData>.Instance.SelectHeroSN];
            m_aImageTouXiang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(character.m_aStrIcon);
            m_aSliderJingYanTiao = Find("hero_Slider_jingyantiao").GetComponent<Slider>();
            // Both operands are cast to float so the division is not integer division. For
            // example, nExp 30 and nMaxExp 120 for the current level give 0.25 on the slider.
            float expSize = (float)Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nExp / (float)Singleton<GameRunTimeData>.Instance.GetDesignWordLvDataByLv(Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv).nMaxExp;
            m_aSliderJingYanTiao.value = expSize;
            ajingyantiao_num = Find("jingyantiao_num").GetComponent<Text>();
            // The same two values shown as text; the example above displays "30/120".
            ajingyantiao_num.text = Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nExp.ToString() + "/" + Singleton<GameRunTimeData>.Instance.GetDesignWordLvDataByLv(Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv).nMaxExp.ToString();
            // 消耗品
            m_aTextZuanSHi = Find("zuanshi_Text_num").GetComponent<Text>();
            // Diamond and gold counts are passed through MyTools.GetNumString before display, and
            // RefreshLobbyUI formats them the same way.
            m_aTextZuanSHi.text = MyTools.GetNumString(Singleton<GameData>.Instance.DiamondNum);

            m_aTextJinBi = Find("jinbi_Text_num").GetComponent<Text>();
            m_aTextJinBi.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);
            m_aTextName = Find("hero_Text_name").GetComponent<Text>();
            m_aTextLV = Find("hero_Text_lv").GetComponent<Text>();
            m_aTextLV.text = Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv.ToString();
            // 世界
            m_ahero_ButtonWorld = Find("hero_ButtonWorld").GetComponent<Button>();
            // Some buttons register through HotFixTools.ButtonAddListener and others directly on
            // onClick. Each registration names the handler that runs on click.
            HotFixTools.ButtonAddListener(m_ahero_ButtonWorld, Onhero_ButtonWorldClick);
            // 充钱
            m_aButtonChongQian = Find("zuanshi_Button_chongqian").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aButtonChongQian, Onhero_ButtonChongQian);
            // 闯关
            m_aButtonChuangGuan = Find("chuangguan_Button").GetComponent<Button>();
            m_aButtonChuangGuan.onClick.AddListener(ChuangGuanButtonOnClick);
            // boss
            m_aButtonBOSS = Find("boss_Button").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aButtonBOSS, BossButtonOnClick);
            // 大乱斗
            m_aButtonDaLuanDou = Find("daluandou_Button").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aButtonDaLuanDou, DaLuanDouButtonOnClick);
            // 大群架
            m_aButtonDaQunJia = Find("daqunjia_Button").GetComponent<Button>();
            // 活动
            m_aButtonHuoDong = Find("huodong_Button").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aButtonHuoDong, Onm_aButtonHuoDongClick);
            // 漂流瓶
            m_aButtonPiaoLiuPing = Find("piaoliuping_Button").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aButtonPiaoLiuPing, OnButtonPiaoLiuPingClick);
            // 商店
            m_aButtonShop = Find("shop_Button").GetComponent<Button>();
            // 开宝箱
            m_aButtonKaiBao = Find("kaibao_Button").GetComponent<Button>();
            // 开宝箱可开标志
            aCanKaiBao = Find("CanKaiBao").gameObject;
            // The indicator state is computed from current resources before the click handler is
            // attached.
            aCanKaiBao.SetActive(CheckItemNum());
            m_aButtonKaiBao.onClick.AddListener(KaiBaoButtonOnClick);
            // 蓝火
            m_aButtonLanHuo = Find("lanhuo_Button").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aButtonLanHuo, OnButtonLanHuoClick);
            // 挑战
            m_aButtonTiaoZhan = Find("tiaozhan_Button").GetComponent<Button>();
            m_aButtonTiaoZhan.onClick.AddListener(TiaoZhanButtonOnClick);



            // 英雄按钮
            Transform heroTr = Find("bottombg_hero");
            // Each bottom entry wraps its transform together with a click callback. The wrapper
            // also exposes SetRedPointShow, which the hero, skill and temple red-point callbacks
            // use.
            m_aButtonHero = new LobbyBottomBtnCom(heroTr, OnButtonHeroClick);
            m_ltLobbyBottomBtnCom.Add(m_aButtonHero);
            // 技能按钮
            Transform skillTr = Find("bottombg_skill");
            m_aButtonSkill = new LobbyBottomBtnCom(skillTr, SkillButtonOnClick);
            m_ltLobbyBottomBtnCom.Add(m_aButtonSkill);
            // 成就
            Transform chengjiuTr = Find("bottombg_chengjiu");
            // This entry is built with a null callback.
            m_aButtonChengJiu = new LobbyBottomBtnCom(chengjiuTr, null);
            m_ltLobbyBottomBtnCom.Add(m_aButtonChengJiu);
            // 神殿
            Transform shendianTr = Find("bottombg_shendian");
            m_aButtonShenDian = new LobbyBottomBtnCom(shendianTr, OnButtonShenDianClick);
            m_ltLobbyBottomBtnCom.Add(m_aButtonShenDian);
            // 包裹
            Transform bagTr = Find("bottombg_bag");
            m_aButtonBag = new LobbyBottomBtnCom(bagTr, OnButtonBagClick);
            m_ltLobbyBottomBtnCom.Add(m_aButtonBag);
        }

        /// <summary>
        /// Shows a one-button message box with language text 30059 and no confirm action; nothing
        /// else happens on click.
        /// </summary>
        private void Onhero_ButtonChongQian()
        {
            string cunt = Singleton<GameRunTimeData>.Instance.GetLanguageData(30059);
            Singleton<UIManager>.Instance.OpenMessageBoxOne(cunt, null);
        }

        private void TiaoZhuanDriftingBottleUIEvent()
        {
            m_aHotFixDriftingBottleUILogic.Open();
        }

        private void TiaoZhuanTiaoZhanUIEvent()
        {
            m_aHotFixChallengeUILogic.Open();
        }

        private void OnButtonShenDianClick()
        {
            aHotFixTempleUILogic.Open();
        }

        private void OnChuangGuan_ButtonBackClickEvent()
        {
            m_aHotFixHeroUILogic.Open();
        }

        private void OnButtonTiaoZhuanSkillUIClickEvent()
        {
            m_aHotFixSkillUILogic.Open();
        }

        private void OnButtonBagClick()
        {
            m_aHotFixBagUILogic.Open();
        }

        private void Onhero_ButtonWorldClick()
        {
            m_aHotFixWorldUILogic.Open();
        }

        /// <summary>
        /// The task window's treasure-box jump shows a one-button message instead of opening the
        /// treasure-box window.
        /// </summary>
        private void TiaoZhuanKaiBaoUIEvent()
        {
            string words = Singleton<GameRunTimeData>.Instance.GetLanguageData(30014);
            Singleton<UIManager>.Instance.OpenMessageBoxOne(words, null);
        }

        private void TiaoZhuanChuangGuanUIEvent()
        {
            m_aHotFixChuangGuanUILogic.Open();
        }

        /// <summary>
        /// With sn 0, opens the skill window. Otherwise it reads the task's finish-condition skill
        /// serials from the main task table, then from the daily task table. The first serial not
        /// in the current skill selection opens the skill window and returns. If every serial is
        /// selected, or neither table has the task, the ChuangGuan window opens. Example:
        /// conditions [101, 102] with selection [101, 205] stops at 102 and opens the skill window.
        /// </summary>
        private void TiaoZhuanSkillUIEvent(int sn = 0)
        {
            if (sn == 0)
            {
                m_aHotFixSkillUILogic.Open();
            }
            else
            {
                DesignTaskMainData taskdata = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskMainData>(T_DesignData.DesignTaskMain, sn);
                if (taskdata != null)
                {
                    for (int i = 0; i < taskdata.ltFinishConditionSN.Count; i++)
                    {
                        // GetCurSelectSkill is called on every iteration, so the check always uses
                        // the current selection.
                        if (!Singleton<GameData>.Instance.GetCurSelectSkill().Contains(taskdata.ltFinishConditionSN[i]))
                        {
                            m_aHotFixSkillUILogic.Open();
                            return;
                        }
                    }
                }

                DesignTaskDailyData dailydata = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskDailyData>(T_DesignData.TaskDaily, sn);
                if (dailydata != null)
                {
                    for (int i = 0; i < dailydata.ltFinishConditionSN.Count; i++)
                    {
                        if (!Singleton<GameData>.Instance.GetCurSelectSkill().Contains(dailydata.ltFinishConditionSN[i]))
                        {
                            m_aHotFixSkillUILogic.Open();
                            return;
                        }
                    }
                }

                m_aHotFixChuangGuanUILogic.Open();
            }
        }

        /// <summary>
        /// Compares only the first finish-condition serial of the main task, then of the daily
        /// task, with the selected hero. A match means the condition is already met, so the
        /// ChuangGuan window opens. Otherwise the hero window opens. Each list read here must hold
        /// at least one entry, because index 0 is read without a count check.
        /// </summary>
        private void TiaoZhuanHeroUIEvent(int sn)
        {
            DesignTaskMainData taskdata = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskMainData>(T_DesignData.DesignTaskMain, sn);
            if (taskdata != null)
            {
                if (Singleton<GameData>.Instance.m_aSaveData.nSelectHeroSN == taskdata.ltFinishConditionSN[0])
                {
                    m_aHotFixChuangGuanUILogic.Open();
                    return;
                }
            }
            DesignTaskDailyData dailydata = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskDailyData>(T_DesignData.TaskDaily, sn);
            if (dailydata != null)
            {
                if (Singleton<GameData>.Instance.m_aSaveData.nSelectHeroSN == dailydata.ltFinishConditionSN[0])
                {
                    m_aHotFixChuangGuanUILogic.Open();
                    return;
                }
            }
            m_aHotFixHeroUILogic.Open();
        }

        private void OnButtonLanHuoClick()
        {
            m_aHotFixTaskUILogic.Open();
        }

        private void Onm_aButtonHuoDongClick()
        {
            aHotFixSignInUILogic.Open();
        }

        private void OnButtonPiaoLiuPingClick()
        {
            m_aHotFixDriftingBottleUILogic.Open();
        }

        /// <summary>
        /// Single close handler shared by the drifting-bottle, hero, skill and task windows.
        /// </summary>
        private void OnHotFixAllUICloseEvent()
        {
            RefreshLobbyUI();
        }

        /// <summary>
        /// Recomputes everything InitLoadSucceeObj first filled in: experience ratio and text,
        /// level, diamonds, gold, portrait and the treasure-box indicator. All values are read
        /// fresh from GameData and GameRunTimeData.
        /// </summary>
        private void RefreshLobbyUI()
        {
            float expSize = (float)Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nExp / (float)Singleton<GameRunTimeData>.Instance.GetDesignWordLvDataByLv(Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv).nMaxExp;
            m_aSliderJingYanTiao.value = expSize;
            ajingyantiao_num.text = Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nExp.ToString() + "/" + Singleton<GameRunTimeData>.Instance.GetDesignWordLvDataByLv(Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv).nMaxExp.ToString();
            m_aTextLV.text = Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv.ToString();
            m_aTextZuanSHi.text = MyTools.GetNumString(Singleton<GameData>.Instance.DiamondNum);
            m_aTextJinBi.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);
            DesignPlayerPawnData character = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[Singleton<GameData>.Instance.SelectHeroSN];
            m_aImageTouXiang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(character.m_aStrIcon);
            aCanKaiBao.SetActive(CheckItemNum());
        }

        /// <summary>
        /// Sets the HUD window level and resolves the prefab path from the "hotfixlobbyui" key.
        /// Both are set after base.Init, ahead of loading.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_HUD;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixlobbyui");
        }

        public void OnButtonHeroClick()
        {
            m_aHotFixHeroUILogic.Open();
        }

        /// <summary>
        /// When PublicConst.bHasRunTimeData is set, a resume prompt replaces the challenge window.
        /// ChuangGuan, boss and DaLuanDou follow the same rule.
        /// </summary>
        public void TiaoZhanButtonOnClick()
        {
            if (PublicConst.bHasRunTimeData)
            {
                OpenRunTimeDataMsg();
            }
            else
                m_aHotFixChallengeUILogic.Open();
        }

        /// <summary>
        /// Uses the same affordability test as the indicator. When it fails, language text 30018 is
        /// shown and the treasure-box window stays closed.
        /// </summary>
        public void KaiBaoButtonOnClick()
        {
            if (!CheckItemNum())
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30018), null);
            }
            else
                m_aHotFixBaoxiangUILogic.Open();
        }

        /// <summary>
        /// Walks every cost entry in openBagConst.openBagCost and needs each amount times 10 times
        /// discount. Example: num 5 with discount 0.8 needs 40, so 39 items return false and 40
        /// pass. Item entries compare against the bag count for that serial, Gold against GoldNum
        /// and RMBGold against DiamondNum. Other types are skipped. An empty cost list returns
        /// true.
        /// </summary>
        private bool CheckItemNum()
        {
            List<CommonItemClass> bagUITen = Singleton<GameRunTimeData>.Instance.m_aConfigData.openBagConst.openBagCost;
            for (int i = 0; i < bagUITen.Count; i++)
            {
                switch (bagUITen[i].type)
                {
                    // 物品
                    case T_ItemType.Item:
                        int itemnumber = Singleton<GameData>.Instance.GetItemNumBySN(bagUITen[i].sn);
                        // The left side is converted to float for the comparison, so a fractional
                        // requirement such as 39.5 needs 40 whole items.
                        if (itemnumber < bagUITen[i].num * 10f * Singleton<GameRunTimeData>.Instance.m_aConfigData.openBagConst.discount)
                        {
                            return false;
                        }
                        break;
                    // 货币.金币
                    case T_ItemType.Gold:
                        long golnumber = Singleton<GameData>.Instance.GoldNum;
                        if (golnumber < bagUITen[i].num * 10f * Singleton<GameRunTimeData>.Instance.m_aConfigData.openBagConst.discount)
                        {
                            return false;
                        }
                        break;
                    // 货币.钻石
                    case T_ItemType.RMBGold:
                        long dianmonumber = Singleton<GameData>.Instance.DiamondNum;
                        if (dianmonumber < bagUITen[i].num * 10f * Singleton<GameRunTimeData>.Instance.m_aConfigData.openBagConst.discount)
                        {
                            return false;
                        }
                        break;
                }
            }
            return true;
        }

        public void ChuangGuanButtonOnClick()
        {
            if (PublicConst.bHasRunTimeData)
            {
                OpenRunTimeDataMsg();
            }
            else
                m_aHotFixChuangGuanUILogic.Open();
        }

        public void SkillButtonOnClick()
        {
            m_aHotFixSkillUILogic.Open();
        }

        /// <summary>
        /// The boss fight does not start locally. A GouFeiStart request goes to the server, and the
        /// scene starts only when OnHandleGouFeiStart receives the reply.
        /// </summary>
        public void BossButtonOnClick()
        {
            if (PublicConst.bHasRunTimeData)
            {
                OpenRunTimeDataMsg();
            }
            else
            {
                GouFeiStart_C2S cs = new GouFeiStart_C2S();
                NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.GouFeiStartC2S, cs);
            }
        }

        /// <summary>
        /// Adds each frame's delta. Once the total reaches 60 it is reset to 0 rather than reduced
        /// by 60, so overshoot is dropped: 59.98 plus 0.05 fires MinuteFunc and restarts from 0,
        /// not 0.03.
        /// </summary>
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
            minuteTime += deltaTime;

            if (minuteTime >= 60)
            {
                minuteTime = 0;
                MinuteFunc();
            }
        }

        /// <summary>
        /// Pushes the number of receivable drifting bottles into the "Lobby.driftingbottle"
        /// red-point node. RedDriftingBottleFunc then shows the badge for any non-zero count.
        /// </summary>
        public void MinuteFunc()
        {
            int num = Singleton<GameData>.Instance.GetCanReceiveDriftingBottleNum();
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.driftingbottle", num);
        }

        /// <summary>
        /// Starts the BattleOnBattle scene directly, with no server round trip.
        /// </summary>
        public void DaLuanDouButtonOnClick()
        {
            if (PublicConst.bHasRunTimeData)
            {
                OpenRunTimeDataMsg();
            }
            else
            {
                // The scene table must contain a BattleOnBattle entry, because List.Find returns
                // null when nothing matches and the next line reads from the result. The scene
                // fields are set before StartGameEvent because InitCopeSkill branches on
                // m_eCurSceneType.
                PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find((scene) => { return scene.m_eCopeSceneType == T_CopeSceneType.BattleOnBattle; });
                PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
                PublicConst.m_nCurCopeSceneIndex = 0;
                StartGameEvent();
            }
        }

        /// <summary>
        /// Each subscription here has a matching removal in RemoveListener, using the same handler
        /// and command type.
        /// </summary>
        protected override void AddListener()
        {
            base.AddListener();
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnHandleRefreshGold, HotFixCommandType.CmdType_RefreshGold);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnHandleRefreshDiamonds, HotFixCommandType.CmdType_RefreshDiamonds);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnHandleRefreshWorldExp, HotFixCommandType.CmdType_RefreshWorldExp);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnHandleUpdateItem, HotFixCommandType.CmdType_UpdateItem);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.GouFeiStartS2C, OnHandleGouFeiStart);
        }

        /// <summary>
        /// Besides undoing AddListener, this removes the eight red-point callbacks that OnUIOpen
        /// registers.
        /// </summary>
        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnHandleRefreshGold, HotFixCommandType.CmdType_RefreshGold);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnHandleRefreshDiamonds, HotFixCommandType.CmdType_RefreshDiamonds);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnHandleRefreshWorldExp, HotFixCommandType.CmdType_RefreshWorldExp);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnHandleUpdateItem, HotFixCommandType.CmdType_UpdateItem);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.GouFeiStartS2C, OnHandleGouFeiStart);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.hero", RedHeroFunc);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.task", RedTaskFunc);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.worldExp", RedWorldExpFunc);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.chuangGuan", RedChuangGuanFunc);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.challenge", RedChallengeFunc);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.signin", RedSigninFunc);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.temple", RedTempleFunc);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.driftingbottle", RedDriftingBottleFunc);
        }

        /// <summary>
        /// Server reply to the boss request. It records a tracking event, selects the GouFei scene
        /// and starts the game, so InitCopeSkill puts GouFeiSkillSN in the first slot.
        /// </summary>
        private void OnHandleGouFeiStart(MSGProtoBuf obj)
        {
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_GouFeiStart", null);
            PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(scene => { return scene.m_eCopeSceneType == T_CopeSceneType.GouFei; });
            PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
            PublicConst.m_nCurCopeSceneIndex = 0;
            StartGameEvent();
        }

        /// <summary>
        /// Any item update recomputes the temple upgrade count and feeds it to "Lobby.temple",
        /// which drives the temple bottom button badge.
        /// </summary>
        private void OnHandleUpdateItem(HotFixIEngineCommandData cmd)
        {
            int num = Singleton<GameData>.Instance.GetCanLvUpShenDian(); // 是否可以升级
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.temple", num);
        }

        private void OnHandleRefreshWorldExp(HotFixIEngineCommandData cmd)
        {
            // 更新世界经验
            RefreshLobbyUI();
        }

        private void OnHandleRefreshDiamonds(HotFixIEngineCommandData cmd)
        {
            // 更新钻石
            RefreshLobbyUI();
        }

        private void OnHandleRefreshGold(HotFixIEngineCommandData cmd)
        {
            // 更新金币
            RefreshLobbyUI();
        }

        /// <summary>
        /// Returns early until the window object is loaded, since alanhuoRed is assigned only in
        /// InitLoadSucceeObj. A non-zero count shows the badge and zero hides it.
        /// </summary>
        private void RedTaskFunc(RedPointNode obj)
        {
            if (!bLoadObj)
                return;
            if (obj.pointNum != 0)
            {
                alanhuoRed.SetActive(true);
            }
            else
            {
                alanhuoRed.SetActive(false);
            }
        }

        /// <summary>
        /// Drives the skill bottom button badge in the same way.
        /// </summary>
        private void RedSkillFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                m_aButtonSkill.SetRedPointShow(true);
            }
            else
            {
                m_aButtonSkill.SetRedPointShow(false);
            }
        }

        /// <summary>
        /// Each remaining callback follows the same rule: any non-zero pointNum shows its badge and
        /// zero hides it.
        /// </summary>
        private void RedHeroFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                m_aButtonHero.SetRedPointShow(true);
            }
            else
            {
                m_aButtonHero.SetRedPointShow(false);
            }
        }

        private void RedWorldExpFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                aworldExpRedPoint.SetActive(true);
            }
            else
            {
                aworldExpRedPoint.SetActive(false);
            }
        }

        private void RedChuangGuanFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                achuangGuanRedPoint.SetActive(true);
            }
            else
            {
                achuangGuanRedPoint.SetActive(false);
            }
        }

        private void RedChallengeFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                achallengeRedPoint.SetActive(true);
            }
            else
            {
                achallengeRedPoint.SetActive(false);
            }
        }

        private void RedSigninFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                asigninRedPoint.SetActive(true);
            }
            else
            {
                asigninRedPoint.SetActive(false);
            }
        }

        private void RedTempleFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                m_aButtonShenDian.SetRedPointShow(true);
            }
            else
            {
                m_aButtonShenDian.SetRedPointShow(false);
            }
        }

        private void RedDriftingBottleFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                aPiaoLiuPingRedPoint.SetActive(true);
            }
            else
            {
                aPiaoLiuPingRedPoint.SetActive(false);
            }
        }

        public override void Close()
        {
            base.Close();

        }

        /// <summary>
        /// Registers every lobby red-point callback, then calls InitRedSystem. The name text shows
        /// "id:" followed by the open id. The guide check runs last, after badges and texts are in
        /// place.
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.hero", RedHeroFunc, true);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.task", RedTaskFunc, true);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.worldExp", RedWorldExpFunc, true);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.chuangGuan", RedChuangGuanFunc, true);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.challenge", RedChallengeFunc, true);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.signin", RedSigninFunc, true);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.temple", RedTempleFunc, true);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.driftingbottle", RedDriftingBottleFunc, true);
            HotFixSingleton<RedManager>.Instance.InitRedSystem();
            m_aTextName.text = "id:" + Singleton<GameData>.Instance.GetOpenId().ToString();
            CheckGuideOnUIOpen();
        }

        public override void Open()
        {
            base.Open();
        }

        /// <summary>
        /// Releases six child window logics after the base release. The null checks cover a release
        /// before InitLoadSucceeObj has created them.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (m_aHotFixSkillUILogic != null)
            {
                m_aHotFixSkillUILogic.Release();
            }
            if (m_aHotFixChallengeUILogic != null)
            {
                m_aHotFixChallengeUILogic.Release();
            }
            if (m_aHotFixBaoxiangUILogic != null)
            {
                m_aHotFixBaoxiangUILogic.Release();
            }
            if (m_aHotFixChuangGuanUILogic != null)
            {
                m_aHotFixChuangGuanUILogic.Release();
            }
            if (m_aHotFixDriftingBottleUILogic != null)
            {
                m_aHotFixDriftingBottleUILogic.Release();
            }
            if (m_aHotFixTaskUILogic != null)
            {
                m_aHotFixTaskUILogic.Release();
            }
        }

        /// <summary>
        /// InitSelectSkill must run before Cmd_StartGame fires, so
        /// GameRunTimeData.SelectPlayerSkill is filled when the start command is handled.
        /// </summary>
        public void StartGameEvent()
        {
            MyLog.Log("StartGameEvent");
            InitSelectSkill();
            Cmd_StartGame cStart = new Cmd_StartGame();
            HotFixSingleton<HotFixCommandManager>.Instance.VTriggerCommand(cStart);
        }

        /// <summary>
        /// Maps each selected skill serial to its SkillData. With no selection it uses four null
        /// slots. After SetSelectPlayerSkill runs, the scene-adjusted list from InitCopeSkill is
        /// appended to SelectPlayerSkill.
        /// </summary>
        public void InitSelectSkill()
        {
            List<SkillData> lt = new List<SkillData>();
            if (Singleton<GameData>.Instance.GetCurSelectSkill().Count > 0)
            {
                for (int i = 0; i < Singleton<GameData>.Instance.GetCurSelectSkill().Count; i++)
                {
                    SkillData sData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(Singleton<GameData>.Instance.GetCurSelectSkill()[i]);
                    lt.Add(sData);
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    lt.Add(null);
                }
            }
            Singleton<GameRunTimeData>.Instance.SetSelectPlayerSkill();
            List<SkillData> s = InitCopeSkill(lt);
            Singleton<GameRunTimeData>.Instance.SelectPlayerSkill.AddRange(s);
        }

        /// <summary>
        /// Adjusts the skill slots by scene type. BattleOnBattle and TestLevel get four empty
        /// slots. GouFei gets GouFeiSkillSN in slot one and three empty slots. Other scenes keep
        /// the player's list. After that, a ForceSkill factor with exactly four serials replaces
        /// the whole list. Example: the factor [11, 12, 13, 14] yields those four skills even in a
        /// GouFei scene.
        /// </summary>
        private List<SkillData> InitCopeSkill(List<SkillData> lt)
        {
            if (PublicConst.m_eCurSceneType == T_CopeSceneType.BattleOnBattle || PublicConst.m_eCurSceneType == T_CopeSceneType.TestLevel)
            {
                if (PublicConst.m_eCurSceneType == T_CopeSceneType.DetailOfGame && PublicConst.bFixSkill)
                {
                    return lt;
                }
                lt.Clear();
                lt.Add(null);
                lt.Add(null);
                lt.Add(null);
                lt.Add(null);
            }
            else if (PublicConst.m_eCurSceneType == T_CopeSceneType.GouFei)
            {
                lt.Clear();
                SkillData sData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.SkillData, PublicConst.GouFeiSkillSN);
                lt.Add(sData);
                lt.Add(null);
                lt.Add(null);
                lt.Add(null);
            }
            // 如果以强制开启该技能 那么跟进该技能开启
            if (Singleton<ChallengeDataManager>.Instance.HasFactorDataTypeKey(T_FactorDataType.ForceSkill))
            {
                FactorData factor = Singleton<ChallengeDataManager>.Instance.GetCurFactorData(T_FactorDataType.ForceSkill);
                if (factor != null)
                {
                    // Factors listing any other number of serials leave the list unchanged.
                    if (factor.ltSN.Count == 4)
                    {
                        lt.Clear();
                        foreach (var item in factor.ltSN)
                        {
                            SkillData sData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.SkillData, item);
                            lt.Add(sData);
                        }
                    }
                }
            }
            return lt;
        }

        /// <summary>
        /// Two-button box with confirm and cancel labels. Confirm serialises a FightSaveRestart_C2S
        /// to bytes and sends it. Cancel has no action, so the chosen screen never opens from this
        /// path.
        /// </summary>
        private void OpenRunTimeDataMsg()
        {
            Singleton<UIManager>.Instance.OpenMessageBoxTwoAndSetButtonText("继续上次战斗", () =>
            {
                FightSaveRestart_C2S message = new FightSaveRestart_C2S();
                byte[] buff = HotFixTools.NetMessageToBytes(message);
                TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.FightSaveRestartC2S, buff);
            }, null, "确定", "取消");
        }

        /// <summary>
        /// 检测新手引导在首页界面开启
        /// </summary>
        private void CheckGuideOnUIOpen()
        {
            // Skips everything once the guide is marked over. Otherwise the first missing step in
            // the chain 1, 2, 4, 5/6, 7/8, 9, 10 decides which guide opens. Some branches first
            // remove a recorded step so that part plays again.
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover)
                return;
            T_GuideStep bUITen = T_GuideStep.GuideStepNone;
            if (!Singleton<GameData>.Instance.HavGuideStep(1))
            {
                bUITen = T_GuideStep.GuideStepStart;
                SkillSetUse_C2S cs = new SkillSetUse_C2S();
                cs.Group = Singleton<GameData>.Instance.CurSelectSkillGroupIndxe;
                // Takes the guide config entry at a fixed index and casts it with as. The entry
                // must be a Guidedataconfig, because the loop reads gdc without a null check.
                DesignDataBase db = Singleton<GameRunTimeData>.Instance.GetLtDesignDataBaseByType(T_DesignData.GuideDataConfig)[5503];
                Guidedataconfig gdc = db as Guidedataconfig;
                for (int i = 0; i < gdc.ltSkill.Count; i++)
                {
                    cs.PlaceSkill.Add(gdc.ltSkill[i]);
                }
                // The skill placement built from the guide config is sent before the start guide
                // opens, using the current skill group index.
                HotFixTools.SentMSG(cs, 106);
                HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true, T_GuideStep.GuideStepStart);
            }
            else if (!Singleton<GameData>.Instance.HavGuideStep(2))
            {
                bUITen = T_GuideStep.GuideStepSelectSkill;
                HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true, bUITen);
            }
            else if (!Singleton<GameData>.Instance.HavGuideStep(4))
            {
                bUITen = T_GuideStep.GuideStepSelectSkill;
                HotFixSingleton<HotFixGameData>.Instance.RemoveGuideStep(T_GuideStep.GuideStepClearSkill);
                HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true, bUITen);
            }
            else if (!Singleton<GameData>.Instance.HavGuideStep(5) || !Singleton<GameData>.Instance.HavGuideStep(6))
            {
                bUITen = T_GuideStep.GuideStepBackDrift;
                HotFixSingleton<HotFixGameData>.Instance.RemoveGuideStep(T_GuideStep.GuideStepBackDrift);
                HotFixSingleton<HotFixGameData>.Instance.RemoveGuideStep(T_GuideStep.GuideStepLanHuo);
                HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true, bUITen);
            }
            else if (!Singleton<GameData>.Instance.HavGuideStep(7) || !Singleton<GameData>.Instance.HavGuideStep(8))
            {
                bUITen = T_GuideStep.GuideStepHeroUI;
                HotFixSingleton<HotFixGameData>.Instance.RemoveGuideStep(T_GuideStep.GuideStepHeroUI);
                HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true, bUITen);
            }
            else if (!Singleton<GameData>.Instance.HavGuideStep(9))
            {
                bUITen = T_GuideStep.GuideStepHeroLvUp;
                HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true, bUITen);
            }
            else if (!Singleton<GameData>.Instance.HavGuideStep(10))
            {
                // Step 9 present but step 10 missing clears the hero level-up step and replays
                // that guide.
                bUITen = T_GuideStep.GuideStepHeroLvUp;
                HotFixSingleton<HotFixGameData>.Instance.RemoveGuideStep(T_GuideStep.GuideStepHeroLvUp);
                HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true, bUITen);
            }
        }
    }
}
