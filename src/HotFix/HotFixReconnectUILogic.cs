/*
 * Registers the reconnect window at the top window level with its UI path and adds no behaviour
 * beyond the base class once loaded.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixReconnectUILogic : HotFixUIBase
    {
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Top;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("ReconnectUI");
        }

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
        }
    }
}
