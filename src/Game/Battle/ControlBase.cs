/*
 * A battle unit joins a scene body (Pawn) to its stat data (BaseData). Each Tick regenerates HP
 * and MP, runs buffs and skill timers, then runs the AI. The AI keeps a target from
 * PlayerManager's nearest-enemy search, walks toward it through MapManager's waypoints until in
 * range, fires basic attacks as PlayerManager bullets on a cooldown, and starts every ready skill.
 * Hits come back through OnHurt, which applies defense and lifesteal, and on death tells the
 * killer and PlayerManager. EnemyControl.Init reads the pawn, so AttachPawn must come first; Init
 * registers the pause listener and Release removes it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景里的一个战斗单位：身体是 Pawn（场景里的物体），数据是 BaseData。
/// 每帧由 PlayerManager.Tick 驱动：找最近的敌对单位，走到射程内，按攻速攻击，冷却好的技能就放
/// </summary>
public class ControlBase
{
    public int nID;
    public int nSN;
    public string strName;
    public T_PlayerType m_PlayerType;
    public T_Camp m_eCamp;
    public T_EnemyType nEnemyType;
    public BaseData m_aPlayerData = new BaseData();
    public List<BaseSkill> m_ltSkill = new List<BaseSkill>();
    /// <summary>
    /// Set by OnHurt when HP reaches 0. bActive then turns false, so the unit stops ticking and
    /// ignores further hits.
    /// </summary>
    public bool bDie;
    public bool bEnemyWave;
    // 钩肥里死了，等复活
    public bool bGouFei;
    public int nKillNum;
    public int nDieNum;
    public Pawn m_aPawn;

    /// <summary>
    /// The target is kept from frame to frame and only searched again once IsEnemy rejects it.
    /// </summary>
    protected ControlBase m_aTarget;
    /// <summary>
    /// These are seconds until the next basic attack. The value counts down only while the target
    /// is in range.
    /// </summary>
    protected float m_fAttackCD;
    /// <summary>
    /// These are seconds of invulnerability left. OnHurt ignores every hit while this is above 0.
    /// </summary>
    protected float m_fInvincibleTime;
    protected bool m_bPause;
    /// <summary>
    /// This flag makes CallAddListener and CallRemoveListener safe to call twice without
    /// registering or removing the handler twice.
    /// </summary>
    private bool m_bListen;

    /// <summary>
    /// Both properties go through the pawn, so they need AttachPawn to have run.
    /// </summary>
    public GameObject gameObject { get { return m_aPawn.gameObject; } }
    public Transform transform { get { return m_aPawn.transform; } }

    // strPath：身体的预设路径
    public void AttachPawn(Pawn aPawn, string strPath)
    {
        m_aPawn = aPawn;
        nID = Singleton<PlayerManager>.Instance.NewID();
    }

    /// <summary>
    /// Overrides call this first, so the pause listener is registered before their own setup.
    /// </summary>
    public virtual void Init(int _nSN, T_PlayerType eType, T_Camp eCamp)
    {
        nSN = _nSN;
        m_PlayerType = eType;
        m_eCamp = eCamp;
        CallAddListener();
    }

    public Vector2 GetPos()
    {
        // z is dropped; all distances and moves in this class work on x and y only.
        Vector3 v = transform.position;
        return new Vector2(v.x, v.y);
    }

    public void SetPos(Vector3 vPos)
    {
        transform.position = vPos;
    }

    public void Show(bool bShow)
    {
        gameObject.SetActive(bShow);
    }

    public bool bActive
    {
        // This is false when the unit is dead, has no pawn, or is hidden through Show(false) or an
        // inactive parent.
        get { return !bDie && m_aPawn != null && gameObject.activeInHierarchy; }
    }

    // 接收场景的暂停命令
    public void CallAddListener()
    {
        if (!m_bListen)
        {
            m_bListen = true;
            Singleton<CommandManager>.Instance.VAddListener(OnPauseControll, CommandType.OnPauseControll);
        }
    }

    public void CallRemoveListener()
    {
        if (m_bListen)
        {
            m_bListen = false;
            Singleton<CommandManager>.Instance.VRemoveListener(OnPauseControll, CommandType.OnPauseControll);
        }
    }

    private void OnPauseControll(IEngineCommandData cmd)
    {
        m_bPause = (cmd as Cmd_OnPauseControll).bPause;
    }

    /// <summary>
    /// Null, itself, its own camp and inactive units are all rejected, so a target that dies or
    /// hides is dropped the next frame.
    /// </summary>
    public bool IsEnemy(ControlBase a)
    {
        return a != null && a != this && a.m_eCamp != m_eCamp && a.bActive;
    }

    public void AddBuff(BaseBuff aBuff)
    {
        m_aPlayerData.AddBuff(aBuff);
    }

    /// <summary>
    /// SpecialBuffData goes to the special buff list. Any other buff data is wrapped in a plain
    /// BaseBuff.
    /// </summary>
    public void AddSpecialBuff(BuffDataRealBase aData)
    {
        SpecialBuffData aSp = aData as SpecialBuffData;
        if (aSp != null)
        {
            m_aPlayerData.AddSpecialBuff(aSp);
        }
        else
        {
            m_aPlayerData.AddBuff(new BaseBuff(aData));
        }
    }

    public void RemoveTempBuff()
    {
        m_aPlayerData.RemoveTempBuff();
    }

    public void RemoveAllBindBullet()
    {
        Singleton<PlayerManager>.Instance.DelBullet(this);
    }

    /// <summary>
    /// 挑战的因子作用到这个单位：因子里列出的buff加到身上
    /// </summary>
    public void AddChallengData(DesignChallengeFactor aFactor)
    {
        // Each buff SN of the factor is looked up in the design data; an SN with no buff data is
        // skipped.
        for (int i = 0; i < aFactor.m_aFactorData.ltSN.Count; i++)
        {
            BuffDataRealBase aBuff = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<BuffDataRealBase>(T_DesignData.E_BuffDataRealBase, aFactor.m_aFactorData.ltSN[i]);
            if (aBuff != null)
            {
                AddSpecialBuff(aBuff);
            }
        }
    }

    public void SetBronInvincible()
    {
        // The unit gets one second of spawn invulnerability, which Tick counts down.
        m_fInvincibleTime = 1f;
    }

    public virtual bool bInvincible
    {
        get { return m_fInvincibleTime > 0; }
    }

    public virtual void Tick(float fDeltaTime)
    {
        // While paused or inactive, nothing advances: no regeneration, buffs, skill timers or AI.
        if (!bActive || m_bPause)
        {
            return;
        }
        if (m_fInvincibleTime > 0)
        {
            m_fInvincibleTime -= fDeltaTime;
        }
        // Regeneration is per second. 3 HP/s over a 1/30 s frame adds 0.1 HP.
        m_aPlayerData.CurHP += m_aPlayerData.CurRevertHPSpeed * fDeltaTime;
        m_aPlayerData.CurMP += m_aPlayerData.CurRevertMPSpeed * fDeltaTime;
        m_aPlayerData.TickBuff(fDeltaTime);
        // Skill slots may be null, because InitSkill keeps nulls so that indexes match the skill
        // data.
        for (int i = 0; i < m_ltSkill.Count; i++)
        {
            if (m_ltSkill[i] != null)
            {
                m_ltSkill[i].Tick(fDeltaTime);
            }
        }
        DoAI(fDeltaTime);
    }

    /// <summary>
    /// 追最近的敌人，进了射程就打
    /// </summary>
    protected virtual void DoAI(float fDeltaTime)
    {
        if (!IsEnemy(m_aTarget))
        {
            m_aTarget = Singleton<PlayerManager>.Instance.FindNearestEnemy(this);
        }
        if (m_aTarget == null)
        {
            OnNoTarget(fDeltaTime);
            return;
        }
        Vector2 vTarget = m_aTarget.GetPos();
        // The range has a floor of 0.5. A unit with range 0 still attacks from 0.5 units away
        // instead of needing to stand on its target.
        float fRange = System.Math.Max(m_aPlayerData.CurAttackRange, 0.5f);
        if (Vector2.Distance(GetPos(), vTarget) > fRange)
        {
            MoveTo(vTarget, fDeltaTime);
            return;
        }
        // The first attack in range fires at once, because the cooldown starts at 0. Attack speed
        // 0.5 then gives one attack every 1 / 0.5 = 2 s; a speed of 0 or less never attacks.
        m_fAttackCD -= fDeltaTime;
        if (m_fAttackCD <= 0 && m_aPlayerData.CurAttackSpeed > 0)
        {
            m_fAttackCD = 1f / m_aPlayerData.CurAttackSpeed;
            Attack(m_aTarget);
        }
        for (int i = 0; i < m_ltSkill.Count; i++)
        {
            if (m_ltSkill[i] != null && m_ltSkill[i].bReady)
            {
                // Every ready skill starts in the same frame, aimed at the target's position, with
                // the direction running from this unit to it.
                m_ltSkill[i].Start(m_aTarget, vTarget - GetPos(), vTarget, 0, false, true);
            }
        }
    }

    protected virtual void OnNoTarget(float fDeltaTime)
    {
    }

    protected void Attack(ControlBase aTarget)
    {
        float fDamage = m_aPlayerData.CurAttack;
        // A crit happens when a roll from 0 to 1 is below CurCrit, so 0.25 crits about one attack
        // in four. The multiplier is at least 1: attack 10 with crit value 1.5 deals 15, and with
        // 0.8 it stays 10.
        if (Random.Range(0f, 1f) < m_aPlayerData.CurCrit)
        {
            fDamage *= System.Math.Max(1f, m_aPlayerData.CurCritValue);
        }
        m_aPlayerData.OnAttack();
        // The damage is not applied here; it goes to PlayerManager as a bullet from this unit to
        // the target.
        Singleton<PlayerManager>.Instance.AddBullet(this, aTarget, fDamage);
    }

    /// <summary>
    /// 朝目标点走一步，不出地图、不进墙；有墙挡着时绕过去
    /// </summary>
    protected void MoveTo(Vector2 vTarget, float fDeltaTime)
    {
        Vector2 vPos = GetPos();
        // The unit heads for MapManager's next waypoint around walls, not straight for the final
        // point.
        vTarget = Singleton<MapManager>.Instance.NextStep(vPos, vTarget);
        float fDist = Vector2.Distance(vPos, vTarget);
        // The step is capped at the remaining distance so the unit never overshoots. A step of 0,
        // when the unit is already there or has speed 0, returns before the division by fDist.
        float fStep = System.Math.Min(m_aPlayerData.CurMoveSpeed * fDeltaTime, fDist);
        if (fStep <= 0)
        {
            return;
        }
        // At (0,0) heading to (3,4), fDist is 5. Speed 2 over 1/30 s gives a step of 0.0667 and a
        // new position of (0.04, 0.0533).
        Vector2 vNew = new Vector2(vPos.x + (vTarget.x - vPos.x) * fStep / fDist, vPos.y + (vTarget.y - vPos.y) * fStep / fDist);
        MapManager aMap = Singleton<MapManager>.Instance;
        // 在墙里或地图外时随便走，好回到地图里
        if (!aMap.CanWalk(vNew) && aMap.CanWalk(vPos))
        {
            // If the full step is blocked, the unit tries moving along x only, then along y only,
            // and otherwise stays put, so it slides along walls.
            Vector2 vX = new Vector2(vNew.x, vPos.y);
            Vector2 vY = new Vector2(vPos.x, vNew.y);
            vNew = aMap.CanWalk(vX) ? vX : aMap.CanWalk(vY) ? vY : vPos;
        }
        // z is kept, so the unit's draw depth does not change.
        transform.position = new Vector3(vNew.x, vNew.y, transform.position.z);
    }

    public void OnHurt(float fDamage, ControlBase aFrom)
    {
        if (!bActive || bInvincible)
        {
            return;
        }
        // Defense is subtracted but every hit deals at least 1. 20 damage against 5 defense deals
        // 15; 10 against 12 deals 1.
        float fReal = System.Math.Max(1f, fDamage - m_aPlayerData.CurDef);
        m_aPlayerData.CurHP -= fReal;
        if (aFrom != null && aFrom.m_aPlayerData.CurSuckBlood > 0)
        {
            // Lifesteal heals the attacker by a share of the real damage: 15 damage at 0.2 heals
            // 3.
            aFrom.m_aPlayerData.CurHP += fReal * aFrom.m_aPlayerData.CurSuckBlood;
        }
        if (m_aPlayerData.CurHP <= 0)
        {
            // HP is clamped to 0 at death. The killer's OnKill runs before
            // PlayerManager.OnControlDie.
            m_aPlayerData.CurHP = 0;
            bDie = true;
            nDieNum++;
            if (aFrom != null)
            {
                aFrom.OnKill(this);
            }
            Singleton<PlayerManager>.Instance.OnControlDie(this);
        }
    }

    public virtual void OnKill(ControlBase aDead)
    {
        nKillNum++;
    }

    public virtual void OnUseSkill(int nSkillSN)
    {
    }

    /// <summary>
    /// This removes the pause listener and the bullets bound to this unit.
    /// </summary>
    public virtual void Release()
    {
        CallRemoveListener();
        RemoveAllBindBullet();
    }
}

/// <summary>
/// 敌人（也用于钩肥里的其他抢夺者）
/// </summary>
public class EnemyControl : ControlBase
{
    public bool bIsBoss;
    public bool bSplitGold;
    public bool bUseSelfItemRandomWeight;
    public ItemRandomWeight m_aItemRandomWeight;
    public int nSpeiceType;
    public int nWaveCount;
    public List<SkillData> ltSkillData = new List<SkillData>();
    public AIShenjianshouCom m_aAICom;
    public SummonCom m_aSummonCom;

    public override void Init(int _nSN, T_PlayerType eType, T_Camp eCamp)
    {
        // The name comes from the enemy design data for this SN, or from the pawn's name when
        // there is none, so the pawn must already be attached.
        base.Init(_nSN, eType, eCamp);
        DesignEnemyPawnData aData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.E_EnemyPawnData, _nSN);
        strName = aData != null ? aData.m_strItemName : m_aPawn.name;
        m_aAICom = gameObject.GetComponent<AIShenjianshouCom>();
        // 副本数据没有给的属性用这组
        m_aPlayerData.BaseMaxHP = 10;
        // With attack speed 0.5, an enemy left on these defaults attacks once every 2 s when in
        // range 1.5.
        m_aPlayerData.CurHP = 10;
        m_aPlayerData.BaseAttack = 1;
        m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.ATTACKSPEED] = 0.5f;
        m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.ATTACKRANGE] = 1.5f;
        m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.MoveSpeed] = 2f;
    }

    public void InitSkill()
    {
        // Null entries in ltSkillData stay as null slots, so slot i always matches data i. Each
        // skill starts at level 1 with i as its index.
        m_ltSkill.Clear();
        for (int i = 0; i < ltSkillData.Count; i++)
        {
            BaseSkill aSkill = null;
            if (ltSkillData[i] != null)
            {
                aSkill = new BaseSkill();
                aSkill.Init(ltSkillData[i], this, 1, i);
            }
            m_ltSkill.Add(aSkill);
        }
    }
}

/// <summary>
/// 可被暂停、可重置的AI单位
/// </summary>
public class AIControl : EnemyControl
{
    public void RestAICom()
    {
        // Clearing the target and cooldown makes the next AI frame search again and attack at once
        // when in range.
        m_aTarget = null;
        m_fAttackCD = 0;
    }

    public void SetPause(bool bPause)
    {
        // This sets the same flag the scene's pause command sets; whichever comes last wins.
        m_bPause = bPause;
    }
}

/// <summary>
/// 带着掉落物到处走的单位，打死掉出它带的东西
/// </summary>
public class MoveItemControl : EnemyControl
{
    public T_GameItemType m_eDropType;
    public int m_nDropSN;
    public int m_nDropNum;
    /// <summary>
    /// This is the current wander destination.
    /// </summary>
    private Vector2 m_vWalkTo;

    public void InitDropItem(T_GameItemType eType, int nSN, int nNum)
    {
        m_eDropType = eType;
        m_nDropSN = nSN;
        m_nDropNum = nNum;
        // Starting at its own position makes the first DoAI pick a new random point, since the
        // distance is under 0.1.
        m_vWalkTo = GetPos();
    }

    // 打死后掉出带着的东西，归 nBlengID
    public void DropItem(int nBlengID)
    {
        // The item appears at the unit's position, lands there, and belongs to nBlengID.
        GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(PublicConst.ItemBasePath);
        if (aObj != null)
        {
            aObj.GetComponent<ItemBase>().Init(transform.position, m_eDropType, m_nDropSN, transform.position, nBlengID, m_nDropNum);
        }
    }

    /// <summary>
    /// The unit never targets or attacks. On reaching its point, within 0.1, or when the point is
    /// not walkable, it picks a new one up to 3 units away on each axis; an unwalkable pick is
    /// replaced the next frame.
    /// </summary>
    protected override void DoAI(float fDeltaTime)
    {
        if (Vector2.Distance(GetPos(), m_vWalkTo) < 0.1f || !Singleton<MapManager>.Instance.CanWalk(m_vWalkTo))
        {
            Vector2 vPos = GetPos();
            m_vWalkTo = new Vector2(vPos.x + Random.Range(-3f, 3f), vPos.y + Random.Range(-3f, 3f));
        }
        MoveTo(m_vWalkTo, fDeltaTime);
    }
}

/// <summary>
/// 召唤物：由哪个技能召出，过层是否保留
/// </summary>
public class SummonCom
{
    public int nSkillSN;
    public bool bRetain;
}
