/*
 * Base window that lazily loads its asset, parents it under a manager level node and tracks open
 * state. Open adds listeners, then either loads the object through LoadResource (which calls
 * InitLoadSucceeObj and OnUIOpen) or reattaches the cached one, and registers with
 * HotFixUIManager. Close undoes this and parks the object under a hide node, and Release also
 * destroys it. Subclasses set UI_PATH and m_eLevel in Init before Open.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
	public abstract class HotFixUIBase : HotFixBase
	{
		// UI在动态加载UI资源时的路径
		protected string UI_PATH;
		// UI是否打开
		private bool m_bOpen = false;

        public bool bOpen
        {
            get
            {
                return m_bOpen;
            }
            protected set
            {
                m_bOpen = value;
            }
        }
		// UI资源是否已下载
		protected bool bLoadObj = false;
		// UI是否初始化
		public bool IsInit = false;

		// UI动态加载资源后生成的GameObejct
		protected GameObject m_aUIObj;

		//WindowLevel
		protected HotFixE_UIWindow_Level m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_HUD;

		protected bool m_bHasSubUI = false;

		protected GameObject m_UIObj
		{
			get
			{
				return m_aUIObj;
			}
			set
			{
				m_aUIObj = value;
			}
		}

		public HotFixE_UIWindow_Level GetUIWindowLevel
		{
			get
			{
				return m_eLevel;
			}
		}

		public bool GetHasSubUI
		{
			get
			{
				return m_bHasSubUI;
			}
		}

		public virtual void Init()
		{
			IsInit = true;
		}

		public override void Release()
		{
			base.Release();

            // Close runs before the destroy so the window is unregistered first; clearing bLoadObj
            // makes the next Open load again.
            Close();

            if (null != m_UIObj)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_UIObj.transform);
                m_UIObj = null;
            }
            bLoadObj = false;
		}


		public virtual void OnUIOpen()
		{

		}

		public virtual void InitLoadSucceeObj()
		{
			if (m_UIObj == null) return;

			bLoadObj = true;
		}

		protected virtual void AddListener()
		{

		}
		protected virtual void RemoveListener()
		{

		}

		//------------------------------------------UI显示类通用的业务逻辑处理

		public virtual void Open()
		{
			// Repeated Open calls return here, so listeners and manager registration happen once
			// per open.
			if (bOpen)
			{
				return;
			}

			bOpen = true;
			m_bHasSubUI = false;

			AddListener();

			if (!bLoadObj)
			{
				LoadResource();
			}
			else
			{
				m_UIObj.transform.SetParent(HotFixUIManager.Instance.GetUILevelParent(m_eLevel), false);
				// Moving it last draws it above its siblings under the same level node.
				m_UIObj.transform.SetAsLastSibling();
				OnUIOpen();
			}

			HotFixUIManager.Instance.AddUI(this);
            
		}

		private void LoadResource()
		{
            GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(UI_PATH, null);

            m_UIObj = aObj;
			m_UIObj.transform.SetParent(HotFixUIManager.Instance.GetUILevelParent(m_eLevel), false);
			m_UIObj.transform.localPosition = Vector3.zero;
			m_UIObj.transform.localScale = Vector3.one;

			InitLoadSucceeObj();
			OnUIOpen();
		}

		//  关闭UI
		public virtual void Close()
		{
            bOpen = false;
			m_bHasSubUI = false;
			//  将UI从打开的UI列表中删除
			HotFixUIManager.Instance.RemoveUI(this);
			RemoveListener();

			//  删除UI下的所有延时器添加的事件
			DelAllDelayTimeEvent();

			// 进游戏时用的，会出现带ui一起切场景，导致调用UI销毁时，对象为空的情况
			if (null != m_UIObj) {
				// Parked rather than destroyed, so the next Open reuses it without loading.
				m_UIObj.transform.SetParent(Singleton<UIManager>.Instance.m_aHideParent,false);
			}
			
		}

		public override void UpdateTick(float deltaTime)
		{
			base.UpdateTick(deltaTime);
		}

		public virtual void Show(bool show)
		{
			if (null != m_UIObj)
			{
				m_UIObj.SetActive(show);
			}

		}

        public Transform Find(string strName, Transform aTransform = null)
        {
            // Returns null before loading; the search starts at aTransform or, if none is given,
            // at the root of m_UIObj.
            if (null == m_aUIObj) return null;

            if (aTransform == null)
            {
                aTransform = m_aUIObj.transform;
            }

            return MyTools.FindChildByName(aTransform, strName);
        }
	}
}
