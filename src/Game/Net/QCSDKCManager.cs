/*
 * Bridges the sign-in SDK to the command queue. Login and the user center pass callbacks that set
 * or clear PublicConst.access_token and queue a Cmd_SdkLogin, with bOut false after a login
 * attempt and true after logout.
 */
using SignInSdk;

public static class SDKPublicCount
{
    public const int ResultSuccess = SdkSignIn.ResultSuccess;
}

/// <summary>
/// 登录SDK的封装：SDK的登录/登出结果转成引擎层命令 Cmd_SdkLogin
/// </summary>
public class QCSDKCManager : Singleton<QCSDKCManager>
{
    public static void login()
    {
        SdkSignIn.Login(Instance.OnLoginResult);
    }

    public void showUserCenter()
    {
        SdkSignIn.ShowUserCenter(OnLogout);
    }

    void OnLoginResult(int nResult, string strUid, string strToken)
    {
        // A failed login leaves the token unchanged, but the queued command still carries the
        // result code.
        if (nResult == SDKPublicCount.ResultSuccess)
        {
            PublicConst.access_token = strToken;
        }
        Cmd_SdkLogin aCmd = new Cmd_SdkLogin();
        aCmd.bOut = false;
        aCmd.result = nResult;
        Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
    }

    void OnLogout()
    {
        PublicConst.access_token = "";
        Cmd_SdkLogin aCmd = new Cmd_SdkLogin();
        aCmd.bOut = true;
        Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
    }
}
