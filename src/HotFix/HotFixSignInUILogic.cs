/*
 * Runs a seven-day sign-in window. InitLoadSucceeObj wraps the children SigninItem0 to SigninItem6
 * into item objects in list order. On open, the window logs an analytics event and DevInit fills
 * item i from save entry i and that day's design reward. While its listeners are registered, it
 * handles two server messages. An update message refreshes every item from save data. A claim
 * reply marks the item for the replied day as claimed and logs a claim event.
 */
namespace HotFix
{
    using NetEngine;
    using Proto.HotFix;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class HotFixSignInUILogic : HotFixUIBase
    {
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            // The fixed count of seven ties list index i to the child name suffix i and, later, to
            // save entry i.
            for (int i = 0; i < 7; i++)
            {
                Transform aItem_ = Find("SigninItem" + i, null);
                HotFixSigninItem aHotFixSigninItem = new HotFixSigninItem(aItem_);
                m_ltHotFixSigninItem.Add(aHotFixSigninItem);
            }
            Button aCloseButton = Find("ButtonBack", null).GetComponent<Button>();
            HotFixTools.ButtonAddListener(aCloseButton, OnClickBackBtn);
        }
        private void OnClickBackBtn()
        {
            Close();
        }

        protected override void AddListener()
        {
            base.AddListener();
            // Both handlers are added here and removed in RemoveListener with the same command
            // ids, so they stop firing once the window unregisters.
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.SigninUpdateS2C, OnHandleSigninUpdateS2C);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.SigninGetRewardS2C, OnHandleSigninGetRewardS2C);
        }
        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.SigninUpdateS2C, OnHandleSigninUpdateS2C);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.SigninGetRewardS2C, OnHandleSigninGetRewardS2C);
        }

        private void OnHandleSigninGetRewardS2C(MSGProtoBuf obj)
        {
            // The reply bytes are parsed with the SigninGetReward_C2S parser, and only its NDay is
            // read.
            SigninGetReward_C2S m_aSigninUpdateS2C = SigninGetReward_C2S.Parser.ParseFrom(obj.Bytes);

            // Items are matched by their stored day, not by list position. Every item whose day
            // equals NDay is set to GetedRw.
            for (int i = 0; i < m_ltHotFixSigninItem.Count; i++)
            {
                if (m_ltHotFixSigninItem[i].nDay == m_aSigninUpdateS2C.NDay)
                {
                    m_ltHotFixSigninItem[i].UpdateState((int)SigninSaveData.T_State.GetedRw);
                } 
            }

            Dictionary<string, object> SignInDict = new Dictionary<string, object>();
            SignInDict.Add("nDay", m_aSigninUpdateS2C.NDay);

            StatisticsManager.Instance.TrackEvent("Key_GetSigninRW", SignInDict);
        }

        /// <summary>
		/// 签到更新按钮
		/// </summary>
		/// <param name="obj"></param>
		private void OnHandleSigninUpdateS2C(MSGProtoBuf obj)
        {
            // This walks the whole save list and writes item i, so the save list needs no more
            // entries than the seven items created.
            for (int i = 0; i < GameData.Instance.m_aSaveData.ltSigninSaveData.Count; i++)
            {
                SigninSaveData aSigninSaveData = GameData.Instance.m_aSaveData.ltSigninSaveData[i];
                DesignSigninData aDesignSigninData = GameRunTimeData.Instance.GetDesignSigninDataByDay(aSigninSaveData.nDay);
                // The design reward count is cast to int before it reaches the item.
                m_ltHotFixSigninItem[i].SetData(aSigninSaveData.nDay, (int)aSigninSaveData.nState, aDesignSigninData.reward.type, aDesignSigninData.reward.sn, (int)aDesignSigninData.reward.num);
            }

        }
        
        /// <summary>
        /// 打开界面
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            Dictionary<string, object> Dic = new Dictionary<string, object>();
            // The system name sent to analytics is the fixed string given here.
            Dic.Add("Systemname", "签到");
            StatisticsManager.Instance.TrackEvent("Key_LobbySystem", Dic);

            DevInit();
        }
        private void DevInit()
        {
            // Unlike the update handler, this always reads seven save entries, so the save list
            // needs at least seven.
            for (int i = 0; i < 7; i++)
            {
                SigninSaveData aSigninSaveData = GameData.Instance.m_aSaveData.ltSigninSaveData[i];
                DesignSigninData aDesignSigninData = GameRunTimeData.Instance.GetDesignSigninDataByDay(aSigninSaveData.nDay);
                m_ltHotFixSigninItem[i].SetData(aSigninSaveData.nDay, (int)aSigninSaveData.nState, aDesignSigninData.reward.type, aDesignSigninData.reward.sn, (int)aDesignSigninData.reward.num);
            }
        }
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("signinui");
        }


        /// <summary>
        /// Filled once in InitLoadSucceeObj; its order is the order of the SigninItem children.
        /// </summary>
        public List<HotFixSigninItem> m_ltHotFixSigninItem = new List<HotFixSigninItem>();
    }
}
