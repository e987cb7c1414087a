/*
 * A character skill that, once started, deals one round of area damage on the next Tick to enemies
 * within fEffectRadius of the target or of a given point. Start records the target and the cast
 * point, marks a cast as pending, and normally starts the cooldown. Tick fires the pending cast
 * once and then counts the cooldown down. bReady refuses while a cast is pending, while cooling
 * down, or while the owner lacks MP.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色身上的一个技能：冷却好了就在目标处造成一次范围伤害
/// </summary>
public class BaseSkill
{
    // 技能的伤害范围（半径）
    public const float fEffectRadius = 2.5f;

    public SkillData m_aSkillData;
    public ControlBase m_aOwner;
    public int m_nLv = 1;
    // 技能格的编号
    public int m_nSkillId;
    public List<RunTime_Talent> m_ltRunTime_Talent = new List<RunTime_Talent>();

    public float m_fCurCD;
    private bool m_bCast;
    private bool m_bCostMP;
    private ControlBase m_aTarget;
    private Vector2 m_vCastPos;

    public void Init(SkillData aData, ControlBase aOwner, int nLv, int nSkillId = 0)
    {
        m_aSkillData = aData;
        m_aOwner = aOwner;
        m_nLv = nLv;
        m_nSkillId = nSkillId;
        m_fCurCD = 0;
    }

    public int GetAllBuffCount()
    {
        return m_ltRunTime_Talent.Count;
    }

    public bool bReady
    {
        // With no owner the MP check is skipped.
        get { return !m_bCast && m_fCurCD <= 0 && (m_aOwner == null || m_aOwner.m_aPlayerData.CurMP >= m_aSkillData.m_nMagicCost); }
    }

    /// <summary>
    /// 放技能：有目标打目标，没有目标打 vPos；bAtOnce 为真时立刻生效且不进冷却
    /// </summary>
    public void Start(ControlBase aTarget, Vector2 vDir, Vector2 vPos, float fAngle, bool bAtOnce, bool bCostMP)
    {
        m_aTarget = aTarget;
        // The point is taken now and refreshed in DoEffect if the target is still alive; if the
        // target has died, the last known point is used.
        m_vCastPos = aTarget != null ? aTarget.GetPos() : vPos;
        m_bCostMP = bCostMP;
        m_bCast = true;
        // bAtOnce only skips the cooldown; the damage still waits for the next Tick.
        if (!bAtOnce)
        {
            m_fCurCD = m_aSkillData.m_fCD;
        }
    }

    public void Tick(float fDeltaTime)
    {
        if (m_bCast)
        {
            // The flag is cleared before the effect runs, so one Start gives exactly one hit.
            m_bCast = false;
            DoEffect();
        }
        if (m_fCurCD > 0)
        {
            m_fCurCD -= fDeltaTime;
        }
    }

    private void DoEffect()
    {
        if (m_aOwner == null)
        {
            return;
        }
        if (m_bCostMP)
        {
            // MP is taken when the effect happens, not at Start.
            m_aOwner.m_aPlayerData.CurMP -= m_aSkillData.m_nMagicCost;
        }
        if (m_aTarget != null && !m_aTarget.bDie)
        {
            m_vCastPos = m_aTarget.GetPos();
        }
        // Example: attack 20, level 2 and 3 talents give 20 × 2 × 1.3 = 52.
        float fDamage = m_aOwner.m_aPlayerData.CurAttack * m_nLv * (1 + 0.1f * m_ltRunTime_Talent.Count);
        List<ControlBase> lt = Singleton<PlayerManager>.Instance.GetEnemyInRange(m_aOwner, m_vCastPos, fEffectRadius);
        for (int i = 0; i < lt.Count; i++)
        {
            lt[i].OnHurt(fDamage, m_aOwner);
        }
        m_aOwner.OnUseSkill(m_aSkillData.m_nSN);
    }
}
