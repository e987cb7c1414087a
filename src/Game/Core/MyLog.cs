/*
 * Thin wrappers over Unity's Debug logging that join all arguments into one string; Log prints
 * only when PublicConst.DebugMode is true.
 */
using UnityEngine;

public static class MyLog
{
    // 调试日志：只在调试模式下输出
    public static void Log(params object[] args)
    {
        if (PublicConst.DebugMode)
        {
            Debug.Log(string.Concat(args));
        }
    }

    public static void LogAlways(params object[] args)
    {
        Debug.Log(string.Concat(args));
    }

    public static void LogError(params object[] args)
    {
        Debug.LogError(string.Concat(args));
    }
}
