/*
 * Runs the bag window. On open it records a lobby statistics event, turns on the All tab, builds
 * the item rows from saved data, fills the looping scroll list and shows details of the first row.
 * Each tab toggle that turns on rebuilds m_ltBagItemData with its filter and refills the list. The
 * scroll rect creates cell objects through OnAddNewItemEvent, which wraps each one in a
 * HotFixBagLoopItem stored in mapLoopItem under the object's name. OnSetScrollCellContent routes
 * row data to that wrapper by name, and OnDelItemEvent drops it. A cell click reaches
 * SetSelectItemDataBySN, which fills the detail panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace HotFix
{
    public class HotFixBagUILogic: HotFixUIBase
    {
        Button m_aBag_ButtonBack;
        LoopScrollRect m_aLoopScrollBag;
        Toggle m_aBag_All;
        Text m_aAllText;
        Toggle m_aBag_Prop;
        Text m_aPropText;
        Toggle m_aBag_Meterial;
        Text m_aMeterialText;
        Image m_aIcon_Sprite;
        Text m_aSelectItem_Name;
        Text m_aSelectItem_Type;
        Text m_aSelectItem_Num;
        Text m_aSelectItem_XiangXiMiaoShu;
        Text m_aSelectItem_CuLveMiaoShu;

        /// <summary>
        /// The detail panel is shown only while the current filtered list has at least one row;
        /// InitListBagItemData switches it.
        /// </summary>
        GameObject m_aBag_SelectItem;

        /// <summary>
        /// 数据列表
        /// </summary>
        private List<BagItemData> m_ltBagItemData = new List<BagItemData>();

        /// <summary>
        /// 循环列表仓库
        /// </summary>
        Dictionary<string, HotFixBagLoopItem> mapLoopItem = new Dictionary<string, HotFixBagLoopItem>();


        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aBag_ButtonBack = Find("Bag_ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aBag_ButtonBack, OnBag_ButtonBackClick);
            m_aLoopScrollBag = Find("LoopScroll").GetComponent<LoopScrollRect>();
            m_aBag_All = Find("Bag_All").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aBag_All, OnBag_AllValueChanged);
            m_aAllText = Find("AllText").GetComponent<Text>();
            m_aBag_Prop = Find("Bag_Prop").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aBag_Prop, OnBag_PropValueChanged);
            m_aPropText = Find("PropText").GetComponent<Text>();
            m_aBag_Meterial = Find("Bag_Meterial").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aBag_Meterial, OnBag_MeterialValueChanged);
            m_aMeterialText = Find("MeterialText").GetComponent<Text>();
            m_aIcon_Sprite = Find("Icon_Sprite").GetComponent<Image>();
            m_aSelectItem_Name = Find("SelectItem_Name").GetComponent<Text>();
            m_aSelectItem_Type = Find("SelectItem_Type").GetComponent<Text>();
            m_aSelectItem_Num = Find("SelectItem_Num").GetComponent<Text>();
            m_aSelectItem_XiangXiMiaoShu = Find("SelectItem_XiangXiMiaoShu").GetComponent<Text>();
            m_aSelectItem_CuLveMiaoShu = Find("SelectItem_CuLveMiaoShu").GetComponent<Text>();
            m_aBag_SelectItem= Find("Bag_SelectItem").gameObject;
        }

        /// <summary>
        /// Only the toggle turning on rebuilds the list. Turning off just resets the label colour,
        /// so the list always reflects the tab that was switched on last.
        /// </summary>
        private void OnBag_MeterialValueChanged(bool arg0)
        {
            if (arg0)
            {
                // Filter 3 keeps only items whose design row marks them as material.
                InitListBagItemData(3);
                SetLoopScrollData(m_ltBagItemData,true);
                m_aMeterialText.color = Color.yellow;
            }
            else
            {
                m_aMeterialText.color = Color.black;
            }
        }

        private void OnBag_PropValueChanged(bool arg0)
        {
            if (arg0)
            {
                // Filter 2 keeps only items that are not material.
                InitListBagItemData(2);
                SetLoopScrollData(m_ltBagItemData,true);
                m_aPropText.color = Color.yellow;
            }
            else
            {
                m_aPropText.color = Color.black;
            }
        }

        
        private void OnBag_AllValueChanged(bool arg0)
        {
            if (arg0)
            {
                InitListBagItemData(1);
                SetLoopScrollData(m_ltBagItemData, true);
                m_aAllText.color = Color.yellow;
            }
            else
            {
                m_aAllText.color = Color.black;
            }
        }

        /// <summary>
        /// 设置循环列表
        /// </summary>
        private void SetLoopScrollData(List<BagItemData> arr, bool bRefill)
        {
            // totalCount and the row array are set before the refill, so the scroll rect sizes
            // itself to the new list. Every shown caller passes true, which calls RefillCells;
            // false would call RefreshCells on the existing cells instead.
            m_aLoopScrollBag.totalCount = arr.Count;
            m_aLoopScrollBag.SetObjectsToFill(arr.ToArray(), OnSetScrollCellContent);
            // The add and delete handlers are reassigned on every call. The newest assignment is
            // the one in effect.
            m_aLoopScrollBag.OnAddNewItemEvent = OnAddNewItemEvent;
            m_aLoopScrollBag.OnDelItemEvent = OnDelItemEvent;
            if (bRefill)
            {
                m_aLoopScrollBag.RefillCells();
            }
            else
            {
                m_aLoopScrollBag.RefreshCells();
            }
        }

        /// <summary>
        /// Wrappers are keyed by the cell object's name. A removed cell loses its wrapper, and an
        /// unknown name is ignored.
        /// </summary>
        private void OnDelItemEvent(Transform aObj)
        {
            if (mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Remove(aObj.name);
            }
        }

        private void OnAddNewItemEvent(GameObject aObj)
        {
            // A new wrapper is built for every added cell object. Its constructor finds the
            // children and hooks the button before the click callback is attached.
            HotFixBagLoopItem item = new HotFixBagLoopItem(aObj.transform);
            item.OnItem_ButtonClickEvent = OnItem_ButtonClickEvent;               
            // If a cell object arrives again under a name already in the map, the new wrapper
            // replaces the old one. Each name therefore maps to the latest wrapper.
            if (!mapLoopItem.ContainsKey(aObj.name))
            { 
                mapLoopItem.Add(aObj.name, item);
            }
            else
            {
                mapLoopItem[aObj.name] = item;
            }
        }

        private void OnItem_ButtonClickEvent(int sn)
        {
            SetSelectItemDataBySN(sn);
        }

        private void SetSelectItemDataBySN(int sn)
        {
            // The name and quality text always come from the design row, but the icon is replaced
            // only when IconPath is non-null. Either description text is likewise replaced only
            // when non-null, otherwise it keeps the text of the previous selection.
            ItemData ItemInstance = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.ItemData, sn);
            if(ItemInstance.IconPath!=null)this.m_aIcon_Sprite.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(ItemInstance.IconPath);
            this.m_aSelectItem_Name.text = ItemInstance.m_strItemName;
            string type= MyTools.GetQuality(ItemInstance.m_eQuality);
            this.m_aSelectItem_Type.text = type;
            int num = 0;
            // The count is the nNum of the first saved entry with this SN. It stays 0 when the
            // item is not in saved data.
            for (int i = 0; i < Singleton<GameData>.Instance.m_aSaveData.m_ltItemSaveData.Count; i++)
            {
                if (Singleton<GameData>.Instance.m_aSaveData.m_ltItemSaveData[i].nSN == sn)
                {
                    num = Singleton<GameData>.Instance.m_aSaveData.m_ltItemSaveData[i].nNum;
                    break;
                }
            }
            this.m_aSelectItem_Num.text = num.ToString();
            if (ItemInstance.strDescribe != null) this.m_aSelectItem_XiangXiMiaoShu.text = ItemInstance.strDescribe;
            if (ItemInstance.strDouBiDescribe != null)this.m_aSelectItem_CuLveMiaoShu.text = ItemInstance.strDouBiDescribe;
        }

        /// <summary>
        /// Cell刷新
        /// </summary>
        void OnSetScrollCellContent(Transform aTran, object a, int idx)
        {
            // Data for a cell whose name has no registered wrapper is dropped silently, so that
            // cell keeps showing whatever it drew before.
            if (mapLoopItem.ContainsKey(aTran.name))
            {
                mapLoopItem[aTran.name].ScrollCellContent(a, idx);
            }
        }

        /// <summary>
        /// 打开
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();

            // A single Systemname entry with this window's fixed label identifies the bag under
            // the shared Key_LobbySystem key.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("Systemname", "背包");
            Singleton<StatisticsManager>.Instance.TrackEvent(HotFixTrackEvetName.Key_LobbySystem, dic);

            DevInit();
        }

        private void DevInit()
        {
            // Setting isOn only marks the All tab as selected. The list is then built explicitly,
            // which ensures it is rebuilt on every open even when the tab was already on and no
            // change fires.
            this.m_aBag_All.isOn = true;
            m_aAllText.color = Color.yellow;
            
            InitListBagItemData(1);
            SetLoopScrollData(m_ltBagItemData, true);
            // The first row's details are shown only when at least one item is listed, so an empty
            // bag leaves the detail panel hidden.
            if(m_ltBagItemData.Count>0)SetSelectItemDataBySN(m_ltBagItemData[0].nSN);
        }



        private void InitListBagItemData(int n)
        {
            // The list is cleared before anything else, so every call starts from an empty list.
            // If SortItemSaveData returns null, the method returns before the panel visibility is
            // updated.
            m_ltBagItemData.Clear();

            List<ItemSaveData> list = Singleton<GameData>.Instance.SortItemSaveData();
            if (list == null)
                return;
            for (int i = 0; i < list.Count; ++i)
            {
                // These two fixed SNs are skipped before filtering, so they never appear in any
                // tab.
                if (list[i].nSN == 7020001 || list[i].nSN == 7020002)
                {
                    continue;
                }

                ItemData item = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.ItemData, list[i].nSN);
                // Saved items without a design row are skipped.
                if (item == null)
                    continue;
                // Filter 1 (All) keeps everything, 2 drops materials, and 3 keeps only materials.
                // Any other value behaves like 1.
                switch (n)
                {
                    case 1:
                        break;
                    case 2:
                        if (item.bMeterial)
                            continue;
                        break;
                    case 3:
                        if (!item.bMeterial)
                            continue;
                        break;
                    default:
                        break;
                }
                BagItemData aItemData = new BagItemData();
                aItemData.nSN = list[i].nSN;
                aItemData.nNum = list[i].nNum;
                aItemData.bNew = list[i].bNew;
                if (item.IconPath != null) aItemData.sIconPath = item.IconPath;
                // The frame sprite name is this atlas prefix plus a digit by quality: White 1,
                // Green 2, Blue 3, Purple 4. A Blue item gives the prefix followed by "3". Any
                // other quality adds no digit, leaving the bare prefix.
                string kuangPath = "Assets/Art/pgbundle/Altas/package_enduinew/HotFix_endui.spriteatlas:Kuang_" ;
                switch (item.m_eQuality)
                {
                    case T_Quality.eQua_White:
                        kuangPath+= "1";
                        break;
                    case T_Quality.eQua_Green:
                        kuangPath += "2";
                        break;
                    case T_Quality.eQua_Blue:
                        kuangPath += "3";
                        break;
                    case T_Quality.eQua_Purple:
                        kuangPath += "4";
                        break;
                }
                aItemData.sKuangPath = kuangPath;
                m_ltBagItemData.Add(aItemData);
            }
            // An empty result hides the detail panel, and any non-empty result shows it again.
            if (m_ltBagItemData.Count == 0)
            {
                m_aBag_SelectItem.SetActive(false);
            }
            else m_aBag_SelectItem.SetActive(true);
        }

        private void OnBag_ButtonBackClick()
        {
            Close();
        }

        /// <summary>
        /// Registers the bag as a menu-level window and resolves its prefab path from the
        /// "hotfixbagui" key.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixbagui");
        }
    }
}
