/*
 * Integer keys naming which client save entry a server message carries.
 */
namespace HotFix
{
    public class ClientSaveDataKey
    {
        public const int Key_Guideover = 1;
        public const int Key_Guide = 2;
    }
}
