/*
 * Layers a window sets in m_eLevel during Init; the login and server windows use Menu.
 */
namespace HotFix
{
    public enum HotFixE_UIWindow_Level
    {
        E_UIWindow_Level_HUD,
        E_UIWindow_Level_Menu,
        E_UIWindow_Level_PopUI,
        E_UIWindow_Level_MsgBox,
        E_UIWindow_Level_LowLoading,
        E_UIWindow_Level_Loading,
        E_UIWindow_Level_Top,
    }
}
