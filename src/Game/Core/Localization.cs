/*
 * Loads a JSON object of key-to-text pairs from a file beside the application on the first lookup
 * and answers later lookups from that cached map. StringData exposes fixed keys as properties that
 * each go through this lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// 多语言文本：按键取当前语言的文字（语言表 Assets/Localization.json）
/// </summary>
public static class Localization
{
    public const string TablePath = "Assets/Localization.json";

    private static Dictionary<string, string> s_mapText;

    public static string Get(string strKey)
    {
        if (s_mapText == null)
        {
            // Resolved against AppContext.BaseDirectory, not the working directory.
            string strFile = Path.Combine(AppContext.BaseDirectory, TablePath);
            // If reading or parsing throws, the exception reaches the caller and the map stays
            // null, so the next call tries again.
            s_mapText = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(strFile));
        }
        // Keys match case-sensitively with the default comparer.
        string strText;
        // 没有翻译的键原样显示，方便发现漏配
        return s_mapText.TryGetValue(strKey, out strText) ? strText : strKey;
    }
}

/// <summary>
/// 界面上的固定文字（来自语言表）
/// </summary>
public static class StringData
{
    /// <summary>
    /// Each access calls Get, so the text comes from the shared cached map and a missing entry
    /// shows the key itself.
    /// </summary>
    public static string wujing_1 { get { return Localization.Get("wujing_1"); } }
    public static string wujing_2 { get { return Localization.Get("wujing_2"); } }
    public static string wujing_3 { get { return Localization.Get("wujing_3"); } }
    public static string shibai_1 { get { return Localization.Get("shibai_1"); } }
    public static string goufei_3 { get { return Localization.Get("goufei_3"); } }
    public static string tafang_1 { get { return Localization.Get("tafang_1"); } }
    public static string tafang_2 { get { return Localization.Get("tafang_2"); } }
    public static string daluandou_4 { get { return Localization.Get("daluandou_4"); } }
    public static string daluandou_5 { get { return Localization.Get("daluandou_5"); } }
    public static string daluandou_6 { get { return Localization.Get("daluandou_6"); } }
    public static string daluandou_7 { get { return Localization.Get("daluandou_7"); } }
    public static string daluandou_8 { get { return Localization.Get("daluandou_8"); } }
    public static string daluandou_9 { get { return Localization.Get("daluandou_9"); } }
}
