/*
 * Login menu window. Init sets its layer and prefab path, and InitLoadSucceeObj binds the tip text
 * and the enter, user-center and login buttons once the prefab has loaded. It also creates a
 * nested server-list window. Button clicks go to the HotFixLoginSceneLogic in
 * m_aHotFixLoginSceneLogic, which must be assigned before any click. Tapping the tip text opens
 * the server list with the JSON given to SetData, and the chosen index comes back through
 * OnItem_ToggleValueChangedEventEventEvent. ShowLoginBtn and ShowEnterBtn switch between showing
 * the login button alone and showing the enter and user-center buttons.
 */
using Proto.HotFix;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG;
using System;
namespace HotFix
{
    public class HotFixLoginUILogic : HotFixUIBase
    {
        private Text m_aText;
        private Button m_aButton;
        public HotFixLoginSceneLogic m_aHotFixLoginSceneLogic;

        private Button m_aLoginBtn;

        private Button UserCenterBtn;

        public Button aButtonChangeServer;

        public HotFixServerUILogic aHotFixServerUILogic;

        public LitJson.JsonData jsonData;
        public  void SetData(string sName,LitJson.JsonData jsonData)
        {
            m_aText.text = sName;
            this.jsonData = jsonData;
        }
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH =HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixloginui");
        }
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aText = Find("Text_Tips").GetComponent<Text>();
            // The tip text object also carries a Button, so tapping the displayed server name
            // opens the server picker.
            aButtonChangeServer = Find("Text_Tips").GetComponent<UnityEngine.UI.Button>();
            HotFixTools.ButtonAddListener(aButtonChangeServer, OnButtonChangeServerClick);
            m_aButton = Find("Text_EnterBtn").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aButton, OnEnterBtnClick);
            UserCenterBtn =Find("UserCenter").GetComponent<UnityEngine.UI.Button>();
            HotFixTools.ButtonAddListener(UserCenterBtn, OnUserCenterClick);
            m_aLoginBtn = Find("LoginBtn").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aLoginBtn, OnLoginBtnClick);
            aHotFixServerUILogic = new HotFixServerUILogic();
            aHotFixServerUILogic.Init();
            // Relays the server window's selected index outward. The server window closes itself
            // after firing this.
            aHotFixServerUILogic.OnItem_ToggleValueChangedEventEvent =new Action<int>(OnItem_ToggleValueChangedEventEvent);
        }

        private void OnItem_ToggleValueChangedEventEvent(int obj)
        {
            OnItem_ToggleValueChangedEventEventEvent?.Invoke(obj);
        }

       public Action<int> OnItem_ToggleValueChangedEventEventEvent=null;

        void OnButtonChangeServerClick()
        {
            // The JSON is passed before Open because the server window rebuilds its items from it
            // in OnUIOpen.
            aHotFixServerUILogic.SetData(jsonData);
            aHotFixServerUILogic.Open();
        }

        void OnLoginBtnClick()
        {
            m_aHotFixLoginSceneLogic.OnLoginBtnClick();
        }
        void OnUserCenterClick()
        {
            m_aHotFixLoginSceneLogic.OnUserCenterClick();
        }

        void OnEnterBtnClick()
        {
            m_aHotFixLoginSceneLogic.OnEnterBtnClick();
        }
        private List<SubRecivezoneGroup> m_ltSubRecivezoneGroup = new List<SubRecivezoneGroup>();
        internal void SetServerData(List<SubRecivezoneGroup> data)
        {
           this.m_ltSubRecivezoneGroup = data;
            // Shows the first group's zoneName, so data must hold at least one element.
            m_aText.text = m_ltSubRecivezoneGroup[0].zoneName;
        }
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            // While PublicConst.bUseNet is set, the enter button starts hidden until ShowEnterBtn
            // reveals it.
            if (PublicConst.bUseNet)
                m_aButton.gameObject.SetActive(false);
        }

        internal void ShowEnterBtn()
        {
            m_aButton.gameObject.SetActive(true);
            UserCenterBtn.gameObject.SetActive(true);
            m_aLoginBtn.gameObject.SetActive(false);
        }
       

        internal void ShowLoginBtn()
        {
            m_aLoginBtn.gameObject.SetActive(true);
            m_aButton.gameObject.SetActive(false);
            UserCenterBtn.gameObject.SetActive(false);

        }
    }
}
