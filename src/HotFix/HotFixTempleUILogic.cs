/*
 * Drives the temple screen: on open it shows the ShenShi count, rebuilds a list of temple serial
 * numbers from save data and hands it to a LoopScrollRect. Each scroll cell is wrapped in a
 * HotFixTempleItem kept in mapLoopItem under the cell's GameObject name, added and removed through
 * the scroll's new-item and delete events, and each cell's data is forwarded to its wrapper. A
 * TempleLvUpS2C message updates the saved level, shows a notice, redraws the visible cells and the
 * count, and records a statistics event.
 */
using Proto.HotFix;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixTempleUILogic : HotFixUIBase
    {
        #region 界面申明
        public Button aTemple_ButtonBack;
        public LoopScrollRect aTemple_LoopScroll;
        private Text aShenShiNum;
        #endregion
        #region 非界面变量区
        /// <summary>
        /// Holds only serial numbers; filled by SetTempleData and handed to the scroll as its item
        /// data.
        /// </summary>
        public List<TempleData> ltTempleData = new List<TempleData>();
        #endregion

        #region 非界面变量区
        /// <summary>
        /// Keyed by cell GameObject name; a cell whose name is already present replaces the earlier
        /// wrapper.
        /// </summary>
        private Dictionary<string, HotFixTempleItem> mapLoopItem = new Dictionary<string, HotFixTempleItem>();
        #endregion

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aTemple_LoopScroll = Find("Temple_LoopScroll").GetComponent<LoopScrollRect>();
            aTemple_ButtonBack = Find("Temple_ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aTemple_ButtonBack, OnTemple_ButtonBackClick);

            aShenShiNum = Find("ShenShiNum").GetComponent<Text>();
            var aSScrollView_2 = Find("jiabutton").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aSScrollView_2, OnTemple_ButtonJiaClick);
        }

        /// <summary>
        /// Registered here and removed in RemoveListener with the same command id and handler.
        /// </summary>
        protected override void AddListener()
        {
            base.AddListener();
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.TempleLvUpS2C, OnHandleTempleLvUp);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.TempleLvUpS2C, OnHandleTempleLvUp);
        }


        private void OnTemple_ButtonJiaClick()
        {
            string strMessageMessage = Singleton<GameRunTimeData>.Instance.GetLanguageData((int)T_ShowMessage.Message_Desc_First_PassWord);
            Singleton<UIManager>.Instance.OpenMessageBoxOne(strMessageMessage, null);
        }
        /// <summary>
        /// TempleVO.Key is used below as the temple serial and TempleVO.Value as its new level.
        /// </summary>
        private void OnHandleTempleLvUp(NetEngine.MSGProtoBuf obj)
        {
            TempleLvUp_S2C aTempleLvUp_S2C = TempleLvUp_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.UpdateTempleSaveDataBySNAndLv(aTempleLvUp_S2C.TempleVO.Key, aTempleLvUp_S2C.TempleVO.Value);
            string strMessageMessage = Singleton<GameRunTimeData>.Instance.GetLanguageData((int)T_ShowMessage.Message_Desc_Temple_Lv_UP_Desc);
            Singleton<UIManager>.Instance.OpenMessageBoxOne(strMessageMessage, null);
            // bRefill false redraws the existing cells in place; ltTempleData is reused as is,
            // since it holds only serial numbers.
            SetLoopScrollData(ltTempleData, false);
            aShenShiNum.text = Singleton<GameData>.Instance.GetShenShiNum().ToString();
            // Looks up the design row by the same serial to get the temple's display name for the
            // statistics event.
            var aTempledate = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTempleData>(T_DesignData.DesignTempleData, aTempleLvUp_S2C.TempleVO.Key);

            Dictionary<string, object> dPara_1 = new Dictionary<string, object>
            {
                {"TempleName",Singleton<GameRunTimeData>.Instance.GetLanguageData(aTempledate.nShowNameID)},
                {"TempleLv",aTempleLvUp_S2C.TempleVO.Value},
            };
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_TempleLvUp", dPara_1);
        }

        private void OnTemple_ButtonBackClick()
        {
            Close();
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            Dictionary<string, object> dPara = new Dictionary<string, object>
            {
                {"Systemname","神殿"},
            };
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_LobbySystem", dPara);
            DevInit();
        }

        /// <summary>
        /// SetTempleData must fill ltTempleData before SetLoopScrollData reads its count.
        /// </summary>
        void DevInit()
        {
            aShenShiNum.text = Singleton<GameData>.Instance.GetShenShiNum().ToString();
            SetTempleData();
            SetLoopScrollData(ltTempleData, true);
        }

        void SetTempleData()
        {
            // Clearing first stops a reopen from appending duplicates; one entry is added per save
            // record, in save order.
            List<TempleSaveData> lSaveData = Singleton<GameData>.Instance.m_aSaveData.ltTempleSaveData;
            ltTempleData.Clear();
            for (int aI = 0; aI < lSaveData.Count; aI++)
            {
                var aTempleData = new TempleData();
                aTempleData.nSN = lSaveData[aI].nSN;
                ltTempleData.Add(aTempleData);
            }
        }

        /// <summary>
        /// aloopscrollrect赋值
        /// </summary>
        void SetLoopScrollData(List<TempleData> arr, bool bRefill)
        {
            // totalCount equals the list length, e.g. 4 saved temples give 4 items; an empty list
            // gives 0.
            aTemple_LoopScroll.totalCount = arr.Count;
            aTemple_LoopScroll.SetObjectsToFill(arr.ToArray(), OnSetScrollCellContent);
            aTemple_LoopScroll.OnAddNewItemEvent = OnAddNewItemEvent;
            aTemple_LoopScroll.OnDelItemEvent = OnDelItemEvent;
            // On open RefillCells(0, false) starts again from the first item; after a level-up
            // RefreshCells redraws the current cells.
            if (bRefill)
                aTemple_LoopScroll.RefillCells(0, false);
            else
                aTemple_LoopScroll.RefreshCells();
        }

        private void OnDelItemEvent(Transform aObj)
        {
            if (mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Remove(aObj.name);
            }
        }

        /// <summary>
        /// A new wrapper is built for every reported object; when its name is already a key the
        /// entry is replaced, since Dictionary.Add would throw on a duplicate key.
        /// </summary>
        private void OnAddNewItemEvent(GameObject aObj)
        {
            HotFixTempleItem aItem = new HotFixTempleItem(aObj.transform);
            if (!mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Add(aObj.name, aItem);
            }
            else
            {
                mapLoopItem[aObj.name] = aItem;
            }
        }

        /// <summary>
        /// arg2 is the cell's item from the array given to SetObjectsToFill and is passed on
        /// unchanged; cells with no registered wrapper are skipped.
        /// </summary>
        void OnSetScrollCellContent(Transform aTran, object arg2, int arg3)
        {
            if (mapLoopItem.ContainsKey(aTran.name))
            {
                mapLoopItem[aTran.name].ScrollCellContent(arg2);
            }
        }

        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixtempleui");
        }
    }
}
