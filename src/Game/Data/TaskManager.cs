using System.Collections.Generic;

/// <summary>The player's main and daily tasks, as the task screen lists them; counts fights when playing offline.</summary>
public class TaskManager
{
    /// <summary>Brings each main task's state in line with its count and the table, once per save.</summary>
    public void InitTaskMainData()
    {
        foreach (TaskSaveData a in GameData.Instance.m_aSaveData.ltMainTaskSaveData) RefreshState(a);
        GameData.Instance.m_aSaveData.bMainTaskInit = true;
    }

    public List<TaskSaveData> SortTaskMainData() { return Sort(GameData.Instance.m_aSaveData.ltMainTaskSaveData); }

    public List<TaskSaveData> SortTaskTodayData() { return Sort(GameData.Instance.m_aSaveData.ltDailyTaskSaveData); }

    /// <summary>A stage won: one more for today's stage-win tasks.</summary>
    public void CheckCopyWin() { AddCount(GameData.Instance.m_aSaveData.ltDailyTaskSaveData, T_TaskType.TempleSuccessNum); }

    /// <summary>A stage won: one more for the main stage-win tasks (counted over all days).</summary>
    public void CheckLeiJiCopyWin() { AddCount(GameData.Instance.m_aSaveData.ltMainTaskSaveData, T_TaskType.TempleSuccessNum); }

    private static void AddCount(List<TaskSaveData> lt, T_TaskType eType)
    {
        foreach (TaskSaveData a in lt)
        {
            DesignTaskDailyData aDesign = GetDesign(a.m_nSN);
            if (aDesign == null || aDesign.eTaskType != eType || a.eState != T_State.E_State_GoIng) continue;
            a.m_nCurCount++;
            RefreshState(a);
        }
    }

    private static void RefreshState(TaskSaveData a)
    {
        DesignTaskDailyData aDesign = GetDesign(a.m_nSN);
        if (aDesign != null && a.eState == T_State.E_State_GoIng && a.m_nCurCount >= aDesign.nFinishCondition_Count) a.eState = T_State.Succeed;
    }

    private static DesignTaskDailyData GetDesign(int nSN)
    {
        return GameRunTimeData.Instance.GetDesignDataBaseBySN<DesignTaskDailyData>(T_DesignData.TaskMain, nSN);
    }

    /// <summary>Claimable first, then in progress, then received; by SN within each.</summary>
    private static List<TaskSaveData> Sort(List<TaskSaveData> lt)
    {
        List<TaskSaveData> ltSort = new List<TaskSaveData>(lt);
        ltSort.Sort((a, b) => a.eState != b.eState ? Rank(a.eState).CompareTo(Rank(b.eState)) : a.m_nSN.CompareTo(b.m_nSN));
        return ltSort;
    }

    private static int Rank(T_State e)
    {
        return e == T_State.Succeed ? 0 : e == T_State.E_State_GoIng ? 1 : 2;
    }
}
