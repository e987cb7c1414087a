/*
 * Holds shared hot-fix settings as public static fields (login URL, TCP host and port, first-fight
 * monster number, reward item prefab path).
 */
namespace HotFix
{
    public static class HotFixPublicConst
    {
        public static string loginWebUrl = "https://203.0.113.10:8981/user_login/login";
        /// <summary>
        /// These fields are not readonly, so any code can reassign them at runtime.
        /// </summary>
        public static string TcpUrl = "";
        public static int nPort = 0;


        /// <summary>
        /// 首战的怪物SN
        /// </summary>
        public static int FirstFightMonsterSN = 6110000;
        public static string Common_Reward_ItemPath = "Assets/Art/pgbundle/UI/package_hotfix_common/UI_HotFix_Common_Reward_Item.prefab";
    }
}
