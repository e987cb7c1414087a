/*
 * Plain data holders for the player's state, with no logic of their own. GameSaveData is the root
 * that GameData.m_aSaveData holds, and it nests most of the other classes. Field initializers give
 * a new save its starting values, such as world level 1, stage 1-1, and sound, music and shake
 * turned on. Code shown elsewhere reads these fields: GameRunTimeData takes the world level and
 * the DLC unlock list, and TaskManager advances task states by their counts.
 */
using System.Collections.Generic;

// The player's data: what the server sends at login and what the client keeps itself (GameData.m_aSaveData).

public class GameSaveData
{
    public long nGoldNum;
    public long nDiamondNum;
    public long nTalentDust;
    public int nSelectHeroSN;
    public int nCurSelectSkillGroup = 1;
    public int nOpenBagCount;
    public int nOpenNormalLayer;
    public bool bHasRunTimeData;
    public string strCurDay;
    public bool bGuideover;
    public List<int> m_ltGuideStep = new List<int>();
    public bool bMeiRiBaoXiangReceive;
    public bool bMainTaskInit;
    /// <summary>
    /// Sound, music and shake are on by default for a new save.
    /// </summary>
    public bool bOpenSound = true;
    public bool bOpenBG = true;
    public bool bShake = true;
    public WorldSaveData m_aWorldSaveData = new WorldSaveData();
    public List<int> ltWorldRewardRecieve = new List<int>();
    public List<WorldLvRewardSaveData> ltWorldLvRewardSaveData = new List<WorldLvRewardSaveData>();
    public List<ItemSaveData> m_ltItemSaveData = new List<ItemSaveData>();
    public List<HeroSaveData> ltHeroSaveData = new List<HeroSaveData>();
    public List<SkillLv> ltUnLoackSkillLv = new List<SkillLv>();
    public List<List<int>> ltSkillGroup = new List<List<int>>();
    public List<int> ltRandomSkill = new List<int>();
    public List<int> ltRandomTalent = new List<int>();
    public List<int> ltRandomSceneItem = new List<int>();
    /// <summary>
    /// TaskManager counts stage wins into these main tasks and into the daily list below, and it
    /// sorts both lists for the task screen.
    /// </summary>
    public List<TaskSaveData> ltMainTaskSaveData = new List<TaskSaveData>();
    public List<TaskSaveData> ltDailyTaskSaveData = new List<TaskSaveData>();
    public List<SigninSaveData> ltSigninSaveData = new List<SigninSaveData>();
    public List<TempleSaveData> ltTempleSaveData = new List<TempleSaveData>();
    public List<DriftingBottleSaveData> m_ltDriftingBottleSaveData = new List<DriftingBottleSaveData>();
    public AllChallengeSaveData m_aAllChallengeSaveData = new AllChallengeSaveData();
    public ChuangguanLv m_aChuangguanLv = new ChuangguanLv();
    public List<BossSceneSaveData> ltBossSceneSaveData = new List<BossSceneSaveData>();
    /// <summary>
    /// GameRunTimeData.RefreshData copies its ltUnLockSN into the set of unlocked scenes.
    /// </summary>
    public DLCSceneSaveData m_aDLCSceneSaveData = new DLCSceneSaveData();
    public PlayGameSaveData m_aPlayGameSaveData = new PlayGameSaveData();
}

public class WorldSaveData
{
    /// <summary>
    /// Starts at 1, the level that GameRunTimeData.GetCurDesignWordLv looks up for a new save.
    /// </summary>
    public int nLv = 1;
    public int nExp;
}

public class WorldLvRewardSaveData
{
    public int nLv;
    public bool bCanReceive;
    public bool bReceived;
}

public class ItemSaveData
{
    public long nID;
    public int nSN;
    public int nNum;
    public bool bNew;
}

/// <summary>
/// GameRunTimeData.GetItemNumByTypeAndSN reports nExp as the count for a hero reward.
/// </summary>
public class HeroSaveData
{
    public int nSN;
    public int nLv;
    // cards of this hero collected towards the next level
    public int nExp;
}

public class SubTalentData
{
    public int nTalentSN;
    public int nStep;
}

public class SkillLv
{
    public int nSN;
    public int nLv;
    // cards of this skill
    public int nNum;
    public int nBreakLv;
    public int nSoltNum;
    public bool bNew;
    public List<SubTalentData> ltTalent = new List<SubTalentData>();
}

