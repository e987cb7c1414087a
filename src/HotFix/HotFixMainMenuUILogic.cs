/*
 * Drives the in-game pause menu, which has three tabs (attributes, talents, settings) chosen by
 * toggles wired up in InitLoadSucceeObj. Opening the menu pauses the game with a Cmd_PauseGame of
 * 1 and selects the attributes tab, and the back and give-up buttons both leave through Close,
 * which sends the matching -1. Each tab builds its rows from prefabs when it is switched on and
 * destroys them when switched off. The created rows are kept in lists so the next rebuild can
 * remove them first. The settings toggles mirror values held in GameData and push changes back as
 * commands or a save, and the give-up button closes the menu and queues a Cmd_TiaoLou.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixMainMenuUILogic : HotFixUIBase
    {
        public HotFixMainGameSceneLogic m_aSceneLogic = null;

        #region 菜单界面
        /// <summary>
        /// Tab toggles in the order attributes, talents, settings; OnUIOpen relies on index 0 being
        /// the attributes toggle.
        /// </summary>
        public List<Toggle> m_ltMainMenu_ToggleGroup = new List<Toggle>();
        /// <summary>
        /// Attribute rows currently shown; they are destroyed and the list cleared before each
        /// rebuild and whenever the tab toggle changes.
        /// </summary>
        public List<HotFixShuXingLable> m_ltHotFixShuXingLable = new List<HotFixShuXingLable>();
        public UnityEngine.UI.Button m_aMainMenu_ButtonBack;  // 返回（退出菜单界面，回到主界面）
        // 属性界面
        public GameObject m_aDetails_ShuXing;
        #endregion

        #region 设置界面 
        public GameObject m_aDetails_SheZhi;
        // 放弃游戏按钮
        public UnityEngine.UI.Button m_aSheZhi_ButtonGameOver;
        // 设置界面 
        public List<Toggle> m_ltSheZhiToggles = new List<Toggle>();
        /// <summary>
        /// Each of these three lists holds the ON indicator at index 0 and the OFF indicator at
        /// index 1, filled in that order in InitLoadSucceeObj; the handlers show exactly one of the
        /// two.
        /// </summary>
        public List<GameObject> m_ltToggleBGM = new List<GameObject>();
        public List<GameObject> m_ltToggleZhenDong = new List<GameObject>();
        public List<GameObject> m_ltToggleYinXiao = new List<GameObject>();
        #endregion

        #region 天赋界面 
        public GameObject m_aDetails_TianFu;
        public GameObject m_aTianFu_Content;
        /// <summary>
        /// Prefab loaded under m_aTianFu_Content for every talent row: the per-skill rows, the buff
        /// row and the extra rows the buff row requests.
        /// </summary>
        string strTianFuComPath = "Assets/Art/pgbundle/UI/package_hotfix_mainmenu/TianFu_Item.prefab";
        /// <summary>
        /// Talent rows currently shown; each row owns its own icon components, which are destroyed
        /// together with it.
        /// </summary>
        public List<HotFixTianFuItem> m_ltHotFixTianFuItem = new List<HotFixTianFuItem>();
        #endregion

        /// <summary>
        /// Looks up child objects by name, hooks the handlers and fills the toggle and indicator
        /// lists that the handlers and OnUIOpen index into.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            #region 初始化 菜单界面
            m_aMainMenu_ButtonBack = Find("MainMenu_ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aMainMenu_ButtonBack, OnMainMenu_ButtonBackClick);

            // The order of the Add calls fixes the list indices: 0 attributes, 1 talents, 2
            // settings.
            Toggle tog_ShuXing = Find("Toggle_ShuXing").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(tog_ShuXing, OnToggleShuXingValueChanged);
            m_ltMainMenu_ToggleGroup.Add(tog_ShuXing);

            Toggle m_aMainMenu_ToggleTianFu = Find("Toggle_TianFu").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aMainMenu_ToggleTianFu, OnToggleTianFuValueChanged);
            m_ltMainMenu_ToggleGroup.Add(m_aMainMenu_ToggleTianFu);

            Toggle m_aMainMenu_ToggleSheZhi = Find("Toggle_SheZhi").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aMainMenu_ToggleSheZhi, OnToggleSheZhiValueChanged);
            m_ltMainMenu_ToggleGroup.Add(m_aMainMenu_ToggleSheZhi);

            #region 属性界面初始化
            m_aDetails_ShuXing = Find("Details_ShuXing").gameObject;
            #endregion

            #endregion

            #region 初始化 设置界面
            m_aDetails_SheZhi = Find("Details_SheZhi").gameObject;

            // Settings toggles are added as BGM (0), vibration (1) and sound effects (2);
            // OnToggleSheZhiValueChanged assigns the saved values by these indices.
            Toggle tog_ToggleBGM = Find("SheZhi_ToggleBGM").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(tog_ToggleBGM, OnSheZhi_ToggleBGMValueChanger);
            m_ltSheZhiToggles.Add(tog_ToggleBGM);
            Toggle tog_ToggleZhenDong = Find("SheZhi_ToggleZhenDong").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(tog_ToggleZhenDong, OnSheZhi_ToggleZhenDongValueChanger);
            m_ltSheZhiToggles.Add(tog_ToggleZhenDong);
            Toggle tog_ToggleYinXiao = Find("SheZhi_ToggleYinXiao").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(tog_ToggleYinXiao, OnSheZhi_ToggleYinXiaoValueChanger);
            m_ltSheZhiToggles.Add(tog_ToggleYinXiao);
            // For each setting the ON object is added before the OFF object, giving index 0 = ON
            // and index 1 = OFF.
            GameObject m_aObj = null;
            m_aObj = Find("ToggleBGM_ON").gameObject;
            m_ltToggleBGM.Add(m_aObj);
            m_aObj = Find("ToggleBGM_OFF").gameObject;
            m_ltToggleBGM.Add(m_aObj);
            m_aObj = Find("ToggleZhenDong_ON").gameObject;
            m_ltToggleZhenDong.Add(m_aObj);
            m_aObj = Find("ToggleZhenDong_OFF").gameObject;
            m_ltToggleZhenDong.Add(m_aObj);
            m_aObj = Find("ToggleYinXiao_ON").gameObject;
            m_ltToggleYinXiao.Add(m_aObj);
            m_aObj = Find("ToggleYinXiao_OFF").gameObject;
            m_ltToggleYinXiao.Add(m_aObj);
            m_aSheZhi_ButtonGameOver = Find("SheZhi_ButtonGameOver").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aSheZhi_ButtonGameOver, OnSheZhi_ButtonGameOverClick);
            #endregion

            #region 天赋界面 初始化
            m_aDetails_TianFu = Find("Details_TianFu").gameObject;
            m_aTianFu_Content = Find("TianFu_Content").gameObject;
            #endregion
        }

        /// <summary>
        /// 放弃游戏——调楼
        /// </summary>
        private void OnSheZhi_ButtonGameOverClick()
        {
            // During the first guided fight giving up is refused: a localized message (text id
            // 30054) is shown and the menu stays open and paused.
            if (MyTools.bGuideFirstFight())
            {
                string language = Singleton<GameRunTimeData>.Instance.GetLanguageData(30054);
                Singleton<UIManager>.Instance.OpenMessageBoxOne(language);
                return;
            }
            // Close runs first, so the pause is lifted before Cmd_TiaoLou is queued rather than
            // triggered.
            Close();
            // 调楼
            Cmd_TiaoLou aCmd_TiaoLou = new Cmd_TiaoLou();
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_TiaoLou);
        }

        private void OnSheZhi_ToggleYinXiaoValueChanger(bool arg)
        {
            // Shows the ON indicator and hides the OFF one when arg is true, and the reverse
            // otherwise.
            if (arg)
            {
                m_ltToggleYinXiao[0].SetActive(true);
                m_ltToggleYinXiao[1].SetActive(false);
            }
            else
            {
                m_ltToggleYinXiao[0].SetActive(false);
                m_ltToggleYinXiao[1].SetActive(true);
            }
            // The sound-effect state is not saved here; it is passed on through Cmd_OpenSound.
            Cmd_OpenSound bdData = new Cmd_OpenSound();
            bdData.bOpen = arg;
            Singleton<CommandManager>.Instance.VTriggerCommand(bdData);
        }

        private void OnSheZhi_ToggleZhenDongValueChanger(bool arg)
        {
            if (arg)
            {
                m_ltToggleZhenDong[0].SetActive(true);
                m_ltToggleZhenDong[1].SetActive(false);
            }
            else
            {
                m_ltToggleZhenDong[0].SetActive(false);
                m_ltToggleZhenDong[1].SetActive(true);
            }
            // The vibration setting is written straight into the save data and saved at once,
            // unlike BGM and sound effects, which go through commands.
            Singleton<GameData>.Instance.m_aSaveData.bShake = arg;
            Singleton<GameData>.Instance.SavePlayerData(true);
        }

        private void OnSheZhi_ToggleBGMValueChanger(bool arg)
        {
            if (arg)
            {
                m_ltToggleBGM[0].SetActive(true);
                m_ltToggleBGM[1].SetActive(false);
            }
            else
            {
                m_ltToggleBGM[0].SetActive(false);
                m_ltToggleBGM[1].SetActive(true);
            }

            // 执行播放BG音乐的Command
            Cmd_OpenBG aCmd_OpenBG = new Cmd_OpenBG();
            aCmd_OpenBG.bOpen = arg;
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_OpenBG);
        }

        private void OnToggleSheZhiValueChanged(bool arg)
        {
            // Syncs the three settings toggles from GameData each time the tab opens. Assigning
            // isOn raises a toggle's handler only when the value actually changes, and that
            // handler then updates the indicators and resends the command or saves.
            if (arg)
            {
                m_aDetails_SheZhi.SetActive(true);
                m_ltSheZhiToggles[0].isOn = Singleton<GameData>.Instance.OpenBG;
                m_ltSheZhiToggles[1].isOn = Singleton<GameData>.Instance.m_aSaveData.bShake;
                m_ltSheZhiToggles[2].isOn = Singleton<GameData>.Instance.m_aSaveData.bOpenSound;
            }
            else
            {
                m_aDetails_SheZhi.SetActive(false);
            }
        }

        private void OnToggleTianFuValueChanged(bool arg)
        {
            // Both switching on and switching off first destroy every existing talent row, so rows
            // never pile up across tab switches.
            m_aDetails_TianFu.SetActive(arg);
            //控制放弃游戏按钮的显隐
            m_aSheZhi_ButtonGameOver.gameObject.SetActive(!arg);
            // 移除之前的
            foreach (var item in m_ltHotFixTianFuItem)
            {
                // Each talent component was built on a child found inside its loaded prefab, so
                // the parent of the component's object is destroyed, before the row itself goes.
                for (int i = 0; i < item.m_ltHotFixSkillTianFuUICom.Count; i++)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_ltHotFixSkillTianFuUICom[i].m_aObj.parent);
                }
                item.m_ltHotFixSkillTianFuUICom.Clear();

                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_aObj);
            }
            m_ltHotFixTianFuItem.Clear();

            // 生成新的天赋
            if (arg)
            {

                #region 设置技能的天赋图标
                // The first entry of the player's skill list is skipped, null entries are skipped
                // as well, and each remaining skill gets one row.
                bool bIndex = true;
                foreach (var item in Singleton<PlayerManager>.Instance.PlayerControlCom.m_ltSkill)
                {
                    if (bIndex)// 排除 0
                    {
                        bIndex = false;
                        continue;
                    }
                    if (item == null)
                        continue;

                    // The icon path and quality come from the static skill data looked up by the
                    // skill's SN, while the talents shown come from the runtime skill itself.
                    SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(item.m_aSkillData.m_nSN);
                    GameObject gobj = Singleton<ResouceLoadManager>.Instance.LoadObj(strTianFuComPath, m_aTianFu_Content.transform);
                    HotFixTianFuItem childui = new HotFixTianFuItem(gobj.transform);
                    childui.SetData(aSkillData.SkillIconPath, item, aSkillData.m_eQuality);
                    m_ltHotFixTianFuItem.Add(childui);
                }
                #endregion
                #region Buff也生成一个Item

                // After the skill rows, one extra row lists the special buffs; its NewLineEvent is
                // set before SetData_2 so the row can ask for extra rows while it fills.
                GameObject gobj2 = Singleton<ResouceLoadManager>.Instance.LoadObj(strTianFuComPath, m_aTianFu_Content.transform);
                HotFixTianFuItem childui2 = new HotFixTianFuItem(gobj2.transform);
                childui2.NewLineEvent = NewLineEvent;
                m_ltHotFixTianFuItem.Add(childui2);
                childui2.SetData_2();

                #endregion
            }
        }

        /// <summary>
        /// Called by the buff row each time its icon count passes a multiple of eight. It adds a
        /// row with its skill icon hidden and no data, and keeps it in the list so the next rebuild
        /// destroys it.
        /// </summary>
        private void NewLineEvent()
        {
            GameObject gobj2 = Singleton<ResouceLoadManager>.Instance.LoadObj(strTianFuComPath, m_aTianFu_Content.transform);
            HotFixTianFuItem childui2 = new HotFixTianFuItem(gobj2.transform);
            // 并不会出现天赋图标
            childui2.m_aSkill_Icon.SetActive(false);

            m_ltHotFixTianFuItem.Add(childui2);
        }

        private void OnToggleShuXingValueChanged(bool arg)
        {
            // Rows are destroyed on both on and off, so the attributes tab keeps nothing while
            // hidden.
            foreach (var item in m_ltHotFixShuXingLable)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_aObj);
            }
            m_ltHotFixShuXingLable.Clear();

            if (arg)
            {
                SetShuXingData();
            }
        }

        /// <summary>
        /// 设置属性界面的数据
        /// </summary>
        private void SetShuXingData()
        {
            // 销毁一次
            foreach (var item in m_ltHotFixShuXingLable)
            {
                // Destroys the existing rows first because OnUIOpen can reach this method twice,
                // once through the attributes toggle event and once directly.
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_aObj);
            }
            m_ltHotFixShuXingLable.Clear();

            //需要计算的数据
            BaseData aBaseData = Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData;

            // Nine rows are built the same way from one label prefab. Each gets an icon from the
            // menu atlas (path head plus sprite name), a localized name and a value, and its
            // localScale is reset to one after parenting.
            GameObject gobj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            HotFixShuXingLable childui = new HotFixShuXingLable(gobj.transform);
            string strPathHead = "Assets/Art/pgbundle/Altas/package_altasmenunew/menu.spriteatlas:";
            gobj.transform.localScale = Vector3.one;
            // HP, attack, energy and move speed are rounded to whole numbers and passed with true,
            // which prints them as plain numbers.
            childui.SetData(strPathHead + "sheng_ming", Localization.Get("IDS_HeroAtt_ShengMing"), Mathf.RoundToInt(aBaseData.CurHP), true);
            m_ltHotFixShuXingLable.Add(childui);

            gobj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            childui = new HotFixShuXingLable(gobj.transform);
            gobj.transform.localScale = Vector3.one;
            childui.SetData(strPathHead + "gong_ji", Localization.Get("IDS_HeroAtt_Gongji"), Mathf.RoundToInt(aBaseData.CurAttack), true);
            m_ltHotFixShuXingLable.Add(childui);

            gobj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            childui = new HotFixShuXingLable(gobj.transform);
            gobj.transform.localScale = Vector3.one;
            childui.SetData(strPathHead + "neng_liang", Localization.Get("IDS_HeroAtt_NengLiang"), Mathf.RoundToInt(aBaseData.CurMP), true);
            m_ltHotFixShuXingLable.Add(childui);

            gobj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            childui = new HotFixShuXingLable(gobj.transform);
            gobj.transform.localScale = Vector3.one;
            // Crit, attack speed, HP regen, energy regen and lifesteal pass false, so
            // HotFixShuXingLable shows them as percentages; for example, 0.25 becomes 25%.
            childui.SetData(strPathHead + "bao_ji", Localization.Get("IDS_HeroAtt_BaoJi"), aBaseData.CurCrit, false);
            m_ltHotFixShuXingLable.Add(childui);

            gobj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            childui = new HotFixShuXingLable(gobj.transform);
            gobj.transform.localScale = Vector3.one;
            childui.SetData(strPathHead + "gong_su", Localization.Get("IDS_HeroAtt_GongSu"), aBaseData.CurAttackSpeed, false);
            m_ltHotFixShuXingLable.Add(childui);

            gobj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            childui = new HotFixShuXingLable(gobj.transform);
            gobj.transform.localScale = Vector3.one;
            childui.SetData(strPathHead + "yi_su", Localization.Get("IDS_HeroAtt_YiSu"), Mathf.RoundToInt(aBaseData.CurMoveSpeed), true);
            m_ltHotFixShuXingLable.Add(childui);

            gobj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            childui = new HotFixShuXingLable(gobj.transform);
            gobj.transform.localScale = Vector3.one;
            childui.SetData(strPathHead + "hui_xue", Localization.Get("IDS_HeroAtt_ShengMingHuiFu"), aBaseData.CurRevertHPSpeed, false);
            m_ltHotFixShuXingLable.Add(childui);

            gobj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            childui = new HotFixShuXingLable(gobj.transform);
            gobj.transform.localScale = Vector3.one;
            childui.SetData(strPathHead + "hui_neng", Localization.Get("IDS_HeroAtt_HuiNeng"), aBaseData.CurRevertMPSpeed, false);
            m_ltHotFixShuXingLable.Add(childui);

            gobj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            childui = new HotFixShuXingLable(gobj.transform);
            gobj.transform.localScale = Vector3.one;
            childui.SetData(strPathHead + "xi_xue", Localization.Get("IDS_HeroAtt_XiXue"), aBaseData.CurSuckBlood, false);
            m_ltHotFixShuXingLable.Add(childui);
        }

        private void OnMainMenu_ButtonBackClick()
        {
            // Routes through Close so the pause is lifted.
            Close();
        }

        public override void Init()
        {
            base.Init();
            // Registers the window at the menu level and resolves its prefab path from the key
            // hotfixmainmenuui.
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixmainmenuui");
        }

        public override void OnUIOpen()
        {
            // After the base open, the attributes toggle (index 0) is switched on and the game is
            // paused. SetShuXingData then also runs directly, because the toggle raises no event
            // if it was already on.
            base.OnUIOpen();
            // 界面暂停
            m_ltMainMenu_ToggleGroup[0].isOn = true;
            Cmd_PauseGame aCmd_PauseGame = new Cmd_PauseGame();
            // This 1 and the -1 in Close form a pair, so each open must be matched by one Close.
            aCmd_PauseGame.nPause = 1;
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_PauseGame);

            SetShuXingData();
        }

        public override void Close()
        {
            base.Close();

            // 取消暂停
            Cmd_PauseGame aCmd_PauseGame = new Cmd_PauseGame();
            // Undoes the pause sent in OnUIOpen, on the back button, on the give-up button and on
            // any other call to Close.
            aCmd_PauseGame.nPause = -1;
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_PauseGame);
        }
    }
}
