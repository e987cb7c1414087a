/*
 * Keeps achievement counters in the play save and grants achievements from the design rows in
 * GameRunTimeData. Each public method first updates or reads one counter and then passes a kind, a
 * parameter and the count to Check. Check adds every matching row that is not yet granted to
 * ltChengJiu and sends one tracking event per row. The two login checks share UpdateDengLu, which
 * changes the counters at most once per local day.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Achievements: each check brings its counter up to date and marks the achievements of that kind
/// whose count is reached (m_aPlayGameSaveData.ltChengJiu), reporting each new one.
/// </summary>
public class ChengJiuManager
{
    public static ChengJiuManager Instance { get { return Singleton<ChengJiuManager>.Instance; } }

    /// <summary>
    /// This property is read afresh on every use, so it always reflects the save GameData holds at
    /// that moment.
    /// </summary>
    private static PlayGameSaveData SaveData { get { return GameData.Instance.m_aSaveData.m_aPlayGameSaveData; } }

    public void CheckLeijiChuangGuanVictory() { Check(T_ChengJiuType.LeijiChuangGuanVictory, 0, SaveData.m_nLeiJiChuangGuanVictory); }

    public void CheckLeijiDaLuanDouVictory() { Check(T_ChengJiuType.LeijiDaLuanDouVictory, 0, SaveData.m_nLeiJiDaLuanDouVictory); }

    public void CheckLeijiTaFangVictory() { Check(T_ChengJiuType.LeijiTaFangVictory, 0, SaveData.m_nLeiJiTaFangVictory); }

    public void CheckLeijiBossVictory(int nBossType)
    {
        BossSceneSaveData a = GameData.Instance.GetBossDataByType(nBossType);
        if (a != null) Check(T_ChengJiuType.LeijiBossVictory, nBossType, a.nVictory);
    }

    public void CheckLeijiDlcVictory(int nSceneSN)
    {
        // A scene is recorded only once. Its own rows use the scene SN with count 1, while rows
        // with parameter 0 use the number of distinct scenes won; winning 101, 102 and then 101
        // again gives 2.
        if (!SaveData.ltDlcVictory.Contains(nSceneSN)) SaveData.ltDlcVictory.Add(nSceneSN);
        Check(T_ChengJiuType.LeijiDlcVictory, nSceneSN, 1);
        Check(T_ChengJiuType.LeijiDlcVictory, 0, SaveData.ltDlcVictory.Count);
    }

    /// <summary>Days logged in one after the other.</summary>
    public void CheckLianxuDengLu()
    {
        UpdateDengLu();
        Check(T_ChengJiuType.LianxuDengLu, 0, SaveData.m_nLianXuDengLu);
    }

    /// <summary>Days logged in, all told.</summary>
    public void CheckLeijiDengLu()
    {
        UpdateDengLu();
        Check(T_ChengJiuType.LeijiDengLu, 0, SaveData.m_nLeiJiDengLu);
    }

    /// <summary>Adds a won fight's skill uses (skill SN -> times) to the totals.</summary>
    public void CheckUseSkill(Dictionary<int, int> mapUseSkill, bool bVictory)
    {
        if (!bVictory || mapUseSkill == null) return;
        foreach (KeyValuePair<int, int> aUse in mapUseSkill)
        {
            KeyValue a = SaveData.ltUseSkill.Find(k => k.m_nKey == aUse.Key);
            if (a == null)
            {
                a = new KeyValue(aUse.Key, 0);
                SaveData.ltUseSkill.Add(a);
            }
            // Totals are floats that are truncated for the check. For example, skill 7 at 10 plus
            // 3 uses gives 13, which grants UseSkill rows with parameter 7 and nCount up to 13.
            a.m_nValue += aUse.Value;
            Check(T_ChengJiuType.UseSkill, aUse.Key, (int)a.m_nValue);
        }
    }

    private static void UpdateDengLu()
    {
        DateTime aToday = DateTime.Now.Date;
        string strToday = aToday.ToString("yyyy-MM-dd");
        // A second call on the same day returns here, so calling both login checks counts the day
        // only once.
        if (SaveData.m_strLastDengLuDay == strToday) return;
        bool bYesterday = SaveData.m_strLastDengLuDay == aToday.AddDays(-1).ToString("yyyy-MM-dd");
        // The streak grows only if the last recorded day was yesterday, so 4 becomes 5. Any other
        // stored day restarts it at 1.
        SaveData.m_nLianXuDengLu = bYesterday ? SaveData.m_nLianXuDengLu + 1 : 1;
        SaveData.m_nLeiJiDengLu++;
        SaveData.m_strLastDengLuDay = strToday;
    }

    private static void Check(T_ChengJiuType eType, int nParam, int nCount)
    {
        foreach (DesignChengJiu a in GameRunTimeData.Instance.m_ltChengJiu)
        {
            // A row needs the exact kind and parameter and a count that has reached nCount.
            // Several rows passed at once are all granted in one pass, and rows already granted
            // are skipped.
            if (a.eType != eType || a.nParam != nParam || nCount < a.nCount || SaveData.ltChengJiu.Contains(a.m_nSN)) continue;
            SaveData.ltChengJiu.Add(a.m_nSN);
            StatisticsManager.Instance.TrackEvent("Key_ChengJiu", new Dictionary<string, object> { { "ChengJiuSN", a.m_nSN } });
        }
    }
}
