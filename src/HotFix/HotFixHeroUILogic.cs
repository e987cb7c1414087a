/*
 * Drives a hero screen with a looping scroll of hero cards and a detail panel for the current
 * hero. On open, a zero-delay event runs DevInit, which builds and sorts HeroCardData from all
 * hero design data, fills the scroll, selects the first card and renders the panel via
 * InitRightData. Card clicks update m_nCurSN and m_aCurSelectHeroItem and re-render; cell wrappers
 * live in mapLoopItem keyed by cell name. Deploy sends HeroSetUse_C2S and upgrade opens a shared
 * popup; server replies, registered in AddListener, update GameData and refresh the screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections.Generic;

using NetEngine;
using Proto.HotFix;

namespace HotFix
{
    /// <summary>
    /// One entry per hero in the scroll: nSN keys into the hero design data and bUnLock records
    /// whether GameData owns the hero, which the sort uses to rank owned heroes first.
    /// </summary>
    public class HeroCardData
    {
        public int nSN;
        public bool bUnLock;
        public bool bEmpty = false;
    }


    public class HotFixHeroUILogic : HotFixUIBase
    {
        /// <summary>
        /// Hero last passed to SetHeroUp; the deploy and upgrade buttons read its m_nSN, so they
        /// act on whatever hero the panel last rendered.
        /// </summary>
        private DesignPlayerPawnData aHeroData;
        public HotFixHeroStoryUI m_aHotFixHeroStoryUI; 


        private Button m_aTop_Back;
        private Text m_aJinBi_Num;
        public LoopScrollRect m_aLoopScrollHeroCard;
        private Text m_aRight_Hero_Name;

        private Button m_aRight_Hero_Details;
        public GameObject m_aAttribute_Details;
        public GameObject m_aTalent_Group;
        /// <summary>
        /// SN of the hero on the right panel, set from the first sorted card in DevInit and from
        /// card clicks; it must be a key of m_aAllHeroData, which InitRightData indexes directly.
        /// </summary>
        public int m_nCurSN = 0;
        /// <summary>
        /// Card whose button group is shown; assigned on click and by each card's init callback,
        /// and its buttons are hidden on drag, on opening details and on close.
        /// </summary>
        private HotFixLoopHeroItem m_aCurSelectHeroItem;

        private Toggle m_aToggle_ShuXing;
        private GameObject m_aRight_Attribute;
        private GameObject aShuXing_LanTiao;
        private Toggle m_aToggle_TianFu;
        private GameObject m_aRight_Hero_Talent;
        private GameObject aTianFu_LanTiao;
        private Toggle m_aToggle_Story;
        private GameObject m_aRight_Story;
        private GameObject aStory_LanTiao;
        private Image m_aHero_Icon;
        private Text m_aCurHero_CardNumber;
        private Slider m_aCurHero_NumSlider;
        private Text m_aCurSkill_ShengJiNeedGold;
        private Button m_aCurHero_ButtonShengJi;
        private Button m_aCurHero_ButtonShangZhen;
        public Text m_aStory_Text;
        /// <summary>
        /// Sorted cards handed to the scroll; index 0 becomes the default hero after a refresh and
        /// the fallback in the upgrade check when no card is selected.
        /// </summary>
        private List<HeroCardData> m_ltCurShowHeroCardData = new List<HeroCardData>();

        /// <summary>
        /// Affordability flags and costs cached by SetHeroUp and forwarded by the upgrade button;
        /// SetHeroUp sets a flag to true when owned exp or gold covers the cost.
        /// </summary>
        bool bItem = false;
        bool bGold = false;
        float fNeedItem = 0;
        float fNeedGold = 0;
        private Transform aRight_Hero_NextLevel;
        public Text aCurHero_TextShangZhen;
        public HotFixCommonUpUILogic aHotFixCommonUpUILogic;
        public Image aMid_Hero_Image;
        public List<GameObject> ltHeroAttItem = new List<GameObject>();
        public List<GameObject> ltHeroTalent = new List<GameObject>();
        public GameObject aCurHero_ImageYiShangZhen;
        /// <summary>
        /// Atlas sprite paths for talent icons: sSuo for talents above the hero's level, sJieSuo
        /// for talents already reached.
        /// </summary>
        private string sSuo = "Assets/Art/pgbundle/Altas/package_altascommone1new/newCommone_1.spriteatlas:suo";
        private string sJieSuo = "Assets/Art/pgbundle/Altas/package_altascommone2_copywutou/wutou.spriteatlas:tu_biao 1";
        /// <summary>
        /// Wrapper per live scroll cell keyed by the cell GameObject's name, so fill callbacks that
        /// only get a Transform can reach it; entries are added or replaced on cell creation and
        /// removed on deletion.
        /// </summary>
        private Dictionary<string, HotFixLoopHeroItem> mapLoopItem = new Dictionary<string, HotFixLoopHeroItem>();
        public Action OnHotFixHeroUICloseEvent = null;
        /// <summary>
        /// Caches every widget by child name, wires listeners and creates the story and upgrade
        /// sub-UIs; DevInit and the click handlers read these fields, so this has to run first.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aHotFixHeroStoryUI = new HotFixHeroStoryUI();
            m_aHotFixHeroStoryUI.Init();
            m_aTop_Back = Find("Top_Back").GetComponent<Button>();
            m_aTop_Back.onClick.AddListener(OnTop_BackClick);
            m_aJinBi_Num = Find("JinBi_Num").GetComponent<Text>();
            m_aLoopScrollHeroCard = Find("LoopScroll").GetComponent<LoopScrollRect>();
            // Any value-changed listeners are dropped; a drag start instead hides the selected
            // card's buttons through OnBeginDragEvent.
            m_aLoopScrollHeroCard.onValueChanged.RemoveAllListeners();
            m_aLoopScrollHeroCard.OnBeginDragEvent = OnBeginDragEvent;
            m_aRight_Hero_Name = Find("Right_Hero_Name").GetComponent<Text>();
            m_aRight_Hero_Details = Find("Right_Hero_Details").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aRight_Hero_Details, OnRight_Hero_DetailsClick);
            m_aAttribute_Details = Find("Attribute_Details").gameObject;
            m_aTalent_Group = Find("Talent_Group").gameObject;

            m_aToggle_ShuXing = Find("Toggle_ShuXing").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aToggle_ShuXing, OnToggle_ShuXingValueToggle);

            m_aRight_Attribute = Find("Right_Attribute").gameObject;
            aShuXing_LanTiao = Find("ShuXing_LanTiao").gameObject;

            m_aToggle_TianFu = Find("Toggle_TianFu").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aToggle_TianFu, OnToggle_TianFuValueChanged);

            m_aRight_Hero_Talent = Find("Right_Hero_Talent").gameObject;
            aTianFu_LanTiao = Find("TianFu_LanTiao").gameObject;

            m_aToggle_Story = Find("Toggle_Story").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aToggle_Story, OnToggle_StoryValueChanged);

            m_aRight_Story = Find("Right_Story").gameObject;
            aStory_LanTiao = Find("Story_LanTiao").gameObject;

            m_aHero_Icon = Find("Hero_Icon").GetComponent<Image>();
            m_aCurHero_CardNumber = Find("CurHero_CardNumber").GetComponent<Text>();
            m_aCurHero_NumSlider = Find("CurHero_NumSlider").GetComponent<Slider>();
            m_aCurSkill_ShengJiNeedGold = Find("CurSkill_ShengJiNeedGold").GetComponent<Text>();
            m_aCurHero_ButtonShengJi = Find("CurHero_ButtonShengJi").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aCurHero_ButtonShengJi, OnCurHero_ButtonShengJiClick);
            m_aCurHero_ButtonShangZhen = Find("CurHero_ButtonShangZhen").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aCurHero_ButtonShangZhen, OnCurHero_ButtonShangZhenClick);

            m_aStory_Text = Find("Story_Text").GetComponent<Text>();
            aRight_Hero_NextLevel = Find("Right_Hero_NextLevel");
            aCurHero_TextShangZhen = Find("CurHero_TextShangZhen").GetComponent<Text>();

            aHotFixCommonUpUILogic = new HotFixCommonUpUILogic();
            aHotFixCommonUpUILogic.Init();


            aMid_Hero_Image = Find("Mid_Hero_Image").GetComponent<Image>();
            aCurHero_ImageYiShangZhen = Find("CurHero_ImageYiShangZhen").gameObject;
        }
        /// <summary>
        /// Uses aHeroData's SN, the hero last rendered on the panel.
        /// </summary>
        private void OnCurHero_ButtonShangZhenClick()
        {
            OnGroupBtn_ShangZhenClickEvent(aHeroData.m_nSN);
        }
        /// <summary>
        /// Passes on the flags and costs that SetHeroUp cached for the rendered hero.
        /// </summary>
        private void OnCurHero_ButtonShengJiClick()
        {
            OnGroupBtn_ShengJiClickEvent(aHeroData.m_nSN, bItem, bGold, fNeedItem, fNeedGold);
        }

        /// <summary>
        /// Each tab toggle shows or hides its panel and its bar together, so both always match the
        /// toggle state.
        /// </summary>
        private void OnToggle_StoryValueChanged(bool arg0)
        {
            m_aRight_Story.SetActive(arg0);
            aStory_LanTiao.SetActive(arg0);
        }

        private void OnToggle_TianFuValueChanged(bool arg0)
        {
            m_aRight_Hero_Talent.SetActive(arg0);
            aTianFu_LanTiao.SetActive(arg0);
        }

        private void OnToggle_ShuXingValueToggle(bool arg0)
        {
            m_aRight_Attribute.SetActive(arg0);
            aShuXing_LanTiao.SetActive(arg0);
        }

        /// <summary>
        /// Hides the selected card's buttons before opening the story popup for m_nCurSN.
        /// </summary>
        private void OnRight_Hero_DetailsClick()
        {
            if(m_aCurSelectHeroItem != null) m_aCurSelectHeroItem.m_aHero_GroupBtn.SetActive(false);
            m_aHotFixHeroStoryUI.Open();
            m_aHotFixHeroStoryUI.SetData(m_nCurSN);
        }
        

        private void OnBeginDragEvent(bool arg0)
        {
            if (m_aCurSelectHeroItem != null)
            {
                m_aCurSelectHeroItem.m_aHero_GroupBtn.SetActive(false);
            }
        }

        /// <summary>
        /// Full refresh: gold text, card data rebuilt and sorted, scroll refilled from scratch,
        /// then the panel rendered for the first card.
        /// </summary>
        private void DevInit()
        {
            m_aJinBi_Num.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);

            InitCurShowHeroCardData();
            SetLoopScrollData(m_ltCurShowHeroCardData, true);

            // Because the sort puts SelectHeroSN first whenever it is in the list, the panel opens
            // on the deployed hero; indexing 0 needs at least one entry in m_aAllHeroData.
            m_nCurSN = m_ltCurShowHeroCardData[0].nSN;
            InitRightData();
            
        }

        /// <summary>
        /// Renders the right panel for m_nCurSN in a fixed order: name, icon, deploy and upgrade
        /// area, attribute rows, talent rows and the large portrait.
        /// </summary>
        private void InitRightData()
        {
            DesignPlayerPawnData aHeroData = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[m_nCurSN];
            m_aRight_Hero_Name.text = aHeroData.m_strItemName;

            // Before any card has been selected, the icon comes from the saved selected hero
            // instead of m_nCurSN.
            if(m_aCurSelectHeroItem != null)
            {
                m_aHero_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.hero, m_nCurSN).m_aStrIcon);
            }
            else
            {
                m_aHero_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.hero, Singleton<GameData>.Instance.m_aSaveData.nSelectHeroSN).m_aStrIcon);
            }
            SetHeroUp(aHeroData);
           SetAttributeData(aHeroData);
           SetTalentData(aHeroData);
            SetNextLvUpData(aHeroData);
            SetHeroVerticalDrawing(aHeroData.strBigIcon);
        }

        /// <summary>
        /// Loads the large portrait and tints it black when the hero isn't owned; since Image color
        /// multiplies the sprite, black yields a solid dark shape and white shows it normally.
        /// </summary>
        private void SetHeroVerticalDrawing(string sMoneyImagePath)
        {
            aMid_Hero_Image.sprite = Singleton<ResouceLoadManager>.Instance.LoadNoInstance<Sprite>(sMoneyImagePath);
            if( !Singleton<GameData>.Instance.HaveHero(m_nCurSN) ) aMid_Hero_Image.color = Color.black;
            else aMid_Hero_Image.color = Color.white;
        }

        /// <summary>
        /// The hero is stored before the ltUpItem check, so a hero without ltUpItem still becomes
        /// the button target, while the early return leaves the deploy and progress widgets as they
        /// were last set.
        /// </summary>
        private void SetHeroUp(DesignPlayerPawnData aHeroData)
        {
            this.aHeroData = aHeroData;

            HeroSaveData aHeroSaveData = Singleton<GameData>.Instance.GetHeroBySN(aHeroData.m_nSN);
            if (aHeroData.ltUpItem == null)
            {
                return;
            }

            int nNeedItem = 0;
            int nNeedGod = 0;
            // The deploy button is hidden and the deployed badge shown only when this hero equals
            // SelectHeroSN.
            if (aHeroData.m_nSN == Singleton<GameData>.Instance.SelectHeroSN)
            {
                m_aCurHero_ButtonShangZhen.gameObject.SetActive(false);
                aCurHero_ImageYiShangZhen.SetActive(true);
            }
            else {
                m_aCurHero_ButtonShangZhen.gameObject.SetActive(true);
                aCurHero_ImageYiShangZhen.SetActive(false);
            }
            // Sets the icon from the deployed hero's SN, replacing the one InitRightData picked.
            m_aHero_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.hero, Singleton<GameData>.Instance.m_aSaveData.nSelectHeroSN).m_aStrIcon);
            // The leading spaces indent the story's first line.
            m_aStory_Text.text = "    " + aHeroData.ltStory;

            // Three progress states: no save data shows the fixed locked text with a full bar,
            // level 9 shows max with a full bar, and otherwise the bar shows exp against the next
            // level's item cost.
            if (aHeroSaveData == null)
            {
                m_aCurHero_CardNumber.text = "未解锁";
                m_aCurHero_NumSlider.value = 1;
            }
            else if (aHeroSaveData.nLv == 9)
            {
                m_aCurHero_CardNumber.text = "max";
                m_aCurHero_NumSlider.value = 1;
            }
            else {
                if (aHeroSaveData != null)
                {
                    // Costs come from the level-up table at index nLv - 1, so a level 1 hero reads
                    // entry 0 and a level 8 hero entry 7; if several entries share a type, the
                    // last one wins.
                    var lt = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltHeroLvUpNeed[aHeroSaveData.nLv - 1].ltItem;
                    for (int i = 0; i < lt.Count; i++)
                    {
                        switch (lt[i].type)
                        {
                            case T_ItemType.item:
                                nNeedItem = (int)lt[i].num;
                                break;
                            case T_ItemType.gold:
                                nNeedGod = (int)lt[i].num;
                                break;
                        }
                    }
                }
                fNeedItem = nNeedItem;

                int nNeedGold = nNeedGod;
                fNeedGold = nNeedGold;
                m_aCurSkill_ShengJiNeedGold.text = nNeedGold.ToString();
                HeroSaveData aCurHeroSaveData = Singleton<GameData>.Instance.GetHeroBySN(m_nCurSN);
                int nCurNeedItem = 0;
                if (aCurHeroSaveData != null)
                {
                    nCurNeedItem = aCurHeroSaveData.nExp;
                }
                // Example: exp 30 against an item cost of 50 gives text 30/50 and a bar of 0.6;
                // with exp 50 or more bItem becomes true.
                if (nCurNeedItem >= nNeedItem) bItem = true;
                if (Singleton<GameData>.Instance.GoldNum >= nNeedGold) bGold = true;
                m_aCurHero_CardNumber.text = nCurNeedItem + "/" + nNeedItem;
                m_aCurHero_NumSlider.value = (float)nCurNeedItem / (float)nNeedItem;
            }
        }

        private void SetNextLvUpData(DesignPlayerPawnData aHeroData)
        {
            HeroSaveData aHeroSaveData = Singleton<GameData>.Instance.GetHeroBySN(aHeroData.m_nSN);
            int nCurHeroLv = 0;
            if (aHeroSaveData != null)
            {
                nCurHeroLv = aHeroSaveData.nLv;
            }
            else
            {
                nCurHeroLv = 1;
            }

        }

        /// <summary>
        /// Destroys the previous talent rows, then builds one row per talent that has a NextDes.
        /// Talent i belongs to level i + 2, so the first talent unlocks at level 2; a row is marked
        /// reached and white when the hero's level is at least that, else locked and gray. Unowned
        /// heroes count as level 1, so all their rows are locked.
        /// </summary>
        private void SetTalentData(DesignPlayerPawnData aHeroData)
        {
            foreach (var item in ltHeroTalent)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.transform);
            }
            ltHeroTalent.Clear();

            if (aHeroData.ltHeroTalentData == null)
                return;

            HeroSaveData aHeroSaveData = Singleton<GameData>.Instance.GetHeroBySN(aHeroData.m_nSN);
            int nCurHeroLv = 1;
            if (aHeroSaveData != null)
            {
                nCurHeroLv = aHeroSaveData.nLv;
            }
            for (int i = 0; i < aHeroData.ltHeroTalentData.Count; i++)
            {
                if (aHeroData.ltHeroTalentData[i].NextDes == null)
                {
                    continue;
                }
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_lobbyui/Talent_GameObject.prefab");
                // The scale is reset because SetParent keeps the world-space transform by default,
                // which can leave the row scaled by the parent.
                aObj.transform.SetParent(m_aTalent_Group.transform);
                aObj.transform.localScale = Vector3.one;
                ltHeroTalent.Add(aObj);

                HotFixHeroTalentItem hotFixHeroAttributeItem = new HotFixHeroTalentItem(aObj.transform);
                // Example: for i = 0 with NextDes ATK and NextValue 5, the label reads Lv2 ATK+5.
                string sName = "Lv"+ (i+2) + " " +  aHeroData.ltHeroTalentData[i].NextDes + "+" + aHeroData.ltHeroTalentData[i].NextValue;
                string sImage = "";
                if (nCurHeroLv >= i + 2)
                {
                    sImage = sJieSuo;
                }
                else
                {
                    sImage = sSuo;
                }
                hotFixHeroAttributeItem.SetData(sName, sImage, nCurHeroLv >= i + 2);
            }
        }

        /// <summary>
        /// Destroys the previous attribute rows and builds new ones under m_aAttribute_Details,
        /// each filled from the hero's design data.
        /// </summary>
        private void SetAttributeData(DesignPlayerPawnData aHeroData)
        {
            foreach (var item in ltHeroAttItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.transform);
            }
            ltHeroAttItem.Clear();
            // Indexes 0 to 7 with 3 skipped give seven rows in the order HP, ATK, DEF, HPRECOVER,
            // CriRate, Interval, Range.
            for (int i = 0; i < 8; i++)
            {
                if(i==3)
                {
                    continue;
                }

                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_lobbyui/Details_.prefab");
                aObj.transform.SetParent(m_aAttribute_Details.transform);
                aObj.transform.localScale = Vector3.one;
                ltHeroAttItem.Add(aObj);

                HotFixHeroAttributeItem hotFixHeroAttributeItem = new HotFixHeroAttributeItem(aObj.transform);
                switch (i)
                {
                    case 0:
                        hotFixHeroAttributeItem.SetData(T_BaseCharacterAttribute.HP, aHeroData);
                        break;
                    case 1:
                        hotFixHeroAttributeItem.SetData(T_BaseCharacterAttribute.ATK, aHeroData);
                        break;
                    case 2:
                        hotFixHeroAttributeItem.SetData(T_BaseCharacterAttribute.DEF, aHeroData);
                        break;
                    case 4:
                        hotFixHeroAttributeItem.SetData(T_BaseCharacterAttribute.HPRECOVER, aHeroData);
                        break;
                    case 5:
                        hotFixHeroAttributeItem.SetData(T_BaseCharacterAttribute.CriRate, aHeroData);
                        break;
                    case 6:
                        hotFixHeroAttributeItem.SetData(T_BaseCharacterAttribute.Interval, aHeroData);
                        break;
                    case 7:
                        hotFixHeroAttributeItem.SetData(T_BaseCharacterAttribute.Range, aHeroData);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds one card per entry in m_aAllHeroData with its ownership state, then sorts the
        /// list in place.
        /// </summary>
        private void InitCurShowHeroCardData()
        {
            m_ltCurShowHeroCardData.Clear();

            foreach (var item in Singleton<GameRunTimeData>.Instance.m_aAllHeroData)
            {
                HeroCardData aHeroCardData = new HeroCardData();
                aHeroCardData.nSN = item.Value.m_nSN;
                aHeroCardData.bUnLock = Singleton<GameData>.Instance.HaveHero(item.Value.m_nSN);

                m_ltCurShowHeroCardData.Add(aHeroCardData);
            }
            //// 排序
            SortSkillItemData(m_ltCurShowHeroCardData);
        }

        /// <summary>
        /// 1：当前选中的冒险家永远排在最前面
        /// 2：其次解锁的高于未解锁的
        /// 3：按照SN大小排序
        /// </summary>
        /// <param name="lt"></param>
        private void SortSkillItemData(List<HeroCardData> lt)
        {
            // Equal SNs return 0, and distinct cards never do, so the order is fully decided.
            // Example: with SelectHeroSN 3, owned hero 5 and unowned hero 2, the order is 3, 5, 2.
            lt.Sort(delegate (HeroCardData a, HeroCardData b)
            {
                if (a.nSN == b.nSN) return 0;
                if (a.nSN == Singleton<GameData>.Instance.SelectHeroSN) return -1;
                if (b.nSN == Singleton<GameData>.Instance.SelectHeroSN) return 1;
                if (a.bUnLock && !b.bUnLock) return -1;
                if (!a.bUnLock && b.bUnLock) return 1;
                if (a.nSN > b.nSN) return 1;
                return -1;
            });
        }

        /// <summary>
        /// Gives the scroll the count, the data array and the fill callback, plus cell create and
        /// delete hooks that keep mapLoopItem in step. bRefill chooses RefillCells over
        /// RefreshCells, and every caller here passes true.
        /// </summary>
        private void SetLoopScrollData(List<HeroCardData> arr, bool bRefill)
        {
            m_aLoopScrollHeroCard.totalCount = arr.Count;
            m_aLoopScrollHeroCard.SetObjectsToFill(arr.ToArray(), OnSetScrollCellContent);
            m_aLoopScrollHeroCard.OnAddNewItemEvent = OnAddNewItemEvent;
            m_aLoopScrollHeroCard.OnDelItemEvent = OnDelItemEvent;
            if (bRefill)
            {
                m_aLoopScrollHeroCard.RefillCells();
            }
            else
            {
                m_aLoopScrollHeroCard.RefreshCells();
            }
        }

        /// <summary>
        /// Drops the wrapper of a removed cell, so later fills under that name find nothing until
        /// the cell is created again.
        /// </summary>
        private void OnDelItemEvent(Transform aObj)
        {
            if (mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Remove(aObj.name);
            }
        }

        /// <summary>
        /// Wraps a new cell and hooks its click and init callbacks; a name already in the map is
        /// overwritten, so each name points to the newest wrapper.
        /// </summary>
        private void OnAddNewItemEvent(GameObject aObj)
        {
            HotFixLoopHeroItem hotFixLoopHeroItem = new HotFixLoopHeroItem(aObj.transform);
            hotFixLoopHeroItem.OnHero_IconClickEvent = OnHero_IconClickEvevt;
            hotFixLoopHeroItem.OnHotFixLoopHeroItemInitEvent = OnHotFixLoopHeroItemInitEvent;
            if (!mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Add(aObj.name, hotFixLoopHeroItem);
            }
            else
            {
                mapLoopItem[aObj.name] = hotFixLoopHeroItem;
            }
        }

        /// <summary>
        /// Each card's init callback overwrites the selection, so m_aCurSelectHeroItem follows the
        /// last card that raised it.
        /// </summary>
        private void OnHotFixLoopHeroItemInitEvent(HotFixLoopHeroItem obj)
        {
            m_aCurSelectHeroItem = obj;
        }

        /// <summary>
        /// Checks the target hero's level before opening the shared upgrade popup for sn. Save data
        /// is looked up for the selected card or, with none selected, the first sorted card.
        /// </summary>
        private void OnGroupBtn_ShengJiClickEvent(int sn, bool bNumEnough, bool bGoldEnough, float nNeedItem, float nNeedGold)
        {
            DesignWordLvData curWordLvData = Singleton<GameRunTimeData>.Instance.GetCurDesignWordLv();
            HeroSaveData aCurHeroSaveData = new HeroSaveData();
            if (m_aCurSelectHeroItem != null)
                aCurHeroSaveData = Singleton<GameData>.Instance.GetHeroBySN(m_aCurSelectHeroItem.m_nSN);
            else
                aCurHeroSaveData = Singleton<GameData>.Instance.GetHeroBySN(m_ltCurShowHeroCardData[0].nSN);

            // A hero with no save data, meaning one not owned, gets no popup.
            if (aCurHeroSaveData == null)
            {
                return;
            }

            if (aCurHeroSaveData.nLv == 9)
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30011));
            }
            // At or above the current world level's nHeroMaxLv, message 30012 is shown and the
            // popup is not opened.
            if (aCurHeroSaveData.nLv >= curWordLvData.nHeroMaxLv)
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30012));
                return;
            }

            aHotFixCommonUpUILogic.Open();
            aHotFixCommonUpUILogic.SetData(sn, T_UpType.HeroShengJi);
        }

        /// <summary>
        /// Registers the level-up and deploy replies plus the gold refresh command; RemoveListener
        /// removes the same three handlers, so the two must stay paired.
        /// </summary>
        protected override void AddListener()
        {
            base.AddListener();
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.HeroLvUpS2C, OnHandleUpdataHeroUp);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.HeroSetUseS2C, OnHandleHeroUse);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnHandleRefreshGold, HotFixCommandType.CmdType_RefreshGold);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.HeroLvUpS2C, OnHandleUpdataHeroUp);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.HeroSetUseS2C, OnHandleHeroUse);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnHandleRefreshGold, HotFixCommandType.CmdType_RefreshGold);
        }

        private void OnHandleRefreshGold(HotFixIEngineCommandData cmd)
        {
            m_aJinBi_Num.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);
        }

        /// <summary>
        /// Applies the deploy reply: stores SelectHeroSN and saves, then swaps the deploy button
        /// for the badge and sets the icon from the new deployed hero.
        /// </summary>
        private void OnHandleHeroUse(MSGProtoBuf obj)
        {
            HeroSetUse_S2C aHeroSetUse_S2C = HeroSetUse_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.SelectHeroSN = aHeroSetUse_S2C.SelectHeroSN;
            Singleton<GameData>.Instance.SavePlayerData(true);

            m_aCurHero_ButtonShangZhen.gameObject.SetActive(false);
            aCurHero_ImageYiShangZhen.SetActive(true);
            m_aHero_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.hero, Singleton<GameData>.Instance.m_aSaveData.nSelectHeroSN).m_aStrIcon);
        }

        /// <summary>
        /// Applies the level-up reply: writes sn, level and exp into GameData, closes the popup and
        /// shows message 30013 before rebuilding the screen.
        /// </summary>
        private void OnHandleUpdataHeroUp(MSGProtoBuf obj)
        {
            
            HeroLvUp_S2C aHeroLvUp_S2C = HeroLvUp_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.InitHero(aHeroLvUp_S2C.Vo.Sn, aHeroLvUp_S2C.Vo.Lv, aHeroLvUp_S2C.Vo.Exp);
            aHotFixCommonUpUILogic.Close();

            Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30013));

            // 刷新UI
            InitCurShowHeroCardData();
            // The list is rebuilt and refilled so the new level shows on the cards; InitRightData
            // then re-renders the panel for the still-current m_nCurSN.
            SetLoopScrollData(m_ltCurShowHeroCardData, true);
            InitRightData();
            // The tracked event carries the hero's SN and level, plus its localized name only when
            // design data is found.
            Dictionary<string, object> kvs = new Dictionary<string, object>();
            kvs.Add("HeroSn", aHeroLvUp_S2C.Vo.Sn);
            kvs.Add("HeroLv", aHeroLvUp_S2C.Vo.Lv);
            var aHeroData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.hero, aHeroLvUp_S2C.Vo.Sn);
            if (aHeroData != null)
                kvs.Add("HeroName", Singleton<GameRunTimeData>.Instance.GetLanguageData(aHeroData.nShowNameID));
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_HeroUp", kvs);
        }

        /// <summary>
        /// Only sends the request; the UI changes when the HeroSetUseS2C reply reaches
        /// OnHandleHeroUse.
        /// </summary>
        private void OnGroupBtn_ShangZhenClickEvent(int obj)
        {
            HeroSetUse_C2S heroSetUse_C2S = new HeroSetUse_C2S();
            heroSetUse_C2S.Sn = obj;

            byte[] data = HotFixTools.NetMessageToBytes(heroSetUse_C2S);
            TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.HeroSetUseC2S, data);
        }

        /// <summary>
        /// Sets deploy button visibility by ownership, then switches the selection to this card and
        /// re-renders for sn.
        /// </summary>
        private void OnHero_IconClickEvevt(int sn, HotFixLoopHeroItem aItem)
        {
            if (!Singleton<GameData>.Instance.HaveHero(sn))
            {
                m_aCurHero_ButtonShangZhen.gameObject.SetActive(false);
            }
            else
            {
                m_aCurHero_ButtonShangZhen.gameObject.SetActive(true);
            }
            // Only the previous card's buttons are hidden; clicking the same card again keeps its
            // buttons shown.
            if (m_aCurSelectHeroItem != null && m_aCurSelectHeroItem != aItem)
            {
                m_aCurSelectHeroItem.m_aHero_GroupBtn.SetActive(false);
            }
            m_nCurSN = sn;
            m_aCurSelectHeroItem = aItem;
            m_aCurSelectHeroItem.m_aHero_GroupBtn.SetActive(true);

            SetRightData();
        }

        /// <summary>
        /// Sets name and icon for m_nCurSN, then leaves the full render to InitRightData.
        /// </summary>
        private void SetRightData()
        {
            DesignPlayerPawnData aHeroData = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[m_nCurSN];
            m_aRight_Hero_Name.text = aHeroData.m_strItemName;
            m_aHero_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.hero, m_nCurSN).m_aStrIcon);
            InitRightData();
        }

        /// <summary>
        /// Routes cell content to the wrapper by cell name; a cell with no wrapper in the map is
        /// left unfilled.
        /// </summary>
        private void OnSetScrollCellContent(Transform aTran, object a, int idx)
        {
            if (mapLoopItem.ContainsKey(aTran.name))
            {
                mapLoopItem[aTran.name].ScrollCellContent(a, idx);
            }
        }

        /// <summary>
        /// After closing, pushes the count of upgradeable heroes to RedManager under Lobby.hero.
        /// </summary>
        private void OnTop_BackClick()
        {
            Close();
            int nNum = Singleton<GameData>.Instance.GetCanUpHeroNum();
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.hero", nNum);
        }

        /// <summary>
        /// Tracks Key_LobbySystem with a fixed system name, then schedules the data load.
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();

            Dictionary<string, object> kvs = new Dictionary<string, object>();
            kvs.Add("Systemname","冒险家");
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_LobbySystem", kvs);

            // DevInit runs through a zero-delay event rather than inside OnUIOpen.
            AddDelayTimeEvent(DelayInit, 0);
            
        }

        private void DelayInit(object ags)
        {
            DevInit();
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// 显示
        /// </summary>
        public override void Open()
        {
            base.Open();
            
        }

        /// <summary>
        /// 隐藏..
        /// </summary>
        public override void Close()
        {
            // Raises OnHotFixHeroUICloseEvent after the base close, then hides the selected card's
            // buttons.
            base.Close();
            if(OnHotFixHeroUICloseEvent != null)
            {
                OnHotFixHeroUICloseEvent();
            }
            if(m_aCurSelectHeroItem != null)m_aCurSelectHeroItem.m_aHero_GroupBtn.SetActive(false);
        }

        /// <summary>
        /// Sets the menu window level and resolves UI_PATH from the hotfixheroui key.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixheroui");
        }
    }
}
