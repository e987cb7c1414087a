/*
 * The player's save lives in one GameSaveData object, loaded from PlayerPrefs as JSON when the
 * singleton is built. Login and update messages fill it through upsert methods that find an entry
 * by SN or ID and create it when missing: items, heroes, skills, tasks, challenges, temples and
 * bottles. Counting methods for the screens read it against design tables in GameRunTimeData.
 * Changes stay in memory until SavePlayerData(true) is called; among these methods only
 * CheckOtherDay saves by itself.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's data: filled by the login/update messages, read by every screen, kept in PlayerPrefs.
/// </summary>
public class GameData
{
    private const string SAVE_KEY = "PlayerData";
    /// <summary>
    /// There are 5 skill groups of 4 slots each; a slot holding 0 is empty.
    /// </summary>
    private const int SKILL_GROUP_NUM = 5;
    private const int SKILL_GROUP_SLOT = 4;

    public static GameData Instance { get { return Singleton<GameData>.Instance; } }

    public GameSaveData m_aSaveData = new GameSaveData();
    public SaveRunTimeData m_aSaveRunTimeData;

    public int Server_group;
    public int ServerId;
    public string ServerName;

    /// <summary>
    /// The account IDs live in memory only and are never written to the save.
    /// </summary>
    private long m_nOpenId;
    private long m_nPId;

    public GameData()
    {
        // An absent key gives an empty string, and the default new save is then kept.
        string strSave = PlayerPrefs.GetString(SAVE_KEY);
        if (!string.IsNullOrEmpty(strSave))
        {
            // The save shares GameRunTimeData's JSON options, so loading reads exactly what
            // SavePlayerData writes.
            m_aSaveData = JsonSerializer.Deserialize<GameSaveData>(strSave, GameRunTimeData.s_aJsonOptions);
        }
    }

    /// <summary>bSave: write the player's data to PlayerPrefs now (false keeps the change in memory only).</summary>
    public void SavePlayerData(bool bSave)
    {
        if (bSave)
        {
            // Each save serializes the whole GameSaveData again.
            PlayerPrefs.SetString(SAVE_KEY, JsonSerializer.Serialize(m_aSaveData, GameRunTimeData.s_aJsonOptions));
        }
    }

    #region account
    public void SetOpenId(long nOpenId) { m_nOpenId = nOpenId; }
    public long GetOpenId() { return m_nOpenId; }
    public void SetPId(long nPId) { m_nPId = nPId; }
    public long GetPId() { return m_nPId; }
    #endregion

    #region money, settings
    public long GoldNum { get { return m_aSaveData.nGoldNum; } }
    public long DiamondNum { get { return m_aSaveData.nDiamondNum; } }
    public int OpenBagCount { get { return m_aSaveData.nOpenBagCount; } set { m_aSaveData.nOpenBagCount = value; } }
    public bool OpenBG { get { return m_aSaveData.bOpenBG; } set { m_aSaveData.bOpenBG = value; } }

    public void AddGoldNum(int nNum) { m_aSaveData.nGoldNum += nNum; }
    public void SubGoldNum(int nNum) { m_aSaveData.nGoldNum -= nNum; }
    public void AddTalentDust(int nNum) { m_aSaveData.nTalentDust += nNum; }

    /// <summary>Called with today's date at every lobby entry: a new day resets the daily state.</summary>
    public void CheckOtherDay(DateTime aDateTime)
    {
        string strDay = aDateTime.ToString("yyyy-MM-dd");
        // Days are compared as date strings, so entering the lobby again the same day changes
        // nothing.
        if (m_aSaveData.strCurDay == strDay) return;
        m_aSaveData.strCurDay = strDay;
        m_aSaveData.bMeiRiBaoXiangReceive = false;
        // Each daily task goes back to a count of 0 and the going state.
        foreach (TaskSaveData a in m_aSaveData.ltDailyTaskSaveData)
        {
            a.m_nCurCount = 0;
            a.eState = T_State.E_State_GoIng;
        }
        SavePlayerData(true);
    }
    #endregion

    #region guide
    public bool HavGuideStep(int nStep) { return m_aSaveData.m_ltGuideStep.Contains(nStep); }

    public void AddGuideStep(int nStep)
    {
        // Adding a step twice keeps one entry.
        if (!m_aSaveData.m_ltGuideStep.Contains(nStep)) m_aSaveData.m_ltGuideStep.Add(nStep);
    }

    public void RemoveGuideStep(int nStep) { m_aSaveData.m_ltGuideStep.Remove(nStep); }
    #endregion

    #region items
    public void UpdateCommoneItem(long nID, int nSN, int nNum)
    {
        // Items are matched by SN; nID is only stored.
        ItemSaveData a = m_aSaveData.m_ltItemSaveData.Find(b => b.nSN == nSN);
        if (a == null)
        {
            // A count of 0 or less never creates an entry and removes an existing one, so the list
            // holds only positive counts.
            if (nNum <= 0) return;
            m_aSaveData.m_ltItemSaveData.Add(new ItemSaveData { nID = nID, nSN = nSN, nNum = nNum, bNew = true });
        }
        else if (nNum <= 0)
        {
            m_aSaveData.m_ltItemSaveData.Remove(a);
        }
        else
        {
            // The item is marked new when its count rises, for example from 3 to 5. A drop leaves
            // the mark as it was, and only SetItemSaveDataNotNewByItemSN clears it.
            a.bNew |= nNum > a.nNum;
            a.nID = nID;
            a.nNum = nNum;
        }
    }

    public void AddItem(int nSN, int nNum)
    {
        // The new total is the old count plus nNum: 2 plus 3 stores 5, with ID 0. Taking away more
        // than is held removes the item.
        UpdateCommoneItem(0, nSN, GetItemNumBySN(nSN) + nNum);
    }

    public void SubItem(int nSN, int nNum)
    {
        UpdateCommoneItem(0, nSN, GetItemNumBySN(nSN) - nNum);
    }

    public int GetItemNumBySN(int nSN)
    {
        ItemSaveData a = m_aSaveData.m_ltItemSaveData.Find(b => b.nSN == nSN);
        return a == null ? 0 : a.nNum;
    }

    public void SetItemSaveDataNotNewByItemSN(int nSN)
    {
        ItemSaveData a = m_aSaveData.m_ltItemSaveData.Find(b => b.nSN == nSN);
        if (a != null) a.bNew = false;
    }

    /// <summary>New items first, then by the item's sort level, then by SN.</summary>
    public List<ItemSaveData> SortItemSaveData()
    {
        // A copy is sorted; the saved list keeps its order.
        List<ItemSaveData> lt = new List<ItemSaveData>(m_aSaveData.m_ltItemSaveData);
        lt.Sort((a, b) =>
        {
            if (a.bNew != b.bNew) return a.bNew ? -1 : 1;
            int nA = GetItemSortLv(a.nSN), nB = GetItemSortLv(b.nSN);
            if (nA != nB) return nA.CompareTo(nB);
            return a.nSN.CompareTo(b.nSN);
        });
        return lt;
    }

    private int GetItemSortLv(int nSN)
    {
        ItemData a = GameRunTimeData.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.ItemData, nSN);
        // Items missing from the item table sort after all others.
        return a == null ? int.MaxValue : a.nSortLv;
    }
    #endregion

    #region heroes
    public int SelectHeroSN { get { return m_aSaveData.nSelectHeroSN; } set { m_aSaveData.nSelectHeroSN = value; } }

    public void InitHero(int nSN, int nLv, int nExp)
    {
        // This upserts by SN: an unknown hero is added, and a known one gets its level and exp
        // overwritten.
        HeroSaveData a = GetHeroBySN(nSN);
        if (a == null)
        {
            a = new HeroSaveData { nSN = nSN };
            m_aSaveData.ltHeroSaveData.Add(a);
        }
        a.nLv = nLv;
        a.nExp = nExp;
    }

    public HeroSaveData GetHeroBySN(int nSN) { return m_aSaveData.ltHeroSaveData.Find(a => a.nSN == nSN); }

    public bool HaveHero(int nSN) { return GetHeroBySN(nSN) != null; }

    /// <summary>Heroes whose next level is allowed by the world level and whose cards and gold are enough.</summary>
    public int GetCanUpHeroNum()
    {
        ConfigSkillHeroData aConfig = GameRunTimeData.Instance.m_aConfigSkillHeroData;
        int nMaxLv = GameRunTimeData.Instance.GetCurDesignWordLv().nHeroMaxLv;
        int nNum = 0;
        foreach (HeroSaveData a in m_aSaveData.ltHeroSaveData)
        {
            // The level-up need for level n is entry n - 1. A hero is skipped at the world's max
            // hero level or when the table has no entry for its level.
            if (a.nLv >= nMaxLv || a.nLv - 1 >= aConfig.ltHeroLvUpNeed.Count) continue;
            bool bCan = true;
            foreach (CommonItemClass aNeed in aConfig.ltHeroLvUpNeed[a.nLv - 1].ltItem)
            {
                // A need of type item is checked against the hero's exp; every other type is
                // checked against the player's holdings. All needs must be met, and an empty need
                // list counts as met.
                long nHave = aNeed.type == T_ItemType.item ? a.nExp : GameRunTimeData.Instance.GetItemNumByTypeAndSN(aNeed.type, aNeed.sn);
                bCan &= nHave >= aNeed.num;
            }
            if (bCan) nNum++;
        }
        return nNum;
    }
    #endregion

    #region skills
    public int CurSelectSkillGroupIndxe
    {
        get { return m_aSaveData.nCurSelectSkillGroup; }
        set { m_aSaveData.nCurSelectSkillGroup = value; }
    }

    public SkillLv GetSkillBySn(int nSN) { return m_aSaveData.ltUnLoackSkillLv.Find(a => a.nSN == nSN); }

    public bool HasSkillUnLock(int nSN) { return GetSkillBySn(nSN) != null; }

    /// <summary>A skill not yet owned shows as level 1.</summary>
    public int GetSkillLvBySN(int nSN)
    {
        SkillLv a = GetSkillBySn(nSN);
        return a == null ? 1 : a.nLv;
    }

    public int GetSkillCardNumBySN(int nSN)
    {
        SkillLv a = GetSkillBySn(nSN);
        return a == null ? 0 : a.nNum;
    }

    public int GetSkillBreakLvBySN(int nSN)
    {
        SkillLv a = GetSkillBySn(nSN);
        return a == null ? 0 : a.nBreakLv;
    }

    public void AddSkillByNet(int nSN, int nLv, int nNum, int nBreakLv, int nSoltNum)
    {
        // This upserts by SN and overwrites level, cards, break level and slots with the server's
        // values.
        SkillLv a = GetSkillBySn(nSN);
        if (a == null)
        {
            a = new SkillLv { nSN = nSN };
            m_aSaveData.ltUnLoackSkillLv.Add(a);
        }
        a.nLv = nLv;
        a.nNum = nNum;
        a.nBreakLv = nBreakLv;
        a.nSoltNum = nSoltNum;
    }

    /// <summary>nIndex: the talent's place in the skill's list, or 0 to append.</summary>
    public void AddTalentToSkill(int nIndex, int nSkillSN, int nTalentSN, int nStep)
    {
        SkillLv a = GetSkillBySn(nSkillSN);
        if (a == null) return;
        // A talent already on the skill keeps its place and only takes the new step. nIndex counts
        // from 1: with 3 talents, 1 inserts at the front, and 0 or 5 appends.
        SubTalentData aTalent = a.ltTalent.Find(t => t.nTalentSN == nTalentSN);
        if (aTalent != null)
        {
            aTalent.nStep = nStep;
            return;
        }
        aTalent = new SubTalentData { nTalentSN = nTalentSN, nStep = nStep };
        if (nIndex > 0 && nIndex <= a.ltTalent.Count) a.ltTalent.Insert(nIndex - 1, aTalent);
        else a.ltTalent.Add(aTalent);
    }

    public void UpdateSkillData(int nSN, int nLv, int nNum, int nBreakLv, int nSoltNum, bool bNew, List<KeyValue> ltTalent)
    {
        AddSkillByNet(nSN, nLv, nNum, nBreakLv, nSoltNum);
        SkillLv a = GetSkillBySn(nSN);
        a.bNew = bNew;
        // A null talent list leaves the talents alone; any other list, even an empty one, replaces
        // them all.
        if (ltTalent == null) return;
        a.ltTalent.Clear();
        foreach (KeyValue aKey in ltTalent)
        {
            a.ltTalent.Add(new SubTalentData { nTalentSN = aKey.m_nKey, nStep = (int)aKey.m_nValue });
        }
    }

    /// <summary>A skill got in a fight: unlocked at level 1, or one more card when owned.</summary>
    public void AddUnLockSkill(int nSN)
    {
        SkillLv a = GetSkillBySn(nSN);
        // A new skill starts at level 1 and is marked new; an owned one gains one card.
        if (a == null) m_aSaveData.ltUnLoackSkillLv.Add(new SkillLv { nSN = nSN, nLv = 1, bNew = true });
        else a.nNum++;
    }

    public void AddSkillBreakLvBySn(int nSN)
    {
        SkillLv a = GetSkillBySn(nSN);
        if (a != null) a.nBreakLv++;
    }

    public List<SubTalentData> GetTalentDataBySkillSN(int nSN)
    {
        SkillLv a = GetSkillBySn(nSN);
        // For an unowned skill this returns a new empty list that is not stored, so adding to it
        // changes nothing.
        return a == null ? new List<SubTalentData>() : a.ltTalent;
    }

    /// <summary>Talent slots open at a break level: the first slots plus what each break before it gave.</summary>
    public int GetCurrentSoltNumBySN_AND_BreakLv(int nSN, int nBreakLv)
    {
        SkillBreak aBreak = GameRunTimeData.Instance.GetSkillBreakDataBySN(nSN);
        if (aBreak == null) return 0;
        int nNum = aBreak.nInitSolt;
        // Slots are the initial slots plus the first nBreakLv upgrades. Initial 1 with upgrades
        // [1, 1, 2] at break level 2 gives 3; break levels past the list stop at its end.
        for (int i = 0; i < nBreakLv && i < aBreak.ltUpData.Count; i++)
        {
            nNum += aBreak.ltUpData[i].nSolt;
        }
        return nNum;
    }

    /// <summary>[0] gold, [1] cards needed to go up from level nLv, by the skill's quality.</summary>
    public List<float> GetSkillUpNeedGoldAndCardByLvAndQua(int nLv, T_Quality eQua)
    {
        List<KeyValue> lt = GameRunTimeData.Instance.GetSkillLvUpCardNumAndGold(eQua);
        // Levels past the table use its last entry: with 4 entries, level 6 reads index 3. The
        // value, gold, is returned first and the key, cards, second.
        KeyValue a = lt[Math.Min(nLv, lt.Count) - 1];
        return new List<float> { a.m_nValue, a.m_nKey };
    }

    public void InitSkillGroup()
    {
        m_aSaveData.ltSkillGroup.Clear();
        for (int i = 0; i < SKILL_GROUP_NUM; i++)
        {
            m_aSaveData.ltSkillGroup.Add(new List<int>(new int[SKILL_GROUP_SLOT]));
        }
    }

    public void AddSkillGroup(int nGroup, List<int> ltSkill)
    {
        // nGroup counts from 1. With 2 groups and nGroup 4, empty groups 3 and 4 are added and
        // group 4 is then replaced by the list passed in.
        while (m_aSaveData.ltSkillGroup.Count < nGroup)
        {
            m_aSaveData.ltSkillGroup.Add(new List<int>(new int[SKILL_GROUP_SLOT]));
        }
        m_aSaveData.ltSkillGroup[nGroup - 1] = ltSkill;
    }

    /// <summary>The placed skills of the current group (0 = empty slot); callers change it in place.</summary>
    public List<int> GetCurSelectSkill()
    {
        // Groups up to the current index are created on demand, so the index can point past the
        // saved groups.
        if (m_aSaveData.ltSkillGroup.Count < CurSelectSkillGroupIndxe)
        {
            AddSkillGroup(CurSelectSkillGroupIndxe, new List<int>(new int[SKILL_GROUP_SLOT]));
        }
        return m_aSaveData.ltSkillGroup[CurSelectSkillGroupIndxe - 1];
    }

    /// <summary>
    /// These lists are stored as given, not copied.
    /// </summary>
    public void SetRandomSkill(List<int> lt) { m_aSaveData.ltRandomSkill = lt; }
    public void SetRandomTalent(List<int> lt) { m_aSaveData.ltRandomTalent = lt; }
    public void SetRandomSceneItem(List<int> lt) { m_aSaveData.ltRandomSceneItem = lt; }
    #endregion

    #region world level
    public void InitWorldSaveData(int nLv, int nExp)
    {
        m_aSaveData.m_aWorldSaveData.nLv = nLv;
        m_aSaveData.m_aWorldSaveData.nExp = nExp;
    }

    /// <summary>One reward entry per world level: reachable up to the current level, received when recorded.</summary>
    public void InitListWorldSaveData()
    {
        // The reward list is rebuilt from the design table each time, taking received marks from
        // ltWorldRewardRecieve.
        m_aSaveData.ltWorldLvRewardSaveData.Clear();
        foreach (DesignWordLvData a in GameRunTimeData.Instance.m_ltWordLvData)
        {
            m_aSaveData.ltWorldLvRewardSaveData.Add(new WorldLvRewardSaveData
            {
                nLv = a.nLv,
                bCanReceive = a.nLv <= m_aSaveData.m_aWorldSaveData.nLv,
                bReceived = m_aSaveData.ltWorldRewardRecieve.Contains(a.nLv),
            });
        }
    }

    public void AddWorldExp(int nExp)
    {
        WorldSaveData a = m_aSaveData.m_aWorldSaveData;
        a.nExp += nExp;
        DesignWordLvData aLv = GameRunTimeData.Instance.GetDesignWordLvDataByLv(a.nLv);
        // Levels rise while exp covers the current level's max and a next level exists. Level 1
        // (max 100) and level 2 (max 150) with 90 exp plus 200 reach level 2 at 190, then level 3
        // at 40. At the last level, or with a max of 0, the extra exp stays.
        while (aLv != null && aLv.nMaxExp > 0 && a.nExp >= aLv.nMaxExp && GameRunTimeData.Instance.GetDesignWordLvDataByLv(a.nLv + 1) != null)
        {
            a.nExp -= (int)aLv.nMaxExp;
            a.nLv++;
            aLv = GameRunTimeData.Instance.GetDesignWordLvDataByLv(a.nLv);
        }
        InitListWorldSaveData();
    }
    #endregion

    #region stages (chuangguan), bosses, DLC
    public void InitChuangguangData(int nMaxMainLv, int nMaxLv, int nMainLv, int nLv, List<int> ltReceiveRewardData, bool bfirstPass)
    {
        SetChuangGuanData(nMaxMainLv, nMaxLv, nMainLv, nLv);
        m_aSaveData.m_aChuangguanLv.ltReceiveRewardData = ltReceiveRewardData;
        m_aSaveData.m_aChuangguanLv.bfirstPass = bfirstPass;
    }

    public void SetChuangGuanData(int nMaxMainLv, int nMaxLv, int nMainLv, int nLv)
    {
        ChuangguanLv a = m_aSaveData.m_aChuangguanLv;
        a.nMaxMainLv = nMaxMainLv;
        a.nMaxLv = nMaxLv;
        a.nMainLv = nMainLv;
        a.nLv = nLv;
    }

    public void ChangeChuangguangFirstPass(bool bfirstPass) { m_aSaveData.m_aChuangguanLv.bfirstPass = bfirstPass; }

    public void AddLtReceiveRewardData(int nSN)
    {
        if (!m_aSaveData.m_aChuangguanLv.ltReceiveRewardData.Contains(nSN)) m_aSaveData.m_aChuangguanLv.ltReceiveRewardData.Add(nSN);
    }

    /// <summary>The deepest layer reached in a run.</summary>
    public void SetOpenNormalLayer(int nLayer)
    {
        // The deepest layer only ever grows.
        m_aSaveData.nOpenNormalLayer = Math.Max(m_aSaveData.nOpenNormalLayer, nLayer);
    }

    /// <summary>The save of a boss series, made on first use when the series exists.</summary>
    public BossSceneSaveData GetBossDataByType(int nType)
    {
        // A series missing from the boss cope list gets no save and returns null; AddBossVictory
        // and AddBossCurIndex use the result directly, so they need a listed type.
        BossSceneSaveData a = m_aSaveData.ltBossSceneSaveData.Find(b => b.nType == nType);
        if (a == null && GameRunTimeData.Instance.m_aBossCopeSceneList.m_ltCope.Exists(c => (int)c.m_eType == nType))
        {
            a = new BossSceneSaveData { nType = nType };
            m_aSaveData.ltBossSceneSaveData.Add(a);
        }
        return a;
    }

    public void AddBossVictory(int nType) { GetBossDataByType(nType).nVictory++; }

    public void AddBossCurIndex(int nType) { GetBossDataByType(nType).nCurIndex++; }

    /// <summary>Remembers a DLC scene cleared (0 clears the "new" mark only).</summary>
    public void SetNewUnLockDLC(int nSN)
    {
        // The new mark is set even for a scene already unlocked; the unlocked list gets no
        // duplicates.
        m_aSaveData.m_aDLCSceneSaveData.m_nNewUnLockSN = nSN;
        if (nSN != 0 && !m_aSaveData.m_aDLCSceneSaveData.ltUnLockSN.Contains(nSN)) m_aSaveData.m_aDLCSceneSaveData.ltUnLockSN.Add(nSN);
    }

    public bool HasRunTimeData() { return m_aSaveData.bHasRunTimeData; }

    public void DelRunTimeData()
    {
        // This clears the flag in the save and drops the in-memory run data.
        m_aSaveData.bHasRunTimeData = false;
        m_aSaveRunTimeData = null;
    }
    #endregion

    #region challenges
    public void InitChallengeSaveData(int nID, T_Quality eQua, List<int> ltFactorSN, int nFinishConditionSN, T_State eState)
    {
        // This upserts by ID; the factor list is stored as given.
        ChallengeSaveData a = m_aSaveData.m_aAllChallengeSaveData.m_ltChallengeSaveData.Find(b => b.nID == nID);
        if (a == null)
        {
            a = new ChallengeSaveData { nID = nID };
            m_aSaveData.m_aAllChallengeSaveData.m_ltChallengeSaveData.Add(a);
        }
        a.eQua = eQua;
        a.ltFactorSN = ltFactorSN;
        a.nFinishConditionSN = nFinishConditionSN;
        a.eChallengeState = eState;
    }
    #endregion

    #region tasks
    public void InitMainTaskSaveData(int nSN, int nCount, Proto.HotFix.TaskStatus eStatus)
    {
        SetTaskSaveData(m_aSaveData.ltMainTaskSaveData, nSN, nCount, eStatus);
    }

    public void InitDailyTaskSaveData(int nSN, int nCount, Proto.HotFix.TaskStatus eStatus)
    {
        SetTaskSaveData(m_aSaveData.ltDailyTaskSaveData, nSN, nCount, eStatus);
    }

    private void SetTaskSaveData(List<TaskSaveData> lt, int nSN, int nCount, Proto.HotFix.TaskStatus eStatus)
    {
        // This upserts by SN in the given list. The server's status is cast through int, so its
        // numbers must match T_State's.
        TaskSaveData a = lt.Find(b => b.m_nSN == nSN);
        if (a == null)
        {
            a = new TaskSaveData { m_nSN = nSN };
            lt.Add(a);
        }
        a.m_nCurCount = nCount;
        a.eState = (T_State)(int)eStatus;
    }

    public void RemoveMainTaskSaveDataBySN(int nSN) { m_aSaveData.ltMainTaskSaveData.RemoveAll(a => a.m_nSN == nSN); }

    /// <summary>
    /// This returns the saved list itself, not a copy.
    /// </summary>
    public List<TaskSaveData> GetAllTodayTaskData() { return m_aSaveData.ltDailyTaskSaveData; }

    public int GetTaskMainSucceedNum() { return m_aSaveData.ltMainTaskSaveData.FindAll(a => a.eState == T_State.Succeed).Count; }

    public int GetTaskEverydaySucceedNum() { return m_aSaveData.ltDailyTaskSaveData.FindAll(a => a.eState == T_State.Succeed).Count; }
    #endregion

    #region sign-in
    /// <summary>One entry per sign-in day of the design table, nothing signed yet.</summary>
    public void InitSigninData()
    {
        m_aSaveData.ltSigninSaveData.Clear();
        foreach (DesignSigninData a in GameRunTimeData.Instance.m_ltSigninData)
        {
            m_aSaveData.ltSigninSaveData.Add(new SigninSaveData { nDay = a.nDay, nState = SigninSaveData.T_State.None });
        }
    }

    /// <summary>
    /// nSignInfo / nRewardInfo: bit (day - 1) set when that day is signed / its reward received.
    /// A signed day not received can be claimed; a past day not signed is missed; later days wait.
    /// </summary>
    public void UpdateSigninData(int nCurDay, int nSignInfo, int nRewardInfo)
    {
        foreach (SigninSaveData a in m_aSaveData.ltSigninSaveData)
        {
            // Day n uses bit n - 1. With signed 0b011, received 0b001 and current day 4: day 1 is
            // received, day 2 can be claimed, day 3 is missed, and day 4 on are none.
            int nBit = 1 << (a.nDay - 1);
            if ((nRewardInfo & nBit) != 0) a.nState = SigninSaveData.T_State.GetedRw;
            else if ((nSignInfo & nBit) != 0) a.nState = SigninSaveData.T_State.CanGetRw;
            else if (a.nDay < nCurDay) a.nState = SigninSaveData.T_State.UncanGetRw;
            else a.nState = SigninSaveData.T_State.None;
        }
    }

    public void UpdateOneSigninData(int nDay)
    {
        SigninSaveData a = m_aSaveData.ltSigninSaveData.Find(b => b.nDay == nDay);
        if (a != null) a.nState = SigninSaveData.T_State.GetedRw;
    }

    public int GetCanSigninDataNum()
    {
        return m_aSaveData.ltSigninSaveData.FindAll(a => a.nState == SigninSaveData.T_State.CanGetRw).Count;
    }
    #endregion

    #region temples
    /// <summary>One locked entry per temple of the design table; the server then activates them by SN.</summary>
    public void InitTempleSaveData()
    {
        m_aSaveData.ltTempleSaveData.Clear();
        // Every temple in the design table starts locked at level 0 until
        // UpdateTempleSaveDataBySNAndLv unlocks it.
        foreach (DesignDataBase a in GameRunTimeData.Instance.GetLtDesignDataBaseByType(T_DesignData.Temple).Values)
        {
            m_aSaveData.ltTempleSaveData.Add(new TempleSaveData { nSN = a.m_nSN, aDesignTempleData = (DesignTempleData)a });
        }
    }

    public void UpdateTempleSaveDataBySNAndLv(int nSN, int nLv)
    {
        TempleSaveData a = GetTempleSaveDataBySN(nSN);
        if (a == null) return;
        a.nLv = nLv;
        a.bUnLock = true;
        // A temple is at full level once its level reaches the number of level costs: with 5
        // costs, level 5 is full.
        a.bFullLv = nLv >= a.aDesignTempleData.ltDivineCoinNum.Count;
    }

    public TempleSaveData GetTempleSaveDataBySN(int nSN) { return m_aSaveData.ltTempleSaveData.Find(a => a.nSN == nSN); }

    /// <summary>Divine stones (the temples' level-up currency) the player has.</summary>
    public int GetShenShiNum() { return GetItemNumBySN(GameRunTimeData.Instance.m_aConfigData.nShenShiItemSN); }

    /// <summary>Temples unlocked, not at full level, whose next level the player can pay.</summary>
    public int GetCanLvUpShenDian()
    {
        int nNum = 0;
        foreach (TempleSaveData a in m_aSaveData.ltTempleSaveData)
        {
            if (!a.bUnLock || a.bFullLv) continue;
            // The next level's cost is entry nLv, so level 0 pays entry 0; a temple that is not
            // full always has that entry.
            CommonItemClass aNeed = a.aDesignTempleData.ltDivineCoinNum[a.nLv];
            if (GetItemNumBySN(aNeed.sn) >= aNeed.num) nNum++;
        }
        return nNum;
    }
    #endregion

    #region drifting bottles
    public void InitDriftingBottleItem(List<DriftingBottleSaveData> lt) { m_aSaveData.m_ltDriftingBottleSaveData = lt; }

    /// <summary>The bottle in slot nOnlySn is replaced by a new one (tCreateTime: server time in ms).</summary>
    public void UpDateDriftingBottleItem(int nOnlySn, int nItemSN, long tCreateTime)
    {
        // This upserts by slot: the bottle there takes the new item and start time.
        DriftingBottleSaveData a = m_aSaveData.m_ltDriftingBottleSaveData.Find(b => b.m_nOnlySn == nOnlySn);
        if (a == null)
        {
            a = new DriftingBottleSaveData { m_nOnlySn = nOnlySn };
            m_aSaveData.m_ltDriftingBottleSaveData.Add(a);
        }
        a.m_nItemSN = nItemSN;
        a.m_tStartTime = MyTools.JavaTimeChangeCSTime(tCreateTime);
    }

    /// <summary>Bottles whose drifting time has run out.</summary>
    public int GetCanReceiveDriftingBottleNum()
    {
        int nNum = 0;
        foreach (DriftingBottleSaveData a in m_aSaveData.m_ltDriftingBottleSaveData)
        {
            DesignDriftingBottleData aDesign = GameRunTimeData.Instance.GetDesignDataBaseBySN<DesignDriftingBottleData>(T_DesignData.DriftingBottle, a.m_nItemSN);
            // A bottle counts once the local clock is nTime minutes past its start: with nTime 30,
            // a 10:00 start counts from 10:30. Bottles missing from the design data never count.
            if (aDesign != null && DateTime.Now - DateTime.FromBinary(a.m_tStartTime) >= TimeSpan.FromMinutes(aDesign.nTime)) nNum++;
        }
        return nNum;
    }
    #endregion
}
