/*
 * Drives the login scene from the loading screen to the lobby. Create shows the loading screen and
 * loads the "Login" scene; Init resets scene state, then after 0.1 s opens the login UI and starts
 * the SDK login, and after 0.5 s hides the loading screen. A successful SDK login posts a JSON
 * request to the login web service, whose reply fills GameData, the TCP endpoint and the server
 * list and shows the enter button. Entering connects the TCP socket, and a network login state of
 * 0 switches to the lobby.
 */
using LitJson;
using Proto;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace HotFix
{
    public class HotFixLoginSceneLogic : HotFixLogicSceneBase
    {



        private AudioSource m_aBGM;
        HotFixLoginUILogic m_aLoginUI;
        private RecivezoneGroup m_aRecivezoneGroup;


        public override void Create()
        {
            base.Create();
            m_eLogicSceneType = HotFixT_LogicSceneType.E_Login;
            HotFixSingleton<HotFixUIManager>.Instance.OnOpenLoading(true);
            SceneManager.LoadScene("Login");
        }

        public override void Init()
        {
            base.Init();
            {
                GameObject aBGM = GameObject.Find("BGM");
                // The BGM object may be missing from the scene, in which case m_aBGM stays null.
                m_aBGM = ((null == aBGM) ? null : aBGM.GetComponent<AudioSource>());
            }
            base.Init();
            PublicConst.m_eCurLogicSceneType = m_eLogicSceneType;
            PublicConst.m_eCurSceneType = T_CopeSceneType.E_LOGIN;
            PublicConst.m_aCurCopeScene = null;
            Cmd_ChangeScene commandData = new Cmd_ChangeScene();
            Singleton<CommandManager>.Instance.VQueueCommand(commandData);
            AudioTools.Instance.StopBGM();


            // Time.timeScale is global in Unity, so this undoes any value left by the previous
            // scene.
            Time.timeScale = 1f;

            // The UI opens at 0.1 s, before the loading screen closes at 0.5 s.
            AddDelayTimeEvent(OpenLoginUI, .1f);

            AddDelayTimeEvent(CloseLoaing, .5f);
        }






        protected override void AddMsgReceived()
        {
            base.AddMsgReceived();
            // The network login result comes from this project's command manager and the SDK login
            // result from the main one; RemoveMsgReceived must unregister both.
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(new HotFixCommandListenerDeleagate(OnHandleLogin), HotFixCommandType.CmdType_NetLogin);


            Singleton<CommandManager>.Instance.VAddListener(new CommandListenerDeleagate(OnHandleSDKLogin), CommandType.PC_SDK_Login);
        }

        protected override void RemoveMsgReceived()
        {
            base.RemoveMsgReceived();

            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(new HotFixCommandListenerDeleagate(OnHandleLogin), HotFixCommandType.CmdType_NetLogin);


            Singleton<CommandManager>.Instance.VRemoveListener(new CommandListenerDeleagate(OnHandleSDKLogin), CommandType.PC_SDK_Login);
        }





        void OnHandleSDKLogin(IEngineCommandData cmd)
        {
            Cmd_SdkLogin cmdData = cmd as Cmd_SdkLogin;

            MyLog.Log("OnHandleSDKLogin ", cmdData.bOut);
            // When bOut is set the login button is shown again; otherwise only a result equal to
            // ResultSuccess goes on to the web login request, and any other result does nothing.
            if (cmdData.bOut)
            {
                m_aLoginUI.ShowLoginBtn();
            }
            else
            {
                if (cmdData.result == SDKPublicCount.ResultSuccess)
                {
                    RequestLoginData();
                }
            }
        }



        private void OnHandleLogin(HotFixIEngineCommandData cmd)
        {
            Cmd_NetLogin cmdData = cmd as Cmd_NetLogin;
            // State 0 is the only success case; any other value is logged and the enter button is
            // shown again.
            switch (cmdData.nState)
            {
                case 0:
                    {
                        HotFixSingleton<HotFixLogicManager>.Instance.ChangeToSceneByType(HotFixT_LogicSceneType.E_Lobby);

                    }
                    break;
                default:
                    {
                        MyLog.LogError("登录失败：State：", cmdData.nState);
                        m_aLoginUI?.ShowEnterBtn();
                    }
                    break;

            }
        }


        void CloseLoaing(System.Object obj)
        {
            HotFixSingleton<HotFixUIManager>.Instance.OnOpenLoading(false);
        }

        void OpenLoginUI(System.Object obj)
        {
            m_aLoginUI = new HotFixLoginUILogic();
            m_aLoginUI.Init();
            // Gives the UI a handler for its server toggle, which reports the selected index, and
            // a reference back to this scene.
            m_aLoginUI.OnItem_ToggleValueChangedEventEventEvent = OnItem_ToggleValueChangedEventEventEvent;
            m_aLoginUI.m_aHotFixLoginSceneLogic = this;
            m_aLoginUI.Open();
            //SDK登录改到进入登录UI后执行
            
            QCSDKCManager.login();
           
        }

        void RequestLoginData()
        {
            string url = HotFixPublicConst.loginWebUrl;
            // In debug mode the request goes to the same URL with "_test" appended.
            if (PublicConst.DebugMode)
                url += "_test";

            WiWWW request = WiWWWManager.GetWWW();
            request.OnRequestErrorCallBack = OnRequestErrorCallBack;
            request.OnRequestPostFinishCallback = OnRequestPostFinishCallback;
            SendToLoginData sendData = new SendToLoginData();
            sendData.appkey = "test";
            if (PublicConst.DebugMode)
            {
                // In debug mode a token is made once from the current time's binary form and kept
                // in PlayerPrefs, so later runs send the same token.
                string str = PlayerPrefs.GetString("access_token");
                if (string.IsNullOrEmpty(str))
                {
                    str = DateTime.Now.ToBinary().ToString();
                    PlayerPrefs.SetString("access_token", str);
                }
                sendData.accessToken = str;

            }
            else
            {
                sendData.accessToken = PublicConst.access_token;

            }
            sendData.deviceType = "Android";

            string jsonStr = LitJson.JsonMapper.ToJson(sendData);
            MyLog.Log("RequestLoginData ", url);
            request.RequestPostJson(url, jsonStr);

        }

        void OnItem_ToggleValueChangedEventEventEvent(int obj)
        {
            // Re-parses the reply cached by OnRequestPostFinishCallback; obj is the index into
            // serverInfo, e.g. 2 picks the third server.
            JsonData json = JsonMapper.ToObject(jsonStr);
            int nCode = (int)json["code"];
            if (nCode == 200)
            {

                // The chosen entry replaces the server ids in GameData and the TCP endpoint that
                // OnEnterBtnClick connects to.
                JsonData jdatei = json["data"]["serverInfo"][obj];

                Singleton<GameData>.Instance.Server_group = (int)jdatei["serverGroup"];
                Singleton<GameData>.Instance.ServerId = (int)jdatei["serverId"];                
                Singleton<GameData>.Instance.ServerName = jdatei["serverName"].ToString();


                m_aLoginUI.SetData(Singleton<GameData>.Instance.ServerName,json["data"]["serverInfo"]);
                HotFixPublicConst.TcpUrl = jdatei["ip"].ToString();
                HotFixPublicConst.nPort = (int)jdatei["port"];



            }
            else 
            if (nCode == 400)
            {
                string strInfo = "开服时间：2022.1.5 14:00 - 2022.1.8 14:00"; ;
                // Code 400 shows a notice whose confirm action quits the application.
                Singleton<UIManager>.Instance.OpenMessageBoxOne(strInfo, () => { Application.Quit(); });
            }
            else
            {
                MyLog.LogError("链接服务器错误：Code：", nCode, "Message ", json["message"]);
            }
        }

        /// <summary>
        /// Cached by OnRequestPostFinishCallback for the server toggle handler; the callback's
        /// parameter names shadow these fields, hence the explicit this.
        /// </summary>
        string url = "";
        string jsonStr = "";
        void OnRequestPostFinishCallback(string url, string jsonStr)
        {
            this.url = url;
            this.jsonStr = jsonStr;
            MyLog.Log("OnRequestPostFinishCallback  ", url);

            JsonData json = JsonMapper.ToObject(jsonStr);




            // The reply's "code" picks the branch: 200 succeeds, 400 shows the quit notice,
            // anything else is logged.
            int nCode = (int)json["code"];
            if (nCode == 200)
            {

                PublicConst.game_token = json["data"]["gameToken"].ToString();
                Singleton<StatisticsManager>.Instance.Login(PublicConst.game_token);
                string openId = json["data"]["openId"].ToString();
                // long.Parse throws if openId is not a whole number in range, which stops the rest
                // of this handler.
                long nOpenId = long.Parse(openId);
                Singleton<GameData>.Instance.SetOpenId(nOpenId);


                // The first server in the list is the default until the player picks another
                // through the toggle handler.
                JsonData jdatei = json["data"]["serverInfo"][0];
                HotFixSingleton<HotFixGameData>.Instance.secureStr = json["data"]["secureStr"].ToString();
                Singleton<GameData>.Instance.Server_group = (int)jdatei["serverGroup"];
                Singleton<GameData>.Instance.ServerId = (int)jdatei["serverId"];
                 
                Singleton<GameData>.Instance.ServerName = jdatei["serverName"].ToString();


                m_aLoginUI.SetData(Singleton<GameData>.Instance.ServerName, json["data"]["serverInfo"]);
                HotFixPublicConst.TcpUrl = jdatei["ip"].ToString();
                HotFixPublicConst.nPort = (int)jdatei["port"];


                // The enter button is shown only after the endpoint above has been set.
                m_aLoginUI.ShowEnterBtn();


            }
            else
           if (nCode == 400)
            {
                string strInfo = "开服时间：2022.1.5 14:00 - 2022.1.8 14:00"; ;
                Singleton<UIManager>.Instance.OpenMessageBoxOne(strInfo, () => { Application.Quit(); });
            }
            else
            {
                MyLog.LogError("链接服务器错误：Code：", nCode, "Message ", json["message"]);
            }

        }

        void OnRequestPostFinishCallback1(string url, string jsonStr)
        {
        }



        void OnRequestPostFinishCallback2(string url, string jsonStr)
        {
            // Reads the TCP endpoint straight from "data" instead of a server list, then shows the
            // enter button; any code other than 200 is only logged.
            JsonData json = JsonMapper.ToObject(jsonStr);

            int nCode = (int)json["code"];
            if (nCode == 200)
            {
                HotFixPublicConst.TcpUrl = json["data"]["ip"].ToString();
                HotFixPublicConst.nPort = (int)json["data"]["port"];

                m_aLoginUI.ShowEnterBtn();

            }
            else
            {
                MyLog.LogError("链接服务器错误：Code：", nCode, "Message ", json["message"]);
            }
        }

        void OnRequestErrorCallBack(string strError, string fileName)
        {
            // A failed request is only logged and no button is shown.
            Debug.Log("OnRequestErrorCallBack " + strError);
        }

        internal override void OnHandleConnected()
        {
        }

        internal override void OnHandleDisconnect()
        {
        }


        public override void Release()
        {
            base.Release();
            // The UI is created 0.1 s after Init, so it can still be null if the scene is released
            // sooner.
            m_aLoginUI?.Release();
        }



        public void OnLoginBtnClick()
        {
            QCSDKCManager.login();
        }
        public void OnUserCenterClick()
        {
            QCSDKCManager.Instance.showUserCenter();
        }



        internal void OnEnterBtnClick()
        {
            // Without bUseNet no connection is attempted and a localized message is shown instead.
            if (PublicConst.bUseNet)
            {
                Singleton<StatisticsManager>.Instance.TrackEvent("Key_ConnectSer");

                NetEngine.TcpSocket.Instance.Connect(HotFixPublicConst.TcpUrl, HotFixPublicConst.nPort);
            }
            else
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30004));

            }

        }
    }
}
