/*
 * Central registry and factory for hot-fix windows. Its constructor runs on first Instance access;
 * it finds the tagged UI root, camera and hide node plus one named child per window level, then
 * fills a key-to-prefab-path table. Open windows add and remove themselves through AddUI and
 * RemoveUI, Tick forwards time to each open window, and Release releases them all. The Open
 * methods lazily create one logic object per window kind, call Init once and reuse it, setting
 * fresh data before each Open.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace HotFix
{
	public class HotFixUIManager : HotFixSingleton<HotFixUIManager>
	{

        /// <summary>
        /// Null when no object is tagged MainCamera or that object has no Camera component.
        /// </summary>
        public Camera UICamera
        {
            get
            {
                return m_aUICamera;
            }
        }

		/// <summary>
		/// Read from the UIRoot object with GetComponent, so each is null if that component is
		/// missing.
		/// </summary>
		public RectTransform UIRootRectTransform;
		public Canvas UIRootCanvas;

		//  UI的Camera
		private Camera m_aUICamera;

		//  在其他场景使用的缓存节点（由于会删除UI的显示节点，使用Hide只隐藏，可以保留节点，提高效率）
		public Transform m_aHideParent;

		private HotFixUIBase m_aCurUI;

        public HotFixUIManager()
        {
            // Objects tagged UIRoot and Hide must exist in the scene, because .transform is read
            // on the lookup result without a null check.
            m_aUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
			UIRootCanvas = m_aUIRoot.GetComponent<Canvas>();
			// Unlike the other tag lookups, this one is null-checked, so a missing camera only
			// leaves m_aUICamera null.
			GameObject obj2 = GameObject.FindGameObjectWithTag("MainCamera");
			if (null != obj2)
				m_aUICamera = obj2.GetComponent<Camera>();

			//  缓存的节点
			m_aHideParent = GameObject.FindGameObjectWithTag("Hide").transform;

			Transform aUIRootTransform = m_aUIRoot;
			UIRootRectTransform = aUIRootTransform.GetComponent<RectTransform>();
			// Each lookup is by direct child name under the root; a missing child leaves that
			// level's parent null, which GetUILevelParent then returns.
			m_aHUDParent = aUIRootTransform.transform.Find("HUDParent");
			m_aMenuParent = aUIRootTransform.transform.Find("MenuParent");
			m_aPopUIParent = aUIRootTransform.transform.Find("PopUIParent");
			m_aMsgBoxParent = aUIRootTransform.transform.Find("MsgBoxParent");
			m_aLowLoadingParent = aUIRootTransform.transform.Find("LowLoading");
			m_aLoadingParent = aUIRootTransform.transform.Find("LoadingParent");
			m_aTopParent = aUIRootTransform.transform.Find("TopParent");


			// Runs once per manager; Dictionary.Add throws on a repeated key, so a second
			// InitUIPath call on the same instance fails.
			InitUIPath();
        }

		private Transform m_aUIRoot;
		private Transform m_aHUDParent;
		private Transform m_aMenuParent;
		private Transform m_aPopUIParent;
		private Transform m_aMsgBoxParent;
		private Transform m_aLowLoadingParent;
		private Transform m_aLoadingParent;
		private Transform m_aTopParent;
		//EffectName
		private Transform m_aGetingEffect;

		//存了哪些界面
		private List<HotFixUIBase> m_ltUIBase = new List<HotFixUIBase>();

		//存了哪些界面
		private Dictionary<string, GameObject> m_mapUI = new Dictionary<string, GameObject>();

		// 存储图集的Map（图集名,图集）
		private Dictionary<string, UnityEngine.U2D.SpriteAtlas> m_mapSpriteAtlas = new Dictionary<string, UnityEngine.U2D.SpriteAtlas>();


		/// <summary>
		/// Appended in open order; returns the count after adding, so the first registered window
		/// gets 1.
		/// </summary>
		public int AddUI(HotFixUIBase _ui)
		{
			m_ltUIBase.Add(_ui);
			return m_ltUIBase.Count;
		}

		/// <summary>
		/// Matches the exact runtime type, not subclasses, and returns the earliest registered
		/// match or null.
		/// </summary>
		public HotFixUIBase GetUI(System.Type uiType)
		{
			return m_ltUIBase.FirstOrDefault(_ui => _ui.GetType() == uiType);
		}

		/// <summary>
		/// Has no effect when the window is absent, as when Release closes a window that was never
		/// opened.
		/// </summary>
		public void RemoveUI(HotFixUIBase _ui)
		{
			m_ltUIBase.Remove(_ui);
		}
		public void Release()
		{
			// Walks backwards because each window's Release calls Close, which removes that window
			// from this list; the final Clear empties whatever remains.
			for (int i = m_ltUIBase.Count - 1; i >= 0; i--)
			{
				m_ltUIBase[i].Release();
			}
			m_ltUIBase.Clear();
		}

		/// <summary>
		/// Maps a window level to its node under the UI root; any level not listed yields null.
		/// </summary>
		public Transform GetUILevelParent(HotFixE_UIWindow_Level eLevel)
		{
			switch (eLevel)
			{
				case HotFixE_UIWindow_Level.E_UIWindow_Level_HUD:
					return m_aHUDParent;
				case HotFixE_UIWindow_Level.E_UIWindow_Level_Menu:
					return m_aMenuParent;
				case HotFixE_UIWindow_Level.E_UIWindow_Level_PopUI:
					return m_aPopUIParent;
				case HotFixE_UIWindow_Level.E_UIWindow_Level_MsgBox:
					return m_aMsgBoxParent;
				case HotFixE_UIWindow_Level.E_UIWindow_Level_LowLoading:
					return m_aLowLoadingParent;
				case HotFixE_UIWindow_Level.E_UIWindow_Level_Loading:
					return m_aLoadingParent;
				case HotFixE_UIWindow_Level.E_UIWindow_Level_Top:
					return m_aTopParent;
				default:
					return null;
			}
		}

		/// <summary>
		/// Iterates by index over the live list; each open window runs its delayed events and then
		/// its UpdateTick.
		/// </summary>
		public void Tick(float deltaTime)
		{
			for (int i = 0; i < m_ltUIBase.Count; i++)
			{
				m_ltUIBase[i].Tick(deltaTime);
			}
		}

		/// <summary>
		/// Returns null for a path with no stored object.
		/// </summary>
		public GameObject GetMainObjByPath(string strPath)
		{
			if (m_mapUI.ContainsKey(strPath))
			{
				return m_mapUI[strPath];
			}
			else
			{
				return null;
			}
		}

		public void OpenUI<T>() where T : HotFixUIBase
		{

		}
		// 打开加载界面
        LoaingUILogic m_aLoading;
		/// <summary>
		/// Creates and initialises the loading window on the first open request only; a close
		/// request before any open does nothing.
		/// </summary>
		public void OnOpenLoading(bool bOpen)
		{
			if (bOpen)
			{
				if(m_aLoading == null)
				{
					m_aLoading = new LoaingUILogic();
					m_aLoading.Init();
				}

				// Reached on every open request, whether the window was just created or already
				// existed.
				m_aLoading.Open();
			}
			else
			{
				if(m_aLoading != null)
				{
					m_aLoading.Close();
				}
			}
		}

        HotFixReconnectUILogic m_aHotFixReconnectUILogic;
        /// <summary>
        /// Same lazy create-once pattern as OnOpenLoading, applied to the reconnect window.
        /// </summary>
        public void OnOpenReconnectUI(bool bOpen)
        {
            if (bOpen)
            {
                if (m_aHotFixReconnectUILogic == null)
                {
                    m_aHotFixReconnectUILogic = new HotFixReconnectUILogic();
                    m_aHotFixReconnectUILogic.Init();
                }

                m_aHotFixReconnectUILogic.Open();
            }
            else
            {
                if (m_aHotFixReconnectUILogic != null)
                {
                    m_aHotFixReconnectUILogic.Close();
                }
            }
        }

        /// <summary>
        /// Keys that windows use to look up prefab asset paths; keys are case-sensitive, so
        /// hotfixCommonreward does not match an all-lowercase key.
        /// </summary>
        Dictionary<string, string> m_mapUIPath = new Dictionary<string, string>();
        public void InitUIPath()
        {
            //服务器ip切换
            m_mapUIPath.Add("hotfixserver", "Assets/Art/pgbundle/UI/package_loginui/hotfixserverui.prefab");

            m_mapUIPath.Add("hotfixchangesceneui", "Assets/Art/pgbundle/UI/package_mainui/ChangeSceneUI.prefab");
			m_mapUIPath.Add("hotfixshowbosstips", "Assets/Art/pgbundle/UI/package_mainui/ShowBossTips.prefab");
            m_mapUIPath.Add("hotfixrandomroomtips", "Assets/Art/pgbundle/UI/package_mainui/RandomRoomTips.prefab");
            m_mapUIPath.Add("hotfixdaluandou", "Assets/Art/pgbundle/UI/package_mainui/Daluandouxuanjineng.prefab");
            m_mapUIPath.Add("hotfixshowvictoryui", "Assets/Art/pgbundle/UI/package_endui/EndUI.prefab");
            m_mapUIPath.Add("hotfixchallengeui", "Assets/Art/pgbundle/UI/package_hotfix_challenge/UI_HotFix_Challenge.prefab");
            m_mapUIPath.Add("hotfixwaiguaui", "Assets/Art/pgbundle/UI/package_hotfix_waigua/WaiGua.prefab");
            
            m_mapUIPath.Add("hotfixcommonnewskillui", "Assets/Art/pgbundle/UI/package_hotfix_common/UI_HotFix_Common_NewSkill.prefab");
			m_mapUIPath.Add("hotfixcommonupui", "Assets/Art/pgbundle/UI/package_hotfix_common/UI_HotFix_Common_Up.prefab");
			m_mapUIPath.Add("hotfixCommonreward", "Assets/Art/pgbundle/UI/package_hotfix_common/UI_HotFix_Common_Reward.prefab");
			m_mapUIPath.Add("hotfixcommontianfuui", "Assets/Art/pgbundle/UI/package_hotfix_common/UI_HotFix_Common_TianFu.prefab");
			
			m_mapUIPath.Add("hotfixtempleui", "Assets/Art/pgbundle/UI/package_hotfix_temple/UI_HotFix_Temple.prefab");

			m_mapUIPath.Add("hotfixchuangguanui", "Assets/Art/pgbundle/UI/package_hotfix_chuangguan/UI_HotFix_ChuangGuan.prefab");
			m_mapUIPath.Add("hotfixcustomsclearancerewardui", "Assets/Art/pgbundle/UI/package_hotfix_chuangguan/CustomsClearanceReward.prefab");
			m_mapUIPath.Add("hotfixjuneichallengelook", "Assets/Art/pgbundle/UI/package_hotfix_mainmenu/HotFix_UI_JuNeiTiaoZhan.prefab");
			m_mapUIPath.Add("hotfixbagui", "Assets/Art/pgbundle/UI/package_hotfix_bagui/UI_HotFix_Bag.prefab");
			m_mapUIPath.Add("hotfixworldui", "Assets/Art/pgbundle/UI/package_hotfix_worldui/UI_HotFix_World.prefab");
			m_mapUIPath.Add("hotfixtask", "Assets/Art/pgbundle/UI/package_hotfix_taskui/UI_HotFix_Task.prefab");
			m_mapUIPath.Add("hotfixreward", "Assets/Art/pgbundle/UI/package_hotfix_rewardui/UI_HotFix_Reward.prefab");
			m_mapUIPath.Add("hotfixmainmenuui", "Assets/Art/pgbundle/UI/package_hotfix_mainmenu/UI_Fix_MainMenu.prefab");
			m_mapUIPath.Add("hotfixDriftingBottleui", "Assets/Art/pgbundle/UI/package_hotfix_driftingbottleui/UI_HotFix_DriftingBottle.prefab");	
			m_mapUIPath.Add("hotfixheroui", "Assets/Art/pgbundle/UI/package_hotfix_lobbyui/UI_HotFix_Hero.prefab");
			m_mapUIPath.Add("hotfixherostoryui", "Assets/Art/pgbundle/UI/package_hotfix_lobbyui/Hero_StoryUI.prefab");
			m_mapUIPath.Add("hotfixshangzhenui", "Assets/Art/pgbundle/UI/package_hotfix_skillui/Skill_ShangZhenUI.prefab");
			m_mapUIPath.Add("hotfixskillupgradeui", "Assets/Art/pgbundle/UI/package_hotfix_skillui/Skill_Upgrade.prefab");
			m_mapUIPath.Add("hotfixskillui", "Assets/Art/pgbundle/UI/package_hotfix_skillui/UI_HotFix_Skill.prefab");
			m_mapUIPath.Add("hotfixlobbyui", "Assets/Art/pgbundle/UI/package_hotfix_lobbyui/UI_HotFix_Lobby.prefab");

			// 公共
			m_mapUIPath.Add("hotfixslideup", "Assets/Art/pgbundle/UI/package_sliderup/sliderup.prefab");
			m_mapUIPath.Add("hotfixloginui", "Assets/Art/pgbundle/UI/package_loginui/hotfixloginui.prefab");
            m_mapUIPath.Add("ReconnectUI", "Assets/Art/pgbundle/UI/package_tipsui/ReconnectUI.prefab");
            m_mapUIPath.Add("signinui", "Assets/Art/pgbundle/UI/package_activity/SigninUI.prefab");
            m_mapUIPath.Add("guideui", "Assets/Art/pgbundle/UI/package_guideuinew/GuideUI.prefab");
            
            

            m_mapUIPath.Add("tiaozhan", "Assets/Art/pgbundle/UI/package_tiaozhanui/TiaoZhanUI.prefab");
            m_mapUIPath.Add("skillui", "Assets/Art/pgbundle/UI/package_skillui/SkillUI.prefab");


            //老的花钱ui
            m_mapUIPath.Add("shopui", "Assets/Art/pgbundle/UI/package_shop/LobbyShopUI.prefab");
            m_mapUIPath.Add("petui", "Assets/Art/pgbundle/UI/package_petui/PetUI.prefab");
            m_mapUIPath.Add("heroui", "Assets/Art/pgbundle/UI/package_heroui/HeroUI.prefab");



            m_mapUIPath.Add("dlc", "Assets/Art/pgbundle/UI/package_dlc/DLCUI.prefab");
            m_mapUIPath.Add("chuangguanui", "Assets/Art/pgbundle/UI/package_chuangguanui/LobbyChuangGuanUI.prefab");
            m_mapUIPath.Add("chengjiuui", "Assets/Art/pgbundle/UI/package_chengjiuui/ChengJiuUI.prefab");
            m_mapUIPath.Add("lobbyui", "Assets/Art/pgbundle/UI/package_lobbyui/LobbUINew.prefab");
            m_mapUIPath.Add("cdkui", "Assets/Art/pgbundle/UI/package_cdkey/CDKeyUI.prefab");
            m_mapUIPath.Add("pingjiaui", "Assets/Art/pgbundle/UI/package_pingjiaui/PingJiaBoxUI.prefab");
            m_mapUIPath.Add("showlobbyherodataui", "Assets/Art/pgbundle/UI/package_showplayerdata/ShowLobbyHeroDataUI.prefab");
            m_mapUIPath.Add("pauseinlobbyui", "Assets/Art/pgbundle/UI/package_lobbyui/PauseInLobbyUI.prefab");

            m_mapUIPath.Add("showplayerdataui", "Assets/Art/pgbundle/UI/package_showplayerdata/ShowPlayerDataUI.prefab");
            m_mapUIPath.Add("unlocksceneui", "Assets/Art/pgbundle/UI/package_dlc/UnLockSceneUI.prefab");

            m_mapUIPath.Add("chuangguang", "Assets/Art/pgbundle/UI/package_chuangguang/Chuangguang.prefab");
            m_mapUIPath.Add("loading", "Assets/Art/pgbundle/UI/package_loadingui/Loading.prefab");
            m_mapUIPath.Add("tipsui", "Assets/Art/pgbundle/UI/package_tipsui/TipsUI.prefab");
            m_mapUIPath.Add("messageboxui", "Assets/Art/pgbundle/UI/package_messagebox/MessageBoxUI.prefab");
            m_mapUIPath.Add("admessageboxui", "Assets/Art/pgbundle/UI/package_admessagebox/ADMessageBoxUI.prefab");
            m_mapUIPath.Add("spreawardui", "Assets/Art/pgbundle/UI/package_reawardui/SpReawardUI.prefab");

        }

        /// <summary>
        /// Returns null for unknown keys instead of throwing.
        /// </summary>
        public string GetUIPath(string strKey)
        {
            if (m_mapUIPath.ContainsKey(strKey)) return m_mapUIPath[strKey];
            else return null;
        }

        /// <summary>
        /// SetData is called before Open on every call, so the skill and level data are in place
        /// when the window opens.
        /// </summary>
        public void OpenaTianFuXiangQingUILogic(int nSN, int nSkill,int nLv)
        {
            if (m_aHotFixCommonTianFuXiangQingUILogic == null)
            {
                m_aHotFixCommonTianFuXiangQingUILogic = new HotFixCommonTianFuXiangQingUILogic();
                m_aHotFixCommonTianFuXiangQingUILogic.Init();
            }
            m_aHotFixCommonTianFuXiangQingUILogic.SetData(nSN, nSkill, nLv);
            m_aHotFixCommonTianFuXiangQingUILogic.Open();
        }
        /// <summary>
        /// Null until the first OpenaTianFuXiangQingUILogic call, after which that same instance is
        /// reused.
        /// </summary>
        public HotFixCommonTianFuXiangQingUILogic m_aHotFixCommonTianFuXiangQingUILogic;


        /// <summary>
        /// Same order for rewards: the item list and title are set before Open on each call.
        /// </summary>
        public void OpenaCommonRewardUILogic(List<CommonItemClass> ltCommonItemClass,string strTitleName)
        {
            if (m_aHotFixCommonRewardUILogic == null)
            {
                m_aHotFixCommonRewardUILogic = new HotFixCommonRewardUILogic();
                m_aHotFixCommonRewardUILogic.Init();
            }
            m_aHotFixCommonRewardUILogic.SetData(ltCommonItemClass, strTitleName);
            m_aHotFixCommonRewardUILogic.Open();
        }
        /// <summary>
        /// Null until the first OpenaCommonRewardUILogic call, after which that same instance is
        /// reused.
        /// </summary>
        public HotFixCommonRewardUILogic m_aHotFixCommonRewardUILogic;       

        /// <summary>
        /// The window is created even for a close request, so the Close branch always has an object
        /// to act on.
        /// </summary>
        public void OpenaGuideNewUILogic(bool bOpen, T_GuideStep eStep)
        {
            if (m_aHotFixGuideNewUILogic == null)
            {
                m_aHotFixGuideNewUILogic = new HotFixGuideNewUILogic();
                m_aHotFixGuideNewUILogic.Init();
            }
            if (bOpen)
            {
                // The step is recorded in PublicConst first; an open window switches step in
                // place, while a closed one gets m_eCurStep set before Open.
                PublicConst.m_eCurGuideStep = eStep;
                if (m_aHotFixGuideNewUILogic.bOpen)
                {
                    m_aHotFixGuideNewUILogic.ChangeGuideStep(eStep);
                }
                else
                {
                    m_aHotFixGuideNewUILogic.m_eCurStep = eStep;
                    m_aHotFixGuideNewUILogic.Open();
                }
            }
            else
            {
                m_aHotFixGuideNewUILogic.Close();
            }
        }
        /// <summary>
        /// Created on the first OpenaGuideNewUILogic call, whether that call opens or closes.
        /// </summary>
        public HotFixGuideNewUILogic m_aHotFixGuideNewUILogic;

        /// <summary>
        /// Does nothing until the guide window has been created by OpenaGuideNewUILogic.
        /// </summary>
        public void GuideNewGoToNext()
        {
            if(m_aHotFixGuideNewUILogic != null)
            {
                m_aHotFixGuideNewUILogic.GotoNext();
            }
        }

    }
}
