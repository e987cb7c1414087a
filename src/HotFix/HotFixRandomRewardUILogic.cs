/*
 * Shows the contents of one random reward group as a list of rows. The caller sets nRewardSN
 * before the window opens. OnUIOpen calls DevInit, which gets a key-to-count map for the group
 * from MyTools.GetRandomRewareData, destroys the rows from the last opening, and loads one row
 * prefab per entry under the list content. Each row is then labelled from the skill table or item
 * table entry whose m_nSN equals the key.
 */
namespace HotFix
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class HotFixRandomRewardUILogic : HotFixUIBase
    {
        #region 普通物件
        public GameObject aContent;
        /// <summary>
        /// 随机宝箱奖励组
        /// </summary>
        public int nRewardSN;
        /// <summary>
        /// 列表
        /// </summary>
        public List<HotFixRewardItem> m_ltRewardItem = new List<HotFixRewardItem>();

        /// <summary>
        /// 点击返回
        /// </summary>
        public Button m_aReward_ButtonBack;
        #endregion
        #region 方法
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aContent = Find("Reward_List", null).gameObject;
            m_aReward_ButtonBack = Find("Reward_ButtonBack", null).GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aReward_ButtonBack, OnReward_ButtonBackClick);
        }
        private void OnReward_ButtonBackClick()
        {
            Close();
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }

        private void DevInit()
        {
            Dictionary<int, int> Reward = MyTools.GetRandomRewareData(nRewardSN);
            #region 清除列表
            // Rows are destroyed and forgotten on every open, so they never pile up across
            // openings.
            for (int i = 0; i < m_ltRewardItem.Count; i++)
            {
                ResouceLoadManager.Instance.DestroyObj(m_ltRewardItem[i].m_aObj);
            }
            m_ltRewardItem.Clear();
            #endregion

            string path = "Assets/Art/pgbundle/UI/package_hotfix_rewardui/Reward_Item_1.prefab";

            foreach (var item in Reward)
            {
                #region 创建item
                GameObject aItem = (GameObject)ResouceLoadManager.Instance.LoadObj(path, aContent.transform);
                HotFixRewardItem aHotFixRewardItem = new HotFixRewardItem(aItem.transform);
                #endregion

                m_ltRewardItem.Add(aHotFixRewardItem);
                // Skills are searched first, then items. If a key matches in both tables, the item
                // data overwrites the skill data. If it matches neither, the row keeps the
                // prefab's default look.
                foreach (var item2 in GameRunTimeData.Instance.PlayerSkill)
                {
                    if (item.Key == item2.m_nSN)
                    {
                        // The label is the name, a multiplication sign and the count, e.g. a count
                        // of 3 gives "Name×3".
                        aHotFixRewardItem.SetData(item2.SkillIconPath, item2.m_strSkillName+"×"+item.Value.ToString(), item2.m_eQuality);
                        break;
                    }
                }
                foreach (var item2 in GameRunTimeData.Instance.m_ltItemData)
                {
                    if (item.Key == item2.m_nSN)
                    {
                        aHotFixRewardItem.SetData(item2.IconPath, item2.m_strItemName+"×"+item.Value.ToString(), item2.m_eQuality);
                        break;
                    }
                }
            }
        }

        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixreward");
        }
        #endregion
    }
}
