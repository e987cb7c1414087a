/*
 * Drives one row of a main task list, the same way as the daily row but reading E_TaskMainData.
 * ScrollCellContent adapts a TaskData into SetData. It looks up the task's design data, computes a
 * progress fraction and appends the current and target counts to the name. The LingJiang button
 * raises its callback with the SN and true, and the TiaoZhuan button raises its callback with the
 * SN and the task type. Unlike the daily row, SetData resets both buttons and sets
 * aButtonYiLingjiang on every call, so the row's look depends only on its current state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixTaskMainItem : HotFixUICom
    {
        /// <summary>
        /// Raised with the row's SN and true when the LingJiang button is clicked.
        /// </summary>
        public Action<int, bool> OnItem_ButtonLingJiangClickEvent = null;
        public Action<int, T_TaskType> OnItem_ButtonTiaoZhuanClickEvent = null;
        ////BE_Generated_element_start
        ////HotFixTaskMainItem
        ///Item_Name
        public Text m_aItem_Name;
        ///Item_ButtonLingJiang
        public Button m_aItem_ButtonLingJiang;
        ///Item_ButtonTiaoZhuan
        public Button m_aItem_ButtonTiaoZhuan;

        /// <summary>
        /// Set only by SetData; the click handlers and InitRewardItem read it.
        /// </summary>
        private int sn;
        private Transform aItem_RewardContent;
        public List<HotFixTaskRewardItem> ltHotFixTaskRewardItem= new List<HotFixTaskRewardItem>();
        private string sRewardItemPath = "Assets/Art/pgbundle/UI/package_hotfix_taskui/TaskRewardItem.prefab";

        ////BE_Generated_element_end
        public HotFixTaskMainItem(Transform aTrans) : base(aTrans)
        {
        }
        public GameObject aButtonYiLingjiang;
        public T_State eState;
        public void SetData(string sName, float fValue, T_State eState, int sn)
        {
            this.eState = eState;
            this.sn = sn;
            m_aItem_Name.text = sName;
            // Both buttons are made visible and LingJiang interactable before the state checks, so
            // a row shown earlier in another state starts from the same baseline.
            m_aItem_ButtonLingJiang.gameObject.SetActive(true);
            m_aItem_ButtonTiaoZhuan.gameObject.SetActive(true);
            m_aItem_ButtonLingJiang.interactable = true;
            // IsFinish and CanFinish show LingJiang and hide TiaoZhuan; every other state does the
            // reverse.
            if (eState == T_State.E_State_IsFinish)
            {

                m_aItem_ButtonLingJiang.gameObject.SetActive(true);
                m_aItem_ButtonTiaoZhuan.gameObject.SetActive(false);
            }
            else if (eState == T_State.E_State_CanFinish)
            {
                m_aItem_ButtonLingJiang.gameObject.SetActive(true);
                m_aItem_ButtonTiaoZhuan.gameObject.SetActive(false);
            }
            else
            {
                m_aItem_ButtonLingJiang.gameObject.SetActive(false);
                m_aItem_ButtonTiaoZhuan.gameObject.SetActive(true);
            }

            // For IsFinish, LingJiang is hidden again and only aButtonYiLingjiang remains.
            if (eState == T_State.E_State_IsFinish)
            {
                m_aItem_ButtonLingJiang.gameObject.SetActive(false);
                aButtonYiLingjiang.SetActive(true);
            }
            // Sets aButtonYiLingjiang for every state, so it is hidden again whenever the state is
            // not IsFinish.
            aButtonYiLingjiang.SetActive(eState == T_State.E_State_IsFinish);
            InitRewardItem();

        }

        /// <summary>
        /// Destroys the earlier reward cells and clears the list before rebuilding from main task
        /// design data.
        /// </summary>
        private void InitRewardItem()
        {
            for (int i = 0; i < ltHotFixTaskRewardItem.Count; i++)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(ltHotFixTaskRewardItem[i].m_aObj);
            }
            ltHotFixTaskRewardItem.Clear();
            DesignTaskMainData curData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskMainData>(T_DesignData.E_TaskMainData, sn);
            // A null reward list logs an error and returns, leaving the row with no reward cells.
            if (null == curData.ltReward)
            {
                Debug.LogError(string.Format("sn:{0}的task表里的ltReward没配", sn));
                return;
            }
            for (int i = 0; i < curData.ltReward.Count; i++)
            {
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sRewardItemPath, aItem_RewardContent);
                HotFixTaskRewardItem curRewardItem = new HotFixTaskRewardItem(aObj.transform);
                curRewardItem.SetData(curData.ltReward[i].sn, (int)curData.ltReward[i].num);
                // A cell's receive marker is shown only when the task state is IsFinish.
                curRewardItem.aItem_Receive.SetActive(eState == T_State.E_State_IsFinish);
                ltHotFixTaskRewardItem.Add(curRewardItem);
            }
        }

        /// <summary>
        /// Finds each child by name; SetData and the click handlers rely on these fields being set.
        /// </summary>
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            ////BE_Generated_Button_AddListener_start
            ///Item_Name
            m_aItem_Name = Find("Item_Name").GetComponent<Text>();

            ///Item_ButtonLingJiang
            m_aItem_ButtonLingJiang = Find("Item_ButtonLingJiang").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aItem_ButtonLingJiang, OnItem_ButtonLingJiangClick);

            ///Item_ButtonTiaoZhuan
            m_aItem_ButtonTiaoZhuan = Find("Item_ButtonTiaoZhuan").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aItem_ButtonTiaoZhuan, OnItem_ButtonTiaoZhuanClick);
            aItem_RewardContent = Find("Item_RewardContent");
            aButtonYiLingjiang = Find("ButtonYiLingjiang").gameObject;
            ////BE_Generated_Button_AddListener_end
        }

        /// <summary>
        /// The task type is looked up from main task design data at click time and passed with the
        /// SN.
        /// </summary>
        private void OnItem_ButtonTiaoZhuanClick()
        {
            DesignTaskMainData curData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskMainData>(T_DesignData.E_TaskMainData, sn);
            OnItem_ButtonTiaoZhuanClickEvent?.Invoke(sn, curData.eTaskType);
        }

        private void OnItem_ButtonLingJiangClick()
        {
            OnItem_ButtonLingJiangClickEvent?.Invoke(sn, true);
        }



        /// <summary>
        /// Expects a TaskData; the `as` cast gives null for any other argument. Progress is the
        /// current count divided by the target count, and it stays 0 when the target is 0. For
        /// example, 3 of 10 gives 0.3 and appends "  3/10" to the localized name. The fraction is
        /// passed to SetData as fValue.
        /// </summary>
        public void ScrollCellContent(object a)
        {
            m_aTaskData = a as TaskData;
            DesignTaskMainData curData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskMainData>(T_DesignData.E_TaskMainData, m_aTaskData.sn);
            float nValue = 0;
            if (curData.nFinishCondition_Count != 0)
            {
                // Both counts are cast to float so the division keeps its fraction instead of
                // truncating to zero.
                nValue = (float)m_aTaskData.m_nCurCount / (float)curData.nFinishCondition_Count;
            }
            string sShowStr = Singleton<GameRunTimeData>.Instance.GetLanguageData(curData.nShowNameID);
            string sNum = string.Format("  {0}/{1}", m_aTaskData.m_nCurCount, curData.nFinishCondition_Count);
            sShowStr += sNum;
            SetData(sShowStr, nValue, m_aTaskData.eState, m_aTaskData.sn);
        }
        /// <summary>
        /// The last TaskData passed to ScrollCellContent.
        /// </summary>
        public TaskData m_aTaskData;
    }
}
