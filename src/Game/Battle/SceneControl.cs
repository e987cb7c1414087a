/*
 * Runs the scene's timed strikes and picks this level's random skills, plus two small singletons:
 * a pool of between-floor buffs and a weekend event flag set. Each scene skill counts down its
 * cooldown, fixes a target point on the player one second before firing, then damages every active
 * unit within the shared effect radius and restarts. RandomBuffManager needs InitCurBuff before
 * GetRandomBuff draws from its pool. RandomEventManager answers HasKey from the flags set by its
 * last GetGlobeEventData call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景本身：场景技能按冷却落到玩家所在处（预警1秒后，范围里的单位都受伤，伤害随层数涨），
/// 以及这一层随机出现的技能
/// </summary>
public class SceneControl
{
    class SceneSkill
    {
        public SkillData aData;
        /// <summary>
        /// Seconds until the strike; starts at the skill's own cooldown.
        /// </summary>
        public float fCD;
        /// <summary>
        /// Set during the warning second, so the strike point is captured once per cycle.
        /// </summary>
        public bool bFalling;
        public Vector2 vPos;
    }

    const float fWarnTime = 1f;

    public List<int> m_aGlobRandomSkill = new List<int>();
    private List<SceneSkill> m_ltSkill = new List<SceneSkill>();
    /// <summary>
    /// Added to 1 to give strike damage; layer 3 hits for 4.
    /// </summary>
    private int m_nAttackLayer;
    private bool m_bGameEnd;
    private bool m_bPause;

    public void AddOneSkill(SkillData aData)
    {
        if (aData != null)
        {
            m_ltSkill.Add(new SceneSkill { aData = aData, fCD = aData.m_fCD });
        }
    }

    /// <summary>
    /// 这一层随机出现的技能：从关卡可随机解锁的技能里挑，最多三个
    /// </summary>
    public void GetRandomSkill(SceneLinkMonster aSceneLinkMonster, DesignChuangguanLvData aLvData)
    {
        m_aGlobRandomSkill.Clear();
        if (aLvData == null || aLvData.ltRandomUnLockSkillSN == null)
        {
            return;
        }
        List<int> lt = new List<int>(aLvData.ltRandomUnLockSkillSN);
        // Draws without replacement, so a pool of two yields two picks and an empty pool yields
        // none.
        while (lt.Count > 0 && m_aGlobRandomSkill.Count < 3)
        {
            int n = UnityEngine.Random.Range(0, lt.Count);
            m_aGlobRandomSkill.Add(lt[n]);
            lt.RemoveAt(n);
        }
    }

    public void SetAttack(int nLayer)
    {
        m_nAttackLayer = nLayer;
    }

    public void SetGameEndFun(bool bEnd)
    {
        m_bGameEnd = bEnd;
    }

    public void SetPause(bool bPause)
    {
        m_bPause = bPause;
    }

    public void Tick(float fDeltaTime)
    {
        PlayerControl aPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom;
        // Nothing counts down while ended, paused, or with the player missing or inactive, so
        // cooldowns resume where they stopped.
        if (m_bGameEnd || m_bPause || aPlayer == null || !aPlayer.bActive)
        {
            return;
        }
        foreach (SceneSkill a in m_ltSkill)
        {
            a.fCD -= fDeltaTime;
            // Example: with m_fCD 5 the point is fixed after 4 s and hit at 5 s; a frame that
            // carries fCD from above 1 to below 0 fixes and fires in the same tick.
            if (!a.bFalling && a.fCD <= fWarnTime)
            {
                a.bFalling = true;
                a.vPos = aPlayer.GetPos();
            }
            if (a.fCD <= 0)
            {
                a.bFalling = false;
                // After each strike, cooldowns under 1 s are raised to 1 s so the warning fits;
                // only the first cycle uses the raw value.
                a.fCD = Math.Max(a.aData.m_fCD, fWarnTime);
                float fDamage = 1 + m_nAttackLayer;
                foreach (ControlBase aControl in Singleton<PlayerManager>.Instance.m_ltAllControlBase)
                {
                    // Hits the player, pet and all other units alike, with no attacker passed.
                    if (aControl.bActive && Vector2.Distance(aControl.GetPos(), a.vPos) <= BaseSkill.fEffectRadius)
                    {
                        aControl.OnHurt(fDamage, null);
                    }
                }
            }
        }
    }
}

/// <summary>
/// 层间随机buff的候选池
/// </summary>
public class RandomBuffManager : Singleton<RandomBuffManager>
{
    private List<BuffDataRealBase> m_ltBuff = new List<BuffDataRealBase>();

    // 塔防用塔防的buff池，其余用buff表里的普通buff
    public void InitCurBuff(T_CopeSceneType eType)
    {
        m_ltBuff.Clear();
        if (eType == T_CopeSceneType.TaFang)
        {
            m_ltBuff.AddRange(Singleton<GameRunTimeData>.Instance.ltTaFangRandmoBuff);
            return;
        }
        foreach (DesignDataBase a in Singleton<GameRunTimeData>.Instance.GetLtDesignDataBaseByType(T_DesignData.BuffData).Values)
        {
            BuffDataRealBase aBuff = a as BuffDataRealBase;
            // Keeps only buffs of the Buff cope type and leaves out SpecialBuffData entries.
            if (aBuff != null && !(a is SpecialBuffData) && aBuff.m_eT_BuffCopeType == T_BuffCopeType.Buff)
            {
                m_ltBuff.Add(aBuff);
            }
        }
    }

    /// <summary>
    /// 给出三个不同的buff，品质按 ltWeight（白、绿、蓝、紫）随机，该品质没有就任取
    /// </summary>
    public List<CurTalentBuffData> GetRandomBuff(List<int> ltWeight, int nIndex)
    {
        List<CurTalentBuffData> lt = new List<CurTalentBuffData>();
        List<BuffDataRealBase> ltLeft = new List<BuffDataRealBase>(m_ltBuff);
        // Returns fewer than three when the pool is smaller.
        while (lt.Count < 3 && ltLeft.Count > 0)
        {
            // The quality index comes from MyTools.RandomFun over ltWeight and is cast to
            // T_Quality.
            T_Quality eQua = (T_Quality)MyTools.RandomFun(ltWeight);
            List<BuffDataRealBase> ltQua = ltLeft.FindAll(a => a.m_eQuality == eQua);
            if (ltQua.Count == 0)
            {
                ltQua = ltLeft;
            }
            BuffDataRealBase aBuff = ltQua[UnityEngine.Random.Range(0, ltQua.Count)];
            // Removing each pick from ltLeft keeps the results distinct.
            ltLeft.Remove(aBuff);
            lt.Add(new CurTalentBuffData { m_aBuffDataRealBase = aBuff });
        }
        return lt;
    }
}

/// <summary>
/// 全局活动：周末金币翻倍
/// </summary>
public class RandomEventManager : Singleton<RandomEventManager>
{
    private HashSet<T_Globe_Event> m_setEvent = new HashSet<T_Globe_Event>();

    public void GetGlobeEventData()
    {
        m_setEvent.Clear();
        // Uses the local clock; the flags change only when this method runs again.
        DayOfWeek eDay = DateTime.Now.DayOfWeek;
        if (eDay == DayOfWeek.Saturday || eDay == DayOfWeek.Sunday)
        {
            m_setEvent.Add(T_Globe_Event.GoldDouble);
        }
    }

    public bool HasKey(T_Globe_Event eEvent)
    {
        return m_setEvent.Contains(eEvent);
    }
}
