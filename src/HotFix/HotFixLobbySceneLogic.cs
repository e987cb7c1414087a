/*
 * Runs the lobby scene. Create shows the loading screen and loads the Lobby scene. Init then
 * resets shared PublicConst state, applies pending unlocks and messages, starts a date and shop
 * check, and schedules the lobby UI and the end of loading. While the scene is active, UpdateTick
 * drives the player manager, and the registered handlers react to sound, music and start-game
 * commands. StartGame switches to the fight logic scene using the cope scene stored in
 * PublicConst, and Release tears down managers, pools and loaded assets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace HotFix
{
    /// <summary>
    /// 基地场景逻辑类
    /// </summary>
    public class HotFixLobbySceneLogic : HotFixLogicSceneBase
    {
        public Camera m_aMainCamera;
        public AudioSource m_aBGM;
        public bool bShowPetUI = false;
        public PetData m_aSongPet;
        public HotFixLobbyUILogic m_aLobbyUI;

        public override void Create()
        {
            base.Create();
            m_eLogicSceneType = HotFixT_LogicSceneType.E_Lobby;

            // The loading screen stays up until CloseLoaing runs, 1.5 seconds into Init.
            HotFixSingleton<HotFixUIManager>.Instance.OnOpenLoading(true);
            
            SceneManager.LoadScene("Lobby");
        }

        public override void Init()
        {
            // BGM is looked up by object name; Init later sets its volume from the saved OpenBG
            // setting.
            GameObject aBGM = GameObject.Find("BGM");
            m_aBGM = aBGM?.GetComponent<AudioSource>();

            PublicConst.bTiaolou = false;
            base.Init();

            PublicConst.m_eCurLogicSceneType = m_eLogicSceneType;
            // The current cope scene is cleared here, so a challenge or another caller must set it
            // again before StartGame reads its scene name.
            PublicConst.m_eCurSceneType = T_CopeSceneType.Lobby;
            PublicConst.m_aCurCopeScene = null;
            Cmd_ChangeScene acmd = new Cmd_ChangeScene();
            Singleton<CommandManager>.Instance.VQueueCommand(acmd);

            Time.timeScale = 1.0f;
            bShowPetUI = false;
            PublicConst.bShowAD = false;
            PublicConst.m_nCurSceneLinkMonsterSN = 0;
            PublicConst.bHasRunTimeData = Singleton<GameData>.Instance.HasRunTimeData();
            Singleton<GameRunTimeData>.Instance.RefreshData();
            InitRandomRoomData();
            // A nonzero SN marks a DLC scene waiting to unlock. It is applied and then set back to
            // 0 so that it unlocks only once.
            if (Singleton<GameData>.Instance.m_aSaveData.m_aDLCSceneSaveData.m_nNewUnLockSN != 0)
            {
                List<int> lt = new List<int>();
                lt.Add(Singleton<GameData>.Instance.m_aSaveData.m_aDLCSceneSaveData.m_nNewUnLockSN);
                Singleton<GameRunTimeData>.Instance.UnLockSceneData(lt);
                Singleton<GameData>.Instance.SetNewUnLockDLC(0);
            }
            // Main task data is built only while the save says it has not been initialised.
            if (!Singleton<GameData>.Instance.m_aSaveData.bMainTaskInit)
            {
                Singleton<TaskManager>.Instance.InitTaskMainData();
            }

            MonoBehaviourInstance<IEnumeratorTool>.instance.StartCoroutine(CheckShopData());

            Singleton<RandomEventManager>.Instance.GetGlobeEventData();
            // The lobby UI opens 0.1 seconds later through the delayed event.
            AddDelayTimeEvent(OpenLobbyUI, 0.1f);
            // Each flag is cleared before its message opens, so the message shows once each time
            // the flag is set.
            if (PublicConst.bSaveBed)
            {
                PublicConst.bSaveBed = false;
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30001));
            }
            if (PublicConst.bSaveCurBed)
            {
                PublicConst.bSaveCurBed = false;
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30002));
            }

            m_aBGM.volume = Singleton<GameData>.Instance.OpenBG ? 1 : 0;
            CheckFirstStartAdPreLoad();
            AddDelayTimeEvent(CloseLoaing, 1.5f);
        }
        void OpenLobbyUI(object obj)
        {
            m_aLobbyUI = new HotFixLobbyUILogic();
            m_aLobbyUI.Init();
            m_aLobbyUI.Open();
        }
        private void InitRandomRoomData()
        {
            PublicConst.mapRandomRoomCount.Clear();
        }
        void CheckFirstStartAdPreLoad()
        {
        }
        /// <summary>
        /// Handlers added here must match those removed in RemoveMsgReceived, because removal works
        /// by the same delegate and command type.
        /// </summary>
        protected override void AddMsgReceived()
        {
            base.AddMsgReceived();
            Singleton<CommandManager>.Instance.VAddListener(ShowGuideUI, CommandType.SendEvent);

            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnOpenSound, HotFixCommandType.CmdType_OpenSound);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnOpenBG, HotFixCommandType.CmdType_OpenBG);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnStartGame, HotFixCommandType.CmdType_StartGame);
        }
        protected override void RemoveMsgReceived()
        {
            base.RemoveMsgReceived();
            Singleton<CommandManager>.Instance.VRemoveListener(ShowGuideUI, CommandType.SendEvent);

            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnOpenSound, HotFixCommandType.CmdType_OpenSound);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnOpenBG, HotFixCommandType.CmdType_OpenBG);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnStartGame, HotFixCommandType.CmdType_StartGame);
        }
        private void OnStartGame(HotFixIEngineCommandData cmd)
        {
            StartGame();
        }
        private void ShowGuideUI(IEngineCommandData cmd)
        {
        }
        private void CloseLoaing(object obj)
        {
            HotFixSingleton<HotFixUIManager>.Instance.OnOpenLoading(false);
        }
        /// <summary>
        /// Daily and login checks run with whatever time was returned. The shop refresh runs only
        /// when that time came with network access.
        /// </summary>
        IEnumerator CheckShopData()
        {
            bool bHasNetWork = false;
            System.DateTime aDateTime = MyTools.GetBeijingTime(ref bHasNetWork);
            Singleton<GameData>.Instance.CheckOtherDay(aDateTime);
            Singleton<ChengJiuManager>.Instance.CheckLianxuDengLu();
            Singleton<ChengJiuManager>.Instance.CheckLeijiDengLu();
            if (!bHasNetWork)
            {
                MyLog.Log("请连接网络");

                yield return null;
            }
            else
            {
                MyTools.RefershShopData(aDateTime, false);
            }
            yield return null;
        }

        /// <summary>
        /// Stores the frame delta in PublicConst for other code, then ticks the player manager.
        /// </summary>
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
            PublicConst.fDeltaTime = deltaTime;
            Singleton<PlayerManager>.Instance.Tick(deltaTime);
        }

        /// <summary>
        /// Teardown order is lobby UI, then player and map managers, then the enemy pool, then
        /// bundles and spawned objects. After that, unused assets are unloaded and a GC collection
        /// is forced.
        /// </summary>
        public override void Release()
        {
            base.Release();
            m_aLobbyUI?.Release();
            m_aLobbyUI = null;
            PlayerManager.Instance.Release();
            MapManager.Instance.Release();
            EngineFactory.EnemyPool.DestroyAllPrefabPool();

            PackageLoader.Instance.ReleaseBundleExStand();
            Singleton<ResouceLoadManager>.Instance.ClearSpawn();
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        /// <summary>
        /// The logic scene switches to fight first, then a command carrying the stored cope scene
        /// name is queued. PublicConst.m_aCurCopeScene must be set before this call.
        /// </summary>
        internal void StartGame()
        {
            HotFixLogicManager.Instance.ChangeToSceneByType(HotFixT_LogicSceneType.E_Fight);
            Cmd_ChangeToFightScene aCmd_ChangeToFightScene = new Cmd_ChangeToFightScene();
            aCmd_ChangeToFightScene.bFightScene = true;
            MyLog.Log("PublicConst.m_aCurCopeScene.m_strSceneName" + PublicConst.m_aCurCopeScene.m_strSceneName);
            aCmd_ChangeToFightScene.strSceneName = PublicConst.m_aCurCopeScene.m_strSceneName;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ChangeToFightScene);
        }

        private void OnOpenSound(HotFixIEngineCommandData cmd)
        {
        }

        /// <summary>
        /// bchangeSave decides whether the setting is saved to GameData. The volume changes either
        /// way, to 1 when bOpen is true and to 0 otherwise.
        /// </summary>
        private void OnOpenBG(HotFixIEngineCommandData cmd)
        {     
            HotFixCmd_OpenBG aHotFixCmd_OpenBG = cmd as HotFixCmd_OpenBG;
            if(aHotFixCmd_OpenBG.bchangeSave)
            Singleton<GameData>.Instance.OpenBG = aHotFixCmd_OpenBG.bOpen;
            m_aBGM.volume = aHotFixCmd_OpenBG.bOpen ? 1 : 0;
        }

    }
}
