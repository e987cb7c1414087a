/*
 * Logic scene kinds, numbered 0 to 3 by order: main, fight, login and lobby.
 */
namespace HotFix
{
    public enum HotFixT_LogicSceneType
    {
        E_Main,
        E_Fight,
        E_Login,
        E_Lobby,
    }
}
