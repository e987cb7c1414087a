/*
 * Data classes for a battle instance: its type, the floors with their enemy waves, enemy pools per
 * category, and random weights. Subclasses add DLC unlock data and the settings of time-limited
 * rooms. These classes hold values only and have no behavior. MainGameSceneLogic reads some of
 * them, such as the room's display name and the time limit.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 副本（一次战斗）的设计数据
/// </summary>
public class CopeSceneData : DesignDataBase
{
    public T_CopeSceneType m_eCopeSceneType;
    public T_BossCopeSceneType m_eBossCopeSceneType;
    // 战斗都在 Fight 场景里打（房间的数据没有写场景名）
    public string m_strSceneName = "Fight";
    public string m_strMapPreferName;
    /// <summary>
    /// MainGameSceneLogic.ChangeSubCopeSceneData shows this as the room name.
    /// </summary>
    public string m_strShowCopeName;
    public string strRuleDes;
    public string strNextLvDes;
    public string strShenli;
    public string strShiBai;
    // 无尽：一层接一层，直到关卡层数
    public bool bEndless;
    // 随机房间里替换玩家
    public bool bReplacePlayer;
    public int nBossSN;
    /// <summary>
    /// A new instance has empty lists, not null, so loops over them need no null check.
    /// </summary>
    public List<SceneData> ltSceneDataObj = new List<SceneData>();
    // 普通、精英的出现权重
    public List<float> m_ltPuTongJingYinW = new List<float>();
    public List<EnemyAttribute> m_ltPuTong = new List<EnemyAttribute>();
    public List<EnemyAttribute> m_ltJinyin = new List<EnemyAttribute>();
    public List<EnemyAttribute> m_ltBoss = new List<EnemyAttribute>();
    public List<float> ltTaFangSkillBuffW = new List<float>();
    // 随机buff的品质权重
    public int nRandombuffWeight1;
    public int nRandombuffWeight2;
    public int nRandombuffWeight3;
    public int nRandombuffWeight4;
}

public class CopeUnLockData
{
    public List<int> ltSkillSN = new List<int>();
}

/// <summary>
/// Adds the skill SNs that the instance unlocks.
/// </summary>
public class DLCCopeSceneData : CopeSceneData
{
    public CopeUnLockData aCopeUnLockDataObj;
}

public class ZiYuanData
{
    public int nCount;
    public int nItemSN;
    public List<float> ltRandomSkillStepWeight = new List<float>();
}

/// <summary>
/// 限时房间（随机房间大多是它）
/// </summary>
public class IimitedTimeCopeScene : CopeSceneData
{
    /// <summary>
    /// For ShouWeiZhanJing, MainGameSceneLogic uses this as the countdown; a value of 0 or less
    /// turns that countdown off.
    /// </summary>
    public float fIimiedTime;
    public float fSpIimiedTime;
    public float fSceneSkillIntervalTime;
    // 时间到算失败
    public bool bDefeated;
    public bool bNotFollowPlayer;
    public bool bRefreshItem;
    public bool bShowIimiedTime;
    public bool bShowSpIimiedTime;
    public int nRefreshItemGold;
    public List<float> ltRefreshItemSkillW = new List<float>();
    public int nGoldScale;
    public int nNum;
    public int nSceneSN;
    public int nShowNameID;
    public Vector3 vStartPos;
    public Vector2 vLeftPos;
    public Vector2 vRightPos;
    public T_ZiYuanType eZiYuanType;
    public ZiYuanData m_aZiYuanData;
}

/// <summary>
/// Adds no fields, so only its runtime type, as seen by is or as checks, sets it apart.
/// </summary>
public class RealWuJinCopeScene : CopeSceneData
{
}

/// <summary>
/// 一层的数据：若干波敌人
/// </summary>
public class SceneData
{
    public int m_nSN;
    public int nAllMonsterNum;
    // 按时间出下一波，不等上一波打完
    public bool bEnemyWaweByTime;
    public List<EnemyWave> ltEnemyWave = new List<EnemyWave>();
    public int nRandombuffWeight1;
    public int nRandombuffWeight2;
    public int nRandombuffWeight3;
    public int nRandombuffWeight4;
}

public class EnemyWave
{
    public float WaitTime;
    public int nMinCount;
    public int nMaxCount;
    // 怪死后补刷的数量
    public int nRandomMin;
    public int nRandomMax;
    public int bHasBoss;
    public int nPuTong;
    public int nJingyi;
    public int nBoss;
}

public class EnemyAttribute
{
    public T_BaseCharacterAttribute m_eType;
    public float fValue;
}

public class SpawnTypeData
{
    public int nCount;
    public string FixPosPath;
}

/// <summary>
/// 场景与怪物的搭配：出哪些怪、摆哪些装饰
/// </summary>
public class SceneLinkMonster : DesignDataBase
{
    public List<int> ltPuTong = new List<int>();
    public List<int> ltJingYin = new List<int>();
    public List<int> ltBoss = new List<int>();
    // 怪物属性倍率
    public List<EnemyAttribute> m_ltEnemyAttribute = new List<EnemyAttribute>();
    public T_SpawnType m_eSpawnType;
    public SpawnTypeData m_aSpawnTypeData;
    public int nMaxFourFloorCount;
    public int nMaxTwoCount;
    public int nMaxFourCount;
    public List<string> ltFourFloorDecorate = new List<string>();
    public List<string> ltTwoDecorate = new List<string>();
    public List<string> ltFourDecorate = new List<string>();
}

/// <summary>
/// 场景释放的技能
/// </summary>
public class SceneSkillData
{
    public int nSkillSN;
}

public class SceneSpSkillData
{
    public int nSkillSN;
}

public class BossCopeData
{
    public T_BossCopeSceneType m_eType;
    /// <summary>
    /// The cope SNs that belong to one boss type.
    /// </summary>
    public List<int> m_ltCopeSN = new List<int>();
}

public class BossCopeSceneList
{
    public List<BossCopeData> m_ltCope = new List<BossCopeData>();
}

/// <summary>
/// 敌人自带的掉落权重（特殊敌人也用它，并带出现几率）
/// </summary>
public class ItemRandomWeight
{
    public float fGoldWeight;
    public int nGoldNum;
    public int nGoldScale;
    public List<float> ltRandomSkillNumWeight = new List<float>();
    public float fSpawnWeight;
    public string strTips;
}
