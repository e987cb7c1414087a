/*
 * Shows a reward window listing items with their names and counts. The caller passes the list to
 * SetData before opening, and OnUIOpen then hands it to DevInit. DevInit clears previously spawned
 * rows and loads one row prefab per entry under the BG transform, filling each with the item name
 * looked up by SN. OnClickButton forwards to whatever OnClickEvent the caller supplied.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine;
using DG.Tweening;

namespace HotFix
{
    public class HotFixCommoneRewarUILogic : HotFixUIBase
    {
        List<CommoneItemData> ltCommoneItemData = new List<CommoneItemData>();
        public Transform m_Content;
        private string strPath = "Assets/Art/pgbundle/UI/package_reward/CommoneItem.prefab";
        List<HotFixCommoneRewardItem> ltCommoneRewardItem = new List<HotFixCommoneRewardItem>();
        private List<GameObject> ltRewardObj = new List<GameObject>();

        public Action OnClickEvent { get; internal set; }

        public override void Init()
        {
            base.Init();

            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = Singleton<UIManager>.Instance.GetUIPath("CommoneReward");
        }

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_Content = Find("BG").GetComponent<Transform>();
        }

        /// <summary>
        /// Stores the list reference only; rows are built when the window opens.
        /// </summary>
        public void SetData(List<CommoneItemData> lt)
        {
            ltCommoneItemData = lt;
        }

        private void OnClickEventCb()
        {
            Close();
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit(ltCommoneItemData);
        }

        public override void Close()
        {
            base.Close();
        }
        public void DevInit(List<CommoneItemData> lt)
        {
            // A null list leaves any existing rows in place.
            if (lt == null) return;
            foreach (HotFixCommoneRewardItem aHotFixCommoneRewardItem in ltCommoneRewardItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aHotFixCommoneRewardItem.m_aObj);
            }

            ltCommoneRewardItem.Clear();
            // Spawned objects are kept in ltRewardObj so the next DevInit can destroy them before
            // rebuilding.
            foreach (GameObject aRewardObj in ltRewardObj)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aRewardObj.transform);
            }
            ltRewardObj.Clear();
            for (int i = 0; i < lt.Count;i++)
            {
                GameObject aGameObject = Singleton<ResouceLoadManager>.Instance.LoadObj(strPath);
                aGameObject.transform.SetParent(m_Content, false);
                ltRewardObj.Add(aGameObject);
                CommoneRewardItem aHotFixCommoneRewardItem = aGameObject.GetComponent<CommoneRewardItem>();

                // The item name comes from design data by the entry's nSN; nRelationSN is not read
                // here.
                ItemData ii = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.Item, lt[i].nSN);
                    aHotFixCommoneRewardItem.SetData(ii.m_strItemName, lt[i].nNum);
            }
        }
        public void OnClickButton()
        {
            OnClickEvent?.Invoke();
        }

    }
}
