/*
 * Builds the pieces of a ChuangguanLv reward UI and a generic reward window.
 * HotFixCustomsClearanceReward reads one design row by sn, fills its header texts, and spawns Heng
 * and Shu row prefabs under Content; each row then spawns its own cells from design-table lookups.
 * HotFixLevelLvItem is a level-list cell fed by ScrollCellContent; it shows world and floor
 * labels, a GuaiWu model and a Baoxiang button whose tween follows save progress.
 * HotFixCommonRewardUILogic sorts a stored list and spawns one HotFixCommonRewardItem per entry.
 * Each component binds its widgets by child name in InitLoadSucceeObj before SetData fills them,
 * and objects are loaded and destroyed through ResouceLoadManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace HotFix
{
    /// <summary>
    /// 通关奖励界面
    /// </summary>
    public class HotFixCustomsClearanceReward : HotFixUIBase
    {
        /// <summary>
        /// Key of the DesignChuangguanLvData row this panel shows. It must be assigned before the
        /// window opens, because DevInit reads it on every OnUIOpen. When no row matches, DevInit
        /// returns without touching any label or row.
        /// </summary>
        public int sn = 0;
        /// <summary>
        /// Prefab spawned once per Heng row in DevInit. The same prefab serves the combined
        /// item/skill row, the unLockSkill row, the random-unlock row and the buff row.
        /// </summary>
        public string sHengPath = "Assets/Art/pgbundle/UI/package_hotfix_chuangguan/Heng.prefab";
        /// <summary>
        /// Prefab for the Shu row, which is used only for the modular list.
        /// </summary>
        public string sShuPath = "Assets/Art/pgbundle/UI/package_hotfix_chuangguan/Shu.prefab";
        /// <summary>
        /// Tracks every Heng row spawned by the last DevInit, so the next DevInit can destroy those
        /// rows and their cells before rebuilding. Clearing the list alone would leave the
        /// GameObjects under m_aContent.
        /// </summary>
        public List<HotFixHeng> m_ltHotFixHeng = new List<HotFixHeng>();
        public List<HotFixShu> m_ltHotFixShu = new List<HotFixShu>();
        public Button m_aReward_ImageBG;
        public GameObject m_aContent;
        public Text aCengJiText;
        public Text aCengJiTextRW;
        /// <summary>
        /// Binds the background button, the Content parent for the rows and the two header texts by
        /// child name. A click on the background closes the window.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aReward_ImageBG = Find("Reward_ImageBG").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aReward_ImageBG, OnReward_ImageBGClick);
            m_aContent = Find("Content").gameObject;
            aCengJiText = Find("CengJiText").GetComponent<Text>();
            aCengJiTextRW = Find("CengJiTextRW").GetComponent<Text>();
        }

        /// <summary>
        /// Rebuilds everything on each opening, so reopening with a different sn shows only the new
        /// level's rows.
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }

        void DevInit()
        {
            DesignChuangguanLvData aData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignChuangguanLvData>(T_DesignData.T_DesignChuangguanLvData, sn);
            if (aData == null)
            {
                return;
            }
            // The header text is built from the row's nMainLv and nLv.
            aCengJiText.text = string.Format("第{0}世界 第{1}层", aData.nMainLv, aData.nLv);
            // Language entry 30060 is used as a format string, and its {0} receives m_ngoldscale
            // from the drop data for this nMainLv/nLv pair.
            string sText = Singleton<GameRunTimeData>.Instance.GetLanguageData(30060);
            DesignItemDrop aDropData = Singleton<GameRunTimeData>.Instance.GetItemDropData(aData.nMainLv, aData.nLv);
            aCengJiTextRW.text = string.Format(sText, aDropData.m_ngoldscale);

            //清除
            for (int i = 0; i < m_ltHotFixHeng.Count; i++)
            {
                // Each row's own GameObject and each of its cells are destroyed explicitly, and
                // then both lists are emptied. This way no reference to a destroyed object
                // survives into the rebuild.
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixHeng[i].m_aObj);
                for (int j = 0; j < m_ltHotFixHeng[i].m_ltHotFixHengItem.Count; j++)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixHeng[i].m_ltHotFixHengItem[j].m_aObj);
                }
                m_ltHotFixHeng[i].m_ltHotFixHengItem.Clear();
            }
            m_ltHotFixHeng.Clear();
            for (int i = 0; i < m_ltHotFixShu.Count; i++)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixShu[i].m_aObj);
                for (int j = 0; j < m_ltHotFixShu[i].m_ltHotFixShuItem.Count; j++)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixShu[i].m_ltHotFixShuItem[j].m_aObj);
                }
                m_ltHotFixShu[i].m_ltHotFixShuItem.Clear();
            }
            m_ltHotFixShu.Clear();
            // Items and skills share one Heng row. The row appears when either list exists, even
            // if it ends up with no cells.
            if (aData.ltItem != null || aData.ltSkillSN != null)
            {
                GameObject aItem = Singleton<ResouceLoadManager>.Instance.LoadObj(sHengPath, m_aContent.transform);
                HotFixHeng aHotHeng = new HotFixHeng(aItem.transform);
                // ltSn and ltSum are parallel lists, because HotFixHeng.SetData reads the count
                // for ltSn[i] from ltSum[i]. Items are appended to both lists before skills.
                // Example: ltItem [(sn 101, num 2)], ltSkillSN [205] and ltSkillNum [1] give ltSn
                // [101, 205] and ltSum [2, 1].
                List<int> ltSn = new List<int>();
                List<int> ltSum = new List<int>();
                if (aData.ltItem != null)
                {
                    for (int i = 0; i < aData.ltItem.Count; i++)
                    {
                        ltSn.Add(aData.ltItem[i].sn);
                        // num is cast to int because the cell shows an int count.
                        ltSum.Add((int)aData.ltItem[i].num);
                    }
                }
                if (aData.ltSkillSN != null)
                {
                    ltSn.AddRange(aData.ltSkillSN);
                }
                if (aData.ltSkillSN != null)
                {
                    ltSum.AddRange(aData.ltSkillNum);
                }

                // The row title is language entry 30053 wrapped in a rich-text color tag.
                aHotHeng.SetData(string.Format("<color=golden>" + Singleton<GameRunTimeData>.Instance.GetLanguageData(30053) + "</color>"), ltSn, ltSum);
                m_ltHotFixHeng.Add(aHotHeng);
            }
            if (aData.ltModularSN != null)
            {
                // Modular rewards go into a Shu row, which shows each string of ltModularStr as
                // its own cell instead of looking entries up by SN.
                GameObject aItem = Singleton<ResouceLoadManager>.Instance.LoadObj(sShuPath, m_aContent.transform);
                HotFixShu aHotShu = new HotFixShu(aItem.transform);
                aHotShu.SetData(Singleton<GameRunTimeData>.Instance.GetLanguageData(30049), aData.ltModularStr);
                m_ltHotFixShu.Add(aHotShu);
            }
            if (aData.unLockSkill != null)
            {
                GameObject aItem = Singleton<ResouceLoadManager>.Instance.LoadObj(sHengPath, m_aContent.transform);
                HotFixHeng aHotHeng = new HotFixHeng(aItem.transform);
                // No count list is passed here, so HotFixHeng.SetData shows each skill it finds
                // with a count of 1.
                aHotHeng.SetData(Singleton<GameRunTimeData>.Instance.GetLanguageData(30050), aData.unLockSkill);
                m_ltHotFixHeng.Add(aHotHeng);
            }
            if (aData.ltRandomUnLockSkillSN != null)
            {
                GameObject aItem = Singleton<ResouceLoadManager>.Instance.LoadObj(sHengPath, m_aContent.transform);
                HotFixHeng aHotHeng = new HotFixHeng(aItem.transform);
                aHotHeng.SetData(Singleton<GameRunTimeData>.Instance.GetLanguageData(30051), aData.ltRandomUnLockSkillSN);
                m_ltHotFixHeng.Add(aHotHeng);
            }
            // Low and high buffs are merged into one row, with low entries first. The row is built
            // when at least one of the two lists exists.
            if (aData.unLockLowSpBuff != null || aData.unLockHSpBuff != null)
            {
                GameObject aItem = Singleton<ResouceLoadManager>.Instance.LoadObj(sHengPath, m_aContent.transform);
                HotFixHeng aHotHeng = new HotFixHeng(aItem.transform);
                //关卡界面奖励显示合一处理
                List<int> ltItem = new List<int>();
                if (aData.unLockLowSpBuff != null)
                    ltItem.AddRange(aData.unLockLowSpBuff);
                if (aData.unLockHSpBuff != null)
                    ltItem.AddRange(aData.unLockHSpBuff);
                aHotHeng.SetData(Singleton<GameRunTimeData>.Instance.GetLanguageData(30052), ltItem);

                m_ltHotFixHeng.Add(aHotHeng);
            }

            // The layout refresh is deferred by a short delay instead of running here. That way it
            // happens after the rows and cells loaded above are in the hierarchy.
            AddDelayTimeEvent(test, 0.01f);
        }

        void test(object a)
        {
            //执行一次无法刷新排版，所以主动再刷新一次
            m_aContent.GetComponent<VerticalLayoutGroup>().enabled = false;
            m_aContent.GetComponent<VerticalLayoutGroup>().enabled = true;
        }

        /// <summary>
        /// Click handler for the background button bound in InitLoadSucceeObj.
        /// </summary>
        void OnReward_ImageBGClick()
        {
            Close();
        }

        /// <summary>
        /// Puts the window on the menu level and resolves its prefab path from this window's key.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixcustomsclearancerewardui");
        }
    }

    /// <summary>
    /// Single-text cell that shows a GuaiWu name passed in by the caller.
    /// </summary>
    public class HotFixGuaiWuItem : HotFixUICom
    {
        public Text m_aItem_GuaiWuText;
        public void SetData(string sGuaiwuName)
        {
            m_aItem_GuaiWuText.text = sGuaiwuName;
        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aItem_GuaiWuText = Find("Item_GuaiWuText").GetComponent<Text>();
        }
        public HotFixGuaiWuItem(Transform aTrans) : base(aTrans)
        { }
    }
    /// <summary>
    /// One Heng row: a title plus one HengItem cell for each SN that resolves in any of four design
    /// tables.
    /// </summary>
    public class HotFixHeng : HotFixUICom
    {
        public Text m_aHeng_Text;
        public GameObject m_aHengContent;
        /// <summary>
        /// Holds the cells this row spawned. HotFixCustomsClearanceReward destroys them through
        /// this list before destroying the row itself.
        /// </summary>
        public List<HotFixHengItem> m_ltHotFixHengItem = new List<HotFixHengItem>();

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aHeng_Text = Find("Heng_Text").GetComponent<Text>();
            m_aHengContent = Find("HengContent").gameObject;
        }

        /// <summary>
        /// Each SN is looked up in order in the item, skill, buff and enemy tables, and the first
        /// table that has it decides the icon, frame, name and count. An SN found in none of them
        /// produces no cell, so m_ltHotFixHengItem can be shorter than ltSN. When ltNum is given,
        /// it is read at the same index as ltSN.
        /// </summary>
        public void SetData(string sName, List<int> ltSN, List<int> ltNum = null)
        {
            m_aHeng_Text.text = sName;
            for (int i = 0; i < ltSN.Count; i++)
            {
                ItemData aItemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.T_GameItemData, ltSN[i]);
                if (aItemData != null)
                {
                    GameObject aItem = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/HengItem.prefab", m_aHengContent.transform);
                    HotFixHengItem aCell = new HotFixHengItem(aItem.transform);
                    // The frame sprite path comes from the item's quality.
                    string sKuangPath = MyTools.GetKuangPathByQua(aItemData.m_eQuality);
                    // Items keep the default bHide of false, so their HengItemHide object stays
                    // active, unlike every other kind of cell below.
                    aCell.SetData(aItemData.IconPath, ltNum[i], sKuangPath, aItemData.m_strItemName);
                    m_ltHotFixHengItem.Add(aCell);
                    continue;
                }
                SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.T_GameSkillData, ltSN[i]);
                // With a count list, a skill shows its own count from ltNum. Without one, the next
                // branch shows it with 1.
                if (aSkillData != null && ltNum != null)
                {
                    GameObject aItem = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/HengItem.prefab", m_aHengContent.transform);
                    HotFixHengItem aCell = new HotFixHengItem(aItem.transform);
                    string sKuangPath = MyTools.GetKuangPathByQua(aSkillData.m_eQuality);
                    aCell.SetData(aSkillData.SkillIconPath, ltNum[i], sKuangPath, aSkillData.m_strSkillName, true);
                    m_ltHotFixHengItem.Add(aCell);
                    continue;
                }
                if (aSkillData != null)
                {
                    GameObject aItem = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/HengItem.prefab", m_aHengContent.transform);
                    HotFixHengItem aCell = new HotFixHengItem(aItem.transform);
                    string sKuangPath = MyTools.GetKuangPathByQua(aSkillData.m_eQuality);
                    aCell.SetData(aSkillData.SkillIconPath, 1, sKuangPath, aSkillData.m_strSkillName, true);
                    m_ltHotFixHengItem.Add(aCell);
                    continue;
                }
                // Buff cells always show a count of 1.
                BuffDataBase aBuffData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<BuffDataBase>(T_DesignData.T_DesignBuffData, ltSN[i]);
                if (aBuffData != null)
                {
                    GameObject aItem = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/HengItem.prefab", m_aHengContent.transform);
                    HotFixHengItem aCell = new HotFixHengItem(aItem.transform);
                    string sKuangPath = MyTools.GetKuangPathByQua(aBuffData.m_eQuality);
                    aCell.SetData(aBuffData.IconPath, 1, sKuangPath, aBuffData.m_strBuffName, true);
                    m_ltHotFixHengItem.Add(aCell);
                    continue;
                }
                DesignEnemyPawnData aEnemyData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.T_DesignEnemyPawnData, ltSN[i]);
                if (aEnemyData != null)
                {
                    GameObject aItem = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/HengItem.prefab", m_aHengContent.transform);
                    HotFixHengItem aCell = new HotFixHengItem(aItem.transform);
                    // Enemy cells always use the Green frame and an empty icon path, with a count
                    // of 1.
                    string sKuangPath = MyTools.GetKuangPathByQua(T_Quality.T_Quality_Green);
                    aCell.SetData("", 1, sKuangPath, aEnemyData.m_strItemName, true);
                    m_ltHotFixHengItem.Add(aCell);
                    continue;
                }


            }
        }

        public HotFixHeng(Transform aTrans) : base(aTrans)
        {

        }
    }
    /// <summary>
    /// One cell in a Heng row, showing an icon, a count, a quality frame and a name.
    /// </summary>
    public class HotFixHengItem : HotFixUICom
    {
        public Image m_aHengItemImage;
        public Text m_aHengItemTextNum;
        public Image aHengItemKuang;
        /// <summary>
        /// HengItemHide
        /// </summary>
        public GameObject aHengItemHide;
        public Text aHengItemName;
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aHengItemImage = Find("HengItemImage").GetComponent<Image>();
            m_aHengItemTextNum = Find("HengItemTextNum").GetComponent<Text>();
            aHengItemKuang = Find("HengItemKuang").GetComponent<Image>();
            aHengItemHide = Find("HengItemHide").gameObject;
            aHengItemName = Find("HengItemName").GetComponent<Text>();
        }

        /// <summary>
        /// bHide true deactivates HengItemHide and false keeps it active. Example: SetData(path, 3,
        /// frame, name) shows "3" with HengItemHide visible.
        /// </summary>
        public void SetData(string sImagePath, int nNum, string sKuangPath, string sName, bool bHide = false)
        {
            m_aHengItemImage.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sImagePath);
            m_aHengItemTextNum.text = nNum.ToString();
            aHengItemKuang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sKuangPath);
            aHengItemName.text = sName;
            aHengItemHide.SetActive(!bHide);
        }

        public HotFixHengItem(Transform aTrans) : base(aTrans)
        {
        }
    }
    /// <summary>
    /// Level-list cell keyed by nSN. ScrollCellContent copies a ChuangGuanLvData into it and calls
    /// SetData, which fills the labels, the Baoxiang button state and the GuaiWu model.
    /// </summary>
    public class HotFixLevelLvItem : HotFixUICom
    {
        /// <summary>
        /// Raised with nSN when the XiangQingUI button is clicked. The owner subscribes to it, and
        /// with no handler the click does nothing.
        /// </summary>
        public Action<int> OnItem_ButtonOpenXiangQingUIClickEvent = null;
        /// <summary>
        /// Raised with nSN and this cell when the Baoxiang button is clicked, so the handler can
        /// update this same cell afterwards.
        /// </summary>
        public Action<int, HotFixLevelLvItem> OnItem_ButtonBaoxiangClickEvent = null;
        public int nSN;
        public int nIdx;
        public Text m_aItem_TextShiJie;
        public Text m_aItem_TextCeng;
        public GameObject m_aGuaiWu_Content;
        public GameObject m_aItem_GuaiWu;
        public Button m_aItem_ButtonOpenXiangQingUI;
        /// <summary>
        /// 分割行
        /// </summary>
        public GameObject aItem_ImageFenGe;
        /// <summary>
        /// 宝箱按钮
        /// </summary>
        public Button aItem_ButtonBaoxiang;
        /// <summary>
        /// Copied from the data in ScrollCellContent and read in SetData to show or hide
        /// Item_ImageFenGe.
        /// </summary>
        bool bMaxCeng = false;
        /// <summary>
        /// Sets the Baoxiang button's interactability in SetData, though BaoxiangShake may then
        /// force it off based on save data.
        /// </summary>
        public bool bReceive = false;
        public int nShiJie = 0;
        /// <summary>
        /// The GuaiWu model instance currently under m_aItem_GuaiWu. It is kept so the next SetData
        /// can destroy it.
        /// </summary>
        public GameObject aGuaiWuItem = null;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aItem_TextShiJie = Find("Item_TextShiJie").GetComponent<Text>();
            m_aItem_TextCeng = Find("Item_TextCeng").GetComponent<Text>();
            m_aItem_GuaiWu = Find("Item_GuaiWu").gameObject;
            m_aItem_ButtonOpenXiangQingUI = Find("Item_ButtonOpenXiangQingUI").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aItem_ButtonOpenXiangQingUI, OnItem_ButtonOpenXiangQingUIClick);
            aItem_ImageFenGe = Find("Item_ImageFenGe").gameObject;
            aItem_ButtonBaoxiang = Find("Item_ButtonBaoxiang").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aItem_ButtonBaoxiang, OnItem_ButtonBaoxiangClick);
        }
        void OnItem_ButtonBaoxiangClick()
        {
            OnItem_ButtonBaoxiangClickEvent?.Invoke(nSN, this);
        }
        void OnItem_ButtonOpenXiangQingUIClick()
        {
            OnItem_ButtonOpenXiangQingUIClickEvent?.Invoke(nSN);
        }

        /// <summary>
        /// bMaxCeng, bReceive and nSN must be set before this runs, as ScrollCellContent does. The
        /// order inside also matters: BaoxiangShake runs after the interactable assignment and can
        /// override it.
        /// </summary>
        public void SetData(int nShiJie, int nCeng)
        {
            this.nShiJie = nShiJie;
            m_aItem_TextShiJie.text = string.Format("第{0}世界", nShiJie);
            m_aItem_TextCeng.text = string.Format("第{0}层", nCeng);
            aItem_ImageFenGe.SetActive(bMaxCeng);
            aItem_ButtonBaoxiang.interactable = !bReceive;


            //设置宝箱动画
            BaoxiangShake();
            // The previous model is destroyed first so that repeated SetData calls do not stack
            // models under the same parent.
            if (null != aGuaiWuItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aGuaiWuItem.transform);
                aGuaiWuItem = null;
            }
            List<DesignChuangguanLvData> aData = Singleton<GameRunTimeData>.Instance.m_ltDesignChuangguanLvData;
            // Scans the design list for the row whose m_nSN equals nSN, fetches that row again by
            // SN, and stops at the first match. With no match, no model is spawned.
            for (int i = 0; i < aData.Count; i++)
            {
                if (aData[i].m_nSN == nSN)
                {
                    DesignChuangguanLvData aItemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignChuangguanLvData>(T_DesignData.T_DesignChuangguanLvData, aData[i].m_nSN);
                    if (aItemData.ltGuaiWuSN != null && aItemData.ltGuaiWuSN.Count > 0)
                    {
                        // Only the first GuaiWu SN of the level is shown. Its model is loaded from
                        // the enemy's strUIAni path and placed at the parent's origin with unit
                        // scale.
                        int nGuaiwuSn = aItemData.ltGuaiWuSN[0];
                        DesignEnemyPawnData aNenemyPawnData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.T_DesignEnemyPawnData, nGuaiwuSn);
                        aGuaiWuItem = Singleton<ResouceLoadManager>.Instance.LoadObj(aNenemyPawnData.strUIAni, m_aItem_GuaiWu.transform);
                        aGuaiWuItem.transform.localPosition = Vector3.zero;
                        aGuaiWuItem.transform.localScale = Vector3.one;
                    }
                    return;
                }
            }


        }
        /// <summary>
        /// Sets the Baoxiang tween from save progress. If the reward for nSN was already received,
        /// the tween stops, the rotation resets and the button is disabled. Otherwise the tween
        /// plays only when the saved maximum is strictly past this level. Example: a saved max of
        /// world 2, floor 5 plays for levels 2-3 and 1-9 but stops for 2-5 and 3-1.
        /// </summary>
        private void BaoxiangShake()
        {
            ChuangguanLv aData = Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv;
            if (aData.ltReceiveRewardData.Contains(nSN))
            {
                aItem_ButtonBaoxiang.gameObject.GetComponent<TweenPlayer>().Stop();
                // Rotation is set to identity so the button is shown upright once the tween is
                // stopped.
                aItem_ButtonBaoxiang.transform.localRotation = Quaternion.identity;
                aItem_ButtonBaoxiang.interactable = false;
            }
            else
            {
                DesignChuangguanLvData aItemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignChuangguanLvData>(T_DesignData.T_DesignChuangguanLvData, nSN);
                // With no design data for nSN, the tween stops and the button keeps the
                // interactability SetData gave it.
                if (aItemData == null)
                {
                    aItem_ButtonBaoxiang.gameObject.GetComponent<TweenPlayer>().Stop();
                    return;
                }
                // World is compared first, then floor within the same world. An equal pair does
                // not count as past.
                if (aData.nMaxMainLv > aItemData.nMainLv || (aData.nMaxMainLv == aItemData.nMainLv && aData.nMaxLv > aItemData.nLv))
                {
                    aItem_ButtonBaoxiang.gameObject.GetComponent<TweenPlayer>().Play();
                    return;
                }
                else
                {
                    aItem_ButtonBaoxiang.gameObject.GetComponent<TweenPlayer>().Stop();
                }
            }
        }
        public HotFixLevelLvItem(Transform aTrans) : base(aTrans)
        { }
        ChuangGuanLvData aChuangGuanLvData;
        /// <summary>
        /// a must be a ChuangGuanLvData, and idx is stored as nIdx. The fields are copied before
        /// SetData because SetData reads them.
        /// </summary>
        public void ScrollCellContent(object a, int idx)
        {
            aChuangGuanLvData = a as ChuangGuanLvData;
            nSN = aChuangGuanLvData.nSN;
            nIdx = idx;
            bMaxCeng = aChuangGuanLvData.bMaxCeng;
            bReceive = aChuangGuanLvData.bReceive;

            SetData(aChuangGuanLvData.nFirstlv, aChuangGuanLvData.nSecondlv);
        }
    }

    /// <summary>
    /// Shu row: a title plus one ShuItem cell per string.
    /// </summary>
    public class HotFixShu : HotFixUICom
    {
        public Text m_aShu_Text;
        public GameObject m_aShuContent;
        public List<HotFixShuItem> m_ltHotFixShuItem = new List<HotFixShuItem>();
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aShu_Text = Find("Shu_Text").GetComponent<Text>();
            m_aShuContent = Find("ShuContent").gameObject;
        }

        /// <summary>
        /// A cell is created for every string in ltS, empty strings included. An empty list leaves
        /// only the title.
        /// </summary>
        public void SetData(string sName, List<string> ltS)
        {
            m_aShu_Text.text = sName;
            for (int i = 0; i < ltS.Count; i++)
            {
                GameObject aItem = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/ShuItem.prefab", m_aShuContent.transform);
                HotFixShuItem aCell = new HotFixShuItem(aItem.transform);
                aCell.SetData(ltS[i]);
            }
        }

        public HotFixShu(Transform aTrans) : base(aTrans)
        {

        }
    }
    public class HotFixShuItem : HotFixUICom
    {
        public Text m_aShuItemText;
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aShuItemText = Find("ShuItemText").GetComponent<Text>();
        }

        public void SetData(string s)
        {
            m_aShuItemText.text = s;
        }
        public HotFixShuItem(Transform sTrans) : base(sTrans)
        { }
    }

    /// <summary>
    /// Badge whose number text can be shown or hidden.
    /// </summary>
    public class HotFixCommonRedPointItem : HotFixUICom
    {
        /// <summary>
        /// /Num 
        /// </summary>
        public Text aItem_Num;
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aItem_Num = Find("Item_Num").GetComponent<Text>();
        }
        /// <summary>
        /// The text is written even when bNeedNum hides it.
        /// </summary>
        public void SetData(string strNum, bool bNeedNum)
        {
            aItem_Num.gameObject.SetActive(bNeedNum);
            aItem_Num.text = strNum;
        }

        public HotFixCommonRedPointItem(Transform aTrans) : base(aTrans)
        {
        }
    }

    /// <summary>
    /// Reward cell used by HotFixCommonRewardUILogic, showing an icon, a quality frame, a
    /// quality-styled name and a count.
    /// </summary>
    public class HotFixCommonRewardItem : HotFixUICom
    {
        /// <summary>
        /// /Item_Icon 
        /// </summary>
        private Image aItem_Icon;
        /// <summary>
        /// /Item_Kuang 
        /// </summary>
        private Image aItem_Kuang;
        /// <summary>
        /// /Item_Name 
        /// </summary>
        private Text aItem_Name;
        /// <summary>
        /// /Item_Num 
        /// </summary>
        private Text aItem_Num;

        /// <summary>
        /// sn is resolved in order against the item, player pawn and skill tables, and the first
        /// match supplies the icon, the frame suffix and the name. If nothing matches, the icon
        /// path stays empty, the frame path keeps only its prefix, and the name text is left as it
        /// was.
        /// </summary>
        public void SetData(int sn, int num)
        {
            string sIconPath = "";
            // The suffix from GetQua is appended to this atlas path, so each listed quality
            // selects a sprite named Kuang_ followed by a number.
            string sKuangPath = "Assets/Art/pgbundle/Altas/package_enduinew/HotFix_endui.spriteatlas:Kuang_";
            ItemData aItem = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.T_GameItemData, sn);
            if (aItem != null)
            {
                sIconPath = aItem.IconPath;
                sKuangPath += GetQua(aItem.m_eQuality);
                // The name comes from the language table by nShowNameID and is passed through
                // MyTools.GetQualityString together with the quality.
                aItem_Name.text = MyTools.GetQualityString(aItem.m_eQuality, Singleton<GameRunTimeData>.Instance.GetLanguageData(aItem.nShowNameID));
            }
            else
            {
                DesignPlayerPawnData aRole = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.T_DesignPlayerPawnData, sn);
                if(aRole != null)
                {
                    sIconPath = aRole.m_aStrIcon;
                    sKuangPath += GetQua(aRole.m_eQuality);
                    aItem_Name.text = MyTools.GetQualityString(aRole.m_eQuality, Singleton<GameRunTimeData>.Instance.GetLanguageData(aRole.nShowNameID));
                }else
                {
                    SkillData aSkill = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.T_GameSkillData, sn);
                    if (aSkill != null)
                    {
                        sIconPath = aSkill.SkillIconPath;
                        sKuangPath += GetQua(aSkill.m_eQuality);
                        aItem_Name.text = MyTools.GetQualityString(aSkill.m_eQuality, Singleton<GameRunTimeData>.Instance.GetLanguageData(aSkill.nShowNameID));
                    }
                }

            }
            aItem_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sIconPath);
            aItem_Kuang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sKuangPath);
            aItem_Num.text = num.ToString();
        }

        /// <summary>
        /// Maps the four listed qualities to their enum value plus one, as text. For example, a
        /// quality whose underlying value is 2 gives "3". Any other quality gives "", which leaves
        /// the bare Kuang_ prefix.
        /// </summary>
        string GetQua(T_Quality eQua)
        {
            switch (eQua)
            {
                case T_Quality.T_Quality_White:
                    return ((int)T_Quality.T_Quality_White + 1).ToString();
                case T_Quality.T_Quality_Green:
                    return ((int)T_Quality.T_Quality_Green + 1).ToString();
                case T_Quality.T_Quality_Bule:
                    return ((int)T_Quality.T_Quality_Bule + 1).ToString();
                case T_Quality.T_Quality_Purple:
                    return ((int)T_Quality.T_Quality_Purple + 1).ToString();
                default:
                    return "";
            }
        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aItem_Icon = Find("Item_Icon").GetComponent<Image>();
            aItem_Kuang = Find("Item_Kuang").GetComponent<Image>();
            aItem_Name = Find("Item_Name").GetComponent<Text>();
            aItem_Num = Find("Item_Num").GetComponent<Text>();
        }

        public HotFixCommonRewardItem(Transform aTrans) : base(aTrans)
        {
        }
    }
    /// <summary>
    /// Generic reward window. SetData stores the list and the title, OnUIOpen builds one
    /// HotFixCommonRewardItem per entry under Reward_List, and Close destroys those cells.
    /// </summary>
    public class HotFixCommonRewardUILogic : HotFixUIBase
    {
        /// <summary>
        /// /Reward_ButtonBack 
        /// </summary>
        public Button aReward_ButtonBack;
        /// <summary>
        /// /Reward_List 
        /// </summary>
        public Transform aReward_List;
        public Text m_aTitle;

        /// <summary>
        /// Cells spawned by the last DevInit. The list is emptied both on Close and at the start of
        /// DevInit.
        /// </summary>
        public List<HotFixCommonRewardItem> ltHotFixCommonRewardItem = new List<HotFixCommonRewardItem>();

        /// <summary>
        /// Holds the caller's list itself rather than a copy, so the Sort in DevInit reorders the
        /// caller's list too.
        /// </summary>
        private List<CommonItemClass> ltReward = new List<CommonItemClass>();
        private string strname;
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aReward_ButtonBack = Find("Reward_ButtonBack").GetComponent<Button>();
            m_aTitle = Find("TitleText").GetComponent<Text>();
            HotFixTools.ButtonAddListener(aReward_ButtonBack, OnReward_ButtonBackClick);
            aReward_List = Find("Reward_List");
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }

        /// <summary>
        /// Must be called before the window opens, because DevInit reads both values during
        /// OnUIOpen. Without this call strname stays null and no cells appear.
        /// </summary>
        public void SetData(List<CommonItemClass> _ltReward,string strTitleName)
        {
            ltReward = _ltReward;
            strname = strTitleName;
        }

        void DevInit()
        {
            m_aTitle.text = strname;
            // Leftover cells are destroyed first in case the window opens again without a Close in
            // between.
            for (int i = 0; i < ltHotFixCommonRewardItem.Count; i++)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(ltHotFixCommonRewardItem[i].m_aObj);
            }
            ltHotFixCommonRewardItem.Clear();

            // Entries are ordered by HotFixTools.SortCommonItem before cells are created, so the
            // display order follows that comparer rather than the order the caller gave.
            ltReward.Sort(HotFixTools.SortCommonItem);
            for (int i =0;i<ltReward.Count;i++)
            {
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(HotFixPublicConst.Common_Reward_ItemPath, aReward_List);
                HotFixCommonRewardItem aItem = new HotFixCommonRewardItem(aObj.transform);
                // num is cast to int for the cell's count.
                aItem.SetData(ltReward[i].sn, (int)ltReward[i].num);
                ltHotFixCommonRewardItem.Add(aItem);
            }
        }

        void OnReward_ButtonBackClick()
        {
            Close();
        }

        /// <summary>
        /// After the base Close, every spawned cell is destroyed and the list is cleared, so the
        /// next opening starts empty.
        /// </summary>
        public override void Close()
        {
            base.Close();
            for (int i =0;i<ltHotFixCommonRewardItem.Count;i++)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(ltHotFixCommonRewardItem[i].m_aObj);
            }
            ltHotFixCommonRewardItem.Clear();
        }

        /// <summary>
        /// Uses the same menu level as the clearance reward window, with this window's own path
        /// key.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixCommonreward");
        }
    }
}
