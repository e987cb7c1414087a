/*
 * Holds one character's battle numbers in two maps keyed by attribute: base values, and temporary
 * amounts from buffs. Every Cur property returns the sum of the two maps, and current HP and MP
 * are stored in the base map, capped by the current maximum. AddBuff and RemoveBuff add and
 * subtract the same m_fCurValue, so the temporary map goes back to its old value once a buff
 * leaves. TickBuff advances buff timers each frame, and OnAttack counts attacks. Both drop any
 * buff whose limit is reached, and RemoveTempBuff drops every limited buff at once.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 角色的战斗数据：基础属性 + 临时属性（buff加成），当前生命和能量
/// </summary>
public class BaseData
{
    public Dictionary<T_BaseCharacterAttribute, float> m_mapBaseAttribute = new Dictionary<T_BaseCharacterAttribute, float>();
    public Dictionary<T_BaseCharacterAttribute, float> m_mapTempAttribute = new Dictionary<T_BaseCharacterAttribute, float>();
    public List<BaseBuff> m_ltAllBuff = new List<BaseBuff>();
    public List<SpecialBuffData> m_ltAllSpecialBuffData = new List<SpecialBuffData>();
    public List<SkillData> m_ltSkillData = new List<SkillData>();

    public BaseData()
    {
        // Enum.GetValues lists alias names too, so some keys are written twice, which does no
        // harm. Every value from 0 to 15 gets an entry, so the indexer reads elsewhere never miss
        // a key.
        foreach (T_BaseCharacterAttribute e in Enum.GetValues(typeof(T_BaseCharacterAttribute)))
        {
            m_mapBaseAttribute[e] = 0;
            m_mapTempAttribute[e] = 0;
        }
    }

    float GetCur(T_BaseCharacterAttribute e)
    {
        // Example: base attack 10 and a +5 buff give 15.
        return m_mapBaseAttribute[e] + m_mapTempAttribute[e];
    }

    public float BaseAttack
    {
        get { return m_mapBaseAttribute[T_BaseCharacterAttribute.ATTACK]; }
        set { m_mapBaseAttribute[T_BaseCharacterAttribute.ATTACK] = value; }
    }
    public float BaseMaxHP
    {
        get { return m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxHP]; }
        set { m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxHP] = value; }
    }
    public float CurHP
    {
        get { return m_mapBaseAttribute[T_BaseCharacterAttribute.E_Hp]; }
        // HP is only capped from above, so it can go below zero. The cap is the maximum at the
        // time of the write, and lowering the maximum later does not clamp the stored HP again.
        set { m_mapBaseAttribute[T_BaseCharacterAttribute.E_Hp] = Math.Min(value, CurMaxHP); }
    }
    public float CurMP
    {
        get { return m_mapBaseAttribute[T_BaseCharacterAttribute.E_Mp]; }
        set { m_mapBaseAttribute[T_BaseCharacterAttribute.E_Mp] = Math.Min(value, CurMaxMP); }
    }
    public float CurMaxHP { get { return GetCur(T_BaseCharacterAttribute.E_MaxHP); } }
    public float CurMaxMP { get { return GetCur(T_BaseCharacterAttribute.E_MaxMP); } }
    /// <summary>
    /// Only attack is clamped at zero, so a large negative buff cannot make damage negative; the
    /// other Cur values are not clamped.
    /// </summary>
    public float CurAttack { get { return Math.Max(0, GetCur(T_BaseCharacterAttribute.ATTACK)); } }
    public float CurDef { get { return GetCur(T_BaseCharacterAttribute.DEF); } }
    // 每秒攻击次数
    public float CurAttackSpeed { get { return GetCur(T_BaseCharacterAttribute.ATTACKSPEED); } }
    public float CurAttackRange { get { return GetCur(T_BaseCharacterAttribute.ATTACKRANGE); } }
    public float CurCrit { get { return GetCur(T_BaseCharacterAttribute.Crit); } }
    public float CurCritValue { get { return GetCur(T_BaseCharacterAttribute.CritValue); } }
    public float CurMoveSpeed { get { return GetCur(T_BaseCharacterAttribute.MoveSpeed); } }
    public float CurRevertHPSpeed { get { return GetCur(T_BaseCharacterAttribute.HPRECOVER); } }
    public float CurRevertMPSpeed { get { return GetCur(T_BaseCharacterAttribute.RevertMp); } }
    public float CurSuckBlood { get { return GetCur(T_BaseCharacterAttribute.SuckBlood); } }
    public float CurPickupSize { get { return GetCur(T_BaseCharacterAttribute.E_AutoPickupSize); } }

    public void SetTempAttributeByType(T_BaseCharacterAttribute e, float fValue)
    {
        // This overwrites the value rather than adding to it, so it replaces whatever buffs had
        // summed into that attribute.
        m_mapTempAttribute[e] = fValue;
    }

    /// <summary>
    /// 按比例复制一组属性（镜像敌人复制玩家）
    /// </summary>
    public void CopyAttribute(Dictionary<T_BaseCharacterAttribute, float> map, bool bBase, float fScale)
    {
        // Keys missing from map keep their values. Example: fScale 0.8 turns an attack of 50 into
        // 40.
        Dictionary<T_BaseCharacterAttribute, float> aTarget = bBase ? m_mapBaseAttribute : m_mapTempAttribute;
        foreach (KeyValuePair<T_BaseCharacterAttribute, float> v in map)
        {
            aTarget[v.Key] = v.Value * fScale;
        }
    }

    public float GetSpecialBuffValue(T_SubSpecialBuff e)
    {
        float f = 0;
        // Stacked entries of the same sub-type add up; the result is 0 when none match.
        for (int i = 0; i < m_ltAllSpecialBuffData.Count; i++)
        {
            if (m_ltAllSpecialBuffData[i].m_eSubSpecialBuff == e)
            {
                f += m_ltAllSpecialBuffData[i].m_fValue;
            }
        }
        return f;
    }

    public void AddBuff(BaseBuff aBuff)
    {
        // The value added here is the one RemoveBuff later subtracts. Adding the same instance
        // twice adds it twice.
        aBuff.m_fCurValue = aBuff.m_fValue;
        m_ltAllBuff.Add(aBuff);
        m_mapTempAttribute[aBuff.m_aBuffData.m_eAttribute] += aBuff.m_fCurValue;
    }

    public void RemoveBuff(BaseBuff aBuff)
    {
        // List.Remove returns false when the buff is absent, so a second removal subtracts
        // nothing.
        if (m_ltAllBuff.Remove(aBuff))
        {
            m_mapTempAttribute[aBuff.m_aBuffData.m_eAttribute] -= aBuff.m_fCurValue;
        }
    }

    public void AddSpecialBuff(SpecialBuffData aData)
    {
        m_ltAllSpecialBuffData.Add(aData);
        // Only None-type special buffs change attributes; other sub-types count only through
        // GetSpecialBuffValue. Special buffs are never removed here.
        if (aData.m_eSubSpecialBuff == T_SubSpecialBuff.None)
        {
            m_mapTempAttribute[aData.m_eAttribute] += aData.m_fValue;
        }
    }

    public void TickBuff(float fDeltaTime)
    {
        // The loop runs backward because RemoveBuff shrinks the list during the loop. Example: a
        // 5-second buff ticked at 1/30 s leaves after about 150 ticks.
        for (int i = m_ltAllBuff.Count - 1; i >= 0; i--)
        {
            BaseBuff aBuff = m_ltAllBuff[i];
            aBuff.m_fCurTime += fDeltaTime;
            if (aBuff.bEnd)
            {
                RemoveBuff(aBuff);
            }
        }
    }

    // 一次攻击：计次的buff加一
    public void OnAttack()
    {
        for (int i = m_ltAllBuff.Count - 1; i >= 0; i--)
        {
            // Every buff's counter goes up, but bEnd checks the count only for buffs with an
            // attack limit.
            m_ltAllBuff[i].m_nCurAttackNum++;
            if (m_ltAllBuff[i].bEnd)
            {
                RemoveBuff(m_ltAllBuff[i]);
            }
        }
    }

    // 去掉所有限时/限次的buff
    public void RemoveTempBuff()
    {
        for (int i = m_ltAllBuff.Count - 1; i >= 0; i--)
        {
            // Buffs with neither a time limit nor an attack limit stay.
            if (m_ltAllBuff[i].bTimeLimit)
            {
                RemoveBuff(m_ltAllBuff[i]);
            }
        }
    }
}