public class TaskSaveData
{
    /// <summary>
    /// m_nSN is a TaskMain table SN. TaskManager counts only tasks in E_State_GoIng and sets
    /// Succeed once m_nCurCount reaches the row's nFinishCondition_Count; for example, a count of 3
    /// needs 3 wins.
    /// </summary>
    public int m_nSN;
    public int m_nCurCount;
    public T_State eState;
}

public class SigninSaveData
{
    /// <summary>
    /// Inside this class T_State means this nested enum, so nState does not use the T_State of
    /// TaskSaveData.
    /// </summary>
    public enum T_State
    {
        None,
        CanGetRw,
        GetedRw,
        UncanGetRw,
    }

    public int nDay;
    public T_State nState;
}

public class TempleSaveData
{
    public int nSN;
    public int nLv;
    public bool bUnLock;
    public bool bFullLv;
    public DesignTempleData aDesignTempleData;
}

public class DriftingBottleSaveData
{
    public int m_nOnlySn;
    public int m_nItemSN;
    // DateTime.ToBinary of the time the bottle was thrown
    public long m_tStartTime;
}

public class ChallengeSaveData
{
    public int nID;
    public T_Quality eQua;
    public List<int> ltFactorSN = new List<int>();
    public int nFinishConditionSN;
    public T_State eChallengeState;
}

public class AllChallengeSaveData
{
    public List<ChallengeSaveData> m_ltChallengeSaveData = new List<ChallengeSaveData>();
}

public class ChuangguanLv
{
    /// <summary>
    /// All four start at 1, so a new save points at stage 1-1, the (nMainLv, nLv) pair that
    /// GetChuangguanLvData takes.
    /// </summary>
    public int nMaxMainLv = 1;
    public int nMaxLv = 1;
    public int nMainLv = 1;
    public int nLv = 1;
    public bool bfirstPass;
    public List<int> ltReceiveRewardData = new List<int>();
}

public class BossSceneSaveData
{
    public int nType;
    public int nCurIndex;
    public int nVictory;
}

public class DLCSceneSaveData
{
    public int m_nNewUnLockSN;
    public List<int> ltUnLockSN = new List<int>();
}

public class PlayGameSaveData
{
    public int m_nLeiJiChuangGuanVictory;
    public int m_nLeiJiDaLuanDouVictory;
    public int m_nLeiJiTaFangVictory;
    public int m_nLeiJiDengLu;
    public int m_nLianXuDengLu;
    public string m_strLastDengLuDay;
    public List<int> ltDlcVictory = new List<int>();
    public List<KeyValue> ltUseSkill = new List<KeyValue>();
    public List<int> ltChengJiu = new List<int>();
}

/// <summary>The saved state of an unfinished fight (restored from FightSaveRestart_S2C).</summary>
public class SaveRunTimeData
{
    public int nHeroSN;
    public int nCurSceneLinkMonsterSN;
    public int nEndLessIndex;
    public int nSceneDataIndex;
    public int m_nSceneType;
    public int m_nSceneSN;
    public int m_nCurCopeSceneIndex;
    public int LastRereshMapLayer;
    public int LastRereshMapSN;
    public int nRandomRoomLayer;
    public int nRandomRoomSN;
    public int nFuHuoCount;
    public int nNoSelect;
    public int nRandomSkillType;
    public bool bDie;
    public bool bLoopNormal;
    public int CurNormalMainLv;
    public int CurNormalLv;
    /// <summary>
    /// Unlike GameSaveData, the lists here without an initializer are null until set. Only
    /// ltRealWuJinTiaozhanBuff starts empty, so code reading the others must check them for null.
    /// </summary>
    public List<KeyValue> ltItemData;
    public List<KeyValue> ltBaseAttribute;
    public List<int> ltSPBuff;
    public List<RunTime_Buff> ltBuff;
    public List<RunTime_Skill> ltSkill;
    public List<KeyValue> ltUseSkill;
    public List<KeyValue> ltKillEnemy;
    public List<SaveRunTimeSummon> ltSaveRunTimeSummon;
    public List<KeyValue> ltRealWuJinTiaozhanBuff = new List<KeyValue>();
    public SaveRunTimeChallengData aSaveRunTimeChallengData;
}

public class SaveRunTimeSummon
{
    public int nSN;
    public int nSkillSN;
    public List<KeyValue> ltBaseAttribute;
}

public class SaveRunTimeChallengData
{
    public int nID;
    public bool bRunTimeFinish;
}

public class PetData
{
}
