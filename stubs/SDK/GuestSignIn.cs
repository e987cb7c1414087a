// Stand-in for the mobile sign-in SDK under QCSDKCManager: it signs a guest in at once and signs out on request.
using System;

namespace SignInSdk
{
    public static class SdkSignIn
    {
        public const int ResultSuccess = 0;

        /// <summary>
        /// Signs a guest in right away: (result code, user id, access token).
        /// The guest is the same on every run by the same user of this machine.
        /// </summary>
        public static void Login(Action<int, string, string> onResult)
        {
            string strUid = "guest_" + Environment.UserName;
            onResult(ResultSuccess, strUid, strUid + "_token");
        }

        /// <summary>
        /// The guest user center only offers signing out.
        /// </summary>
        public static void ShowUserCenter(Action onLogout)
        {
            onLogout();
        }
    }
}
