/*
 * Minimal window that loads the HotFixUI asset at menu level and logs a message when its Button1
 * child is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
	// 测试更新逻辑确认UI热更正确代码

	public class HotFixUI : HotFixUIBase
	{
		public Button m_aButton;
		public override void Init()
		{
			base.Init();

			// Set after base.Init; Open then loads UI_PATH and parents the object under the menu
			// level node.
			UI_PATH = "HotFixUI";
			m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
		}

		//------------------------------------------UI显示类通用的业务逻辑处理

		public override void Open()
		{
			base.Open();
		}

		protected override void AddListener()
		{
			base.AddListener();
		}

		private void OnHandleTestCMD(IEngineCommandData cmd)
		{


		}

		public override void InitLoadSucceeObj()
		{
			base.InitLoadSucceeObj();

			// 获取节点，指定调用函数OnClick
            m_aButton = m_UIObj.transform.Find("Button1")?.GetComponent<Button>();
			// Wired once per load, since InitLoadSucceeObj is called from LoadResource.
			m_aButton.onClick.AddListener(OnClick);

		}

		private void OnClick()
		{
			Debug.Log("HotFixUI OnClick Button1 ");
		}

		public void OnClick2()
		{
			Debug.Log("OnClick2 Button1 ");
		}

		public override void OnUIOpen()
		{
			base.OnUIOpen();

		}
	}

}
