/*
 * Design data for buffs and options, plus BaseBuff, the live copy placed on a character. BaseBuff
 * multiplies the design value by level when built, then counts elapsed time and attacks. Its limit
 * checks read the design's m_fTime and m_nAttackNum, where 0 means no limit. The RunTime classes
 * are plain records of the same counters.
 */
using System.Collections.Generic;

/// <summary>
/// buff的设计数据：给某个属性加一个值，可限时、可限次数
/// </summary>
public class BuffDataBase : DesignDataBase
{
    public string m_strBuffName;
    public string IconPath;
    public T_Quality m_eQuality;
    public T_BaseCharacterAttribute m_eAttribute;
    public float m_fValue;
    // 持续时间（秒），0为一直有效
    public float m_fTime;
    // 攻击几次后消失，0为不限
    public int m_nAttackNum;
    // 存进战斗存档
    public bool m_bSave;
}

public class BuffDataRealBase : BuffDataBase
{
    public T_BuffCopeType m_eT_BuffCopeType;
    public int nShowNameID;
    public string strDescribe;
}

/// <summary>
/// 特殊buff：永久生效，可叠加到 nMaxNum 层
/// </summary>
public class SpecialBuffData : BuffDataRealBase
{
    public T_SubSpecialBuff m_eSubSpecialBuff;
    public bool bHide;
    public int nMaxNum = 1;
}

/// <summary>
/// 随机给出的一个选项：一个buff，或某个技能的一个天赋
/// </summary>
public class CurTalentBuffData
{
    public BuffDataRealBase m_aBuffDataRealBase;
    public DesignTalentData m_aDesignTalentData;
    public int nSkillSN;
}

/// <summary>
/// 角色身上运行中的buff
/// </summary>
public class BaseBuff
{
    public BuffDataBase m_aBuffData;
    public int nOwnerID;
    public int nLevel;
    public int nSkillSN;
    public float m_fValue;
    public float m_fCurValue;
    public float m_fCurTime;
    public int m_nCurAttackNum;

    /// <summary>
    /// Owner 0, level 1 and skill 0, so the buff's value equals the design value.
    /// </summary>
    public BaseBuff(BuffDataRealBase aData) : this(aData, 0, 1, 0)
    {
    }

    public BaseBuff(BuffDataBase aData, int _nOwnerID, int _nLevel, int _nSkillSN)
    {
        m_aBuffData = aData;
        nOwnerID = _nOwnerID;
        nLevel = _nLevel;
        nSkillSN = _nSkillSN;
        // Example: design value 5 at level 3 gives 15; level 0 gives 0.
        m_fValue = aData.m_fValue * _nLevel;
    }

    public bool bTimeLimit
    {
        get { return m_aBuffData.m_fTime > 0 || m_aBuffData.m_nAttackNum > 0; }
    }

    public bool bEnd
    {
        get
        {
            // Whichever limit is hit first ends the buff. With 10 seconds and 3 attacks, three
            // quick attacks end it before the time runs out.
            return (m_aBuffData.m_fTime > 0 && m_fCurTime >= m_aBuffData.m_fTime)
                || (m_aBuffData.m_nAttackNum > 0 && m_nCurAttackNum >= m_aBuffData.m_nAttackNum);
        }
    }
}

public class RunTime_Buff
{
    public int m_nBuffSN;
    public int nSkillSN;
    public int nLevel;
    public float m_fCurValue;
    public float m_fCurTime;
    public int m_nCurAttackNum;
}

public class RunTime_Talent
{
    public int nTalent;
    public int nStep;
}

public class RunTime_Skill
{
    public int nSkillSN;
    public List<RunTime_Talent> ltNewBuffSN = new List<RunTime_Talent>();
}
