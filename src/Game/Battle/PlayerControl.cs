/*
 * Player character built on ControlBase. InitOnSkill takes base attributes from the hero table
 * plus upgrade bonuses and sets the skill slots, with slot 0 kept apart by the slot-refresh
 * methods. SetSkill rebuilds m_ltSkill from the slot data so that both lists line up by index. The
 * current run's picked-up items, skill uses and kills are SN-to-count maps, which
 * RestoreRunTimeData refills from a save. While bUseAuto is on, the base AI runs and idle time is
 * spent walking to triggers or items.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家（和塔防里的AI英雄）：英雄属性来自英雄表和养成加成，带着上阵的技能；
/// 自动战斗时没有敌人就去传送门、捡东西
/// </summary>
public class PlayerControl : ControlBase
{
    // 英雄表没有射程和拾取范围，用这两个
    public const float fBaseAttackRange = 5f;
    public const float fBasePickupSize = 1.5f;

    public bool bUseAuto = true;
    public bool bGuoGuanInvincible;
    public int nMoShiNum;
    public int m_nCurLayer;
    // 本局捡到的东西：掉落物SN（技能为技能SN）-> 数量
    public Dictionary<int, int> m_amapItemData = new Dictionary<int, int>();
    /// <summary>
    /// Skill SN to use count, filled by OnUseSkill; m_mapKillEnemy counts kills per enemy SN in
    /// OnKill.
    /// </summary>
    public Dictionary<int, int> m_aMapUseSkill = new Dictionary<int, int>();
    public Dictionary<int, int> m_mapKillEnemy = new Dictionary<int, int>();
    public List<int> m_ltOldPlayerSkill = new List<int>();

    // 替换玩家的房间会直接 new 一个出来，不走 Init
    public PlayerControl()
    {
        // Set in the constructor so that a player made with a bare new is still the master on the
        // player team.
        m_PlayerType = T_PlayerType.PlayerType_Master;
        m_eCamp = T_Camp.E_PlayerTeam;
    }

    public override bool bInvincible
    {
        // Invincible when either the between-layer flag or the base class says so.
        get { return bGuoGuanInvincible || base.bInvincible; }
    }

    public void SetGuoGuanInvincible(bool bFlag)
    {
        bGuoGuanInvincible = bFlag;
    }

    /// <summary>
    /// 按英雄表和养成加成设置属性，装上技能（第0格是普通攻击格）
    /// </summary>
    public void InitOnSkill(int nHeroSN, List<SkillData> ltSkillData)
    {
        nSN = nHeroSN;
        DesignPlayerPawnData aData = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[nHeroSN];
        strName = aData.m_strItemName;
        Dictionary<T_BaseCharacterAttribute, float> map = m_aPlayerData.m_mapBaseAttribute;
        map[T_BaseCharacterAttribute.E_MaxHP] = aData.m_nMaxHp;
        map[T_BaseCharacterAttribute.ATTACK] = aData.m_nMaxAttack;
        map[T_BaseCharacterAttribute.E_MaxMP] = aData.m_nMaxMp;
        map[T_BaseCharacterAttribute.RevertMp] = aData.m_nRevertMp;
        // 英雄表的暴击率是小数（0.1 即 10%）
        map[T_BaseCharacterAttribute.Crit] = aData.m_nCrit;
        map[T_BaseCharacterAttribute.CritValue] = aData.m_nCritValue;
        map[T_BaseCharacterAttribute.ATTACKSPEED] = aData.m_nAttackSpeed;
        map[T_BaseCharacterAttribute.MoveSpeed] = aData.m_nMoveSpeed;
        map[T_BaseCharacterAttribute.ATTACKRANGE] = fBaseAttackRange;
        map[T_BaseCharacterAttribute.E_AutoPickupSize] = fBasePickupSize;
        // Upgrade bonuses are added onto the table values; += needs each bonus key already in the
        // map. For example, a MaxHP of 1000 with a bonus of 200 leaves 1200.
        foreach (KeyValuePair<T_BaseCharacterAttribute, float> v in MyTools.GetHeroAttributeAddFinalResultByHeroSN())
        {
            map[v.Key] += v.Value;
        }
        // Filled after the bonuses, so the run starts at full HP and MP.
        m_aPlayerData.CurHP = m_aPlayerData.CurMaxHP;
        m_aPlayerData.CurMP = m_aPlayerData.CurMaxMP;
        SetSkill(ltSkillData);
    }

    private void SetSkill(List<SkillData> ltSkillData)
    {
        // Copied, so later edits to the caller's list leave the slots alone.
        m_aPlayerData.m_ltSkillData = new List<SkillData>(ltSkillData);
        m_ltSkill.Clear();
        for (int i = 0; i < ltSkillData.Count; i++)
        {
            // Empty slots stay null in m_ltSkill, so each skill's index equals its slot, which
            // Init receives as i.
            BaseSkill aSkill = null;
            if (ltSkillData[i] != null)
            {
                aSkill = new BaseSkill();
                // The level comes from GameData and is raised to at least 1.
                aSkill.Init(ltSkillData[i], this, System.Math.Max(1, Singleton<GameData>.Instance.GetSkillLvBySN(ltSkillData[i].m_nSN)), i);
            }
            m_ltSkill.Add(aSkill);
        }
    }

    public BaseSkill GetSkillBySN(int nSkillSN)
    {
        // Returns the first skill with this SN, or null; empty slots are skipped.
        return m_ltSkill.Find(a => a != null && a.m_aSkillData.m_nSN == nSkillSN);
    }

    /// <summary>
    /// 换掉第一个技能（第0格之后）
    /// </summary>
    public void ChangeOneSkill(BaseSkill aSkill)
    {
        // Finds the first non-empty slot after 0 and replaces it; only when every later slot is
        // empty is a new slot appended. Both lists get the entry, so they stay aligned.
        int nIndex = m_ltSkill.FindIndex(1, a => a != null);
        if (nIndex < 0)
        {
            nIndex = m_ltSkill.Count;
            m_ltSkill.Add(null);
            m_aPlayerData.m_ltSkillData.Add(null);
        }
        aSkill.m_nSkillId = nIndex;
        m_ltSkill[nIndex] = aSkill;
        m_aPlayerData.m_ltSkillData[nIndex] = aSkill.m_aSkillData;
    }

    public void SaveOldSkill()
    {
        m_ltOldPlayerSkill.Clear();
        // Uses the format RefreshSkill takes (slots after 0, with 0 for empty), so the list can be
        // passed back to restore the slots.
        for (int i = 1; i < m_aPlayerData.m_ltSkillData.Count; i++)
        {
            m_ltOldPlayerSkill.Add(m_aPlayerData.m_ltSkillData[i] != null ? m_aPlayerData.m_ltSkillData[i].m_nSN : 0);
        }
    }

    /// <summary>
    /// 第0格不动，后面换成这些技能（0为空格）
    /// </summary>
    public void RefreshSkill(List<int> ltSkillSN)
    {
        // Slot 0 holding the basic attack plus [101, 0] gives [basic, data for 101, empty]. Every
        // slot is rebuilt through SetSkill, so state held on the old BaseSkill objects is not
        // copied by this code.
        List<SkillData> lt = new List<SkillData>();
        lt.Add(m_aPlayerData.m_ltSkillData.Count > 0 ? m_aPlayerData.m_ltSkillData[0] : null);
        for (int i = 0; i < ltSkillSN.Count; i++)
        {
            lt.Add(ltSkillSN[i] != 0 ? Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(ltSkillSN[i]) : null);
        }
        SetSkill(lt);
    }

    public void RefreshSkillCD()
    {
        for (int i = 0; i < m_ltSkill.Count; i++)
        {
            if (m_ltSkill[i] != null)
            {
                // Called from OnEnterLayer, so every skill starts each layer ready.
                m_ltSkill[i].m_fCurCD = 0;
            }
        }
    }

    public bool CheckNeedSpBuff(SpecialBuffData aData)
    {
        // With nMaxNum 2 and two copies already held, this returns false.
        int nHave = m_aPlayerData.m_ltAllSpecialBuffData.FindAll(a => a.m_nSN == aData.m_nSN).Count;
        return nHave < aData.nMaxNum;
    }

    public void AddItem(DesignDataBase aData, int nNum = 1)
    {
        AddItemByOtherControl(aData.m_nSN, nNum);
    }

    public void AddItemByOtherControl(int nSN, int nNum)
    {
        int nHave;
        // TryGetValue leaves 0 for a missing key, so the first add starts from nNum.
        m_amapItemData.TryGetValue(nSN, out nHave);
        m_amapItemData[nSN] = nHave + nNum;
    }

    public int GetCurRunGold()
    {
        int nGold;
        m_amapItemData.TryGetValue(ItemBase.GoldSN, out nGold);
        return nGold;
    }

    public void SubRunGold(int nNum)
    {
        m_amapItemData[ItemBase.GoldSN] = GetCurRunGold() - nNum;
    }

    /// <summary>
    /// 捡起一个掉落物：血瓶、能量瓶立即生效，魔石计数，其余记进本局所得
    /// </summary>
    public void PickUpItem(ItemBase aItem)
    {
        switch (aItem.m_nSN)
        {
            case ItemBase.HpItemSN:
                // Restores 30% of the maximum, e.g. 300 for a max of 1000.
                m_aPlayerData.CurHP += m_aPlayerData.CurMaxHP * 0.3f;
                break;
            case ItemBase.MpItemSN:
                m_aPlayerData.CurMP += m_aPlayerData.CurMaxMP * 0.3f;
                break;
            case ItemBase.MoShiSN:
                // MoShiSN items go to nMoShiNum and never enter m_amapItemData.
                nMoShiNum += aItem.nItemNum;
                break;
            default:
                AddItemByOtherControl(aItem.m_nSN, aItem.nItemNum);
                break;
        }
    }

    public override void OnKill(ControlBase aDead)
    {
        base.OnKill(aDead);
        int nHave;
        m_mapKillEnemy.TryGetValue(aDead.nSN, out nHave);
        m_mapKillEnemy[aDead.nSN] = nHave + 1;
    }

    public override void OnUseSkill(int nSkillSN)
    {
        int nHave;
        m_aMapUseSkill.TryGetValue(nSkillSN, out nHave);
        m_aMapUseSkill[nSkillSN] = nHave + 1;
    }

    public void OnEnterLayer(int nLayer)
    {
        m_nCurLayer = nLayer;
        RefreshSkillCD();
    }

    public void OnExiteLayer(int nLayer)
    {
        RemoveTempBuff();
        RemoveAllBindBullet();
    }

    /// <summary>
    /// 自动战斗：没有敌人时去开着的机关（传送门等），没有机关就去捡最近的掉落物
    /// </summary>
    protected override void OnNoTarget(float fDeltaTime)
    {
        if (!bUseAuto)
        {
            return;
        }
        // Any trigger takes priority over items; once inside it the player stands still and does
        // not look for items.
        TriggerCom aTrigger = TriggerCom.FindNearest(GetPos());
        if (aTrigger != null)
        {
            if (!aTrigger.bInside)
            {
                MoveTo(aTrigger.transform.position, fDeltaTime);
            }
            return;
        }
        ItemBase aItem = Singleton<PlayerManager>.Instance.FindNearestItem(this);
        if (aItem != null)
        {
            MoveTo(aItem.transform.position, fDeltaTime);
        }
    }

    protected override void DoAI(float fDeltaTime)
    {
        if (bUseAuto)
        {
            base.DoAI(fDeltaTime);
        }
    }

    /// <summary>
    /// 继续上一局：恢复存档里的所得、属性、buff、技能和统计
    /// </summary>
    public void RestoreRunTimeData(SaveRunTimeData aSave)
    {
        GameRunTimeData aRun = Singleton<GameRunTimeData>.Instance;
        if (aSave.ltBaseAttribute != null)
        {
            foreach (KeyValue v in aSave.ltBaseAttribute)
            {
                // Saved attribute values overwrite entries key by key; keys absent from the save
                // keep their current values.
                m_aPlayerData.m_mapBaseAttribute[(T_BaseCharacterAttribute)v.m_nKey] = v.m_nValue;
            }
        }
        if (aSave.ltSkill != null)
        {
            List<SkillData> lt = new List<SkillData>();
            foreach (RunTime_Skill v in aSave.ltSkill)
            {
                lt.Add(v.nSkillSN != 0 ? aRun.GetSkillDataBySN(v.nSkillSN) : null);
            }
            // SetSkill builds m_ltSkill from this same list, so index i matches saved skill i, and
            // that skill's saved talents are appended to it.
            SetSkill(lt);
            for (int i = 0; i < aSave.ltSkill.Count; i++)
            {
                if (m_ltSkill[i] != null && aSave.ltSkill[i].ltNewBuffSN != null)
                {
                    m_ltSkill[i].m_ltRunTime_Talent.AddRange(aSave.ltSkill[i].ltNewBuffSN);
                }
            }
        }
        if (aSave.ltSPBuff != null)
        {
            foreach (int nSN in aSave.ltSPBuff)
            {
                SpecialBuffData aData = aRun.GetDesignDataBaseBySN<SpecialBuffData>(T_DesignData.SpecialBuff, nSN);
                if (aData != null)
                {
                    m_aPlayerData.AddSpecialBuff(aData);
                }
            }
        }
        if (aSave.ltBuff != null)
        {
            foreach (RunTime_Buff v in aSave.ltBuff)
            {
                BuffDataBase aData = aRun.GetDesignDataBaseBySN<BuffDataBase>(T_DesignData.E_BuffData, v.m_nBuffSN);
                if (aData != null)
                {
                    // Each buff is recreated with this player's nID, then given its saved elapsed
                    // time and attack count.
                    BaseBuff aBuff = new BaseBuff(aData, nID, v.nLevel, v.nSkillSN);
                    aBuff.m_fCurTime = v.m_fCurTime;
                    aBuff.m_nCurAttackNum = v.m_nCurAttackNum;
                    AddBuff(aBuff);
                }
            }
        }
        // Counters are overwritten per key, and keys missing from the save keep what the maps
        // already held.
        CopyKeyValue(aSave.ltItemData, m_amapItemData);
        CopyKeyValue(aSave.ltUseSkill, m_aMapUseSkill);
        CopyKeyValue(aSave.ltKillEnemy, m_mapKillEnemy);
    }

    private static void CopyKeyValue(List<KeyValue> lt, Dictionary<int, int> map)
    {
        if (lt == null)
        {
            return;
        }
        foreach (KeyValue v in lt)
        {
            // Saved values are cast to int, dropping any fraction.
            map[v.m_nKey] = (int)v.m_nValue;
        }
    }
}
