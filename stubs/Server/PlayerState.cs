// Stand-in for the game server's player store: one player's state in memory, made at first login from the
// design tables (start skills from the guide table, the first hero, the first stage, one step of each cost)
// plus a small purse of gold and diamonds.
using System;
using System.Collections.Generic;
using Proto.HotFix;

namespace Server
{
    // what a reward or a cost names in the player's state
    public enum EThing { Gold, Diamond, SkillCard, HeroCard, Talent, Item }

    public class PlayerState
    {
        public const int GROUP_NUM = 5, GROUP_SLOT = 4;
        const int BOTTLE_NUM = 4, MAIN_TASK_SHOWN = 2;
        // the challenge qualities the challenge screen names (普通, 稀有, 史诗, 传说)
        const int CHALLENGE_QUA_NUM = 4;
        const long START_GOLD = 1000, START_DIAMOND = 100;
        // talent dust for a talent drawn when its skill has no free slot
        const int TALENT_DUST = 5;

        // error codes of the net language table
        public const int ERR_PARAM = 1, ERR_GOLD = 2, ERR_DIAMOND = 3, ERR_ITEM = 4, ERR_MAX = 5, ERR_CONDITION = 6;

        static GameRunTimeData Design { get { return Singleton<GameRunTimeData>.Instance; } }

        public long nPid;
        public int nWorldLv = 1, nWorldExp;
        public List<int> ltWorldReward = new List<int>();
        public long nGold, nDiamond, nTalentDust;
        public int nSelectHeroSN;
        public Dictionary<int, HeroInfoVO> mapHero = new Dictionary<int, HeroInfoVO>();
        public Dictionary<int, SkillInfoVO> mapSkill = new Dictionary<int, SkillInfoVO>();
        public List<int>[] arrGroup = new List<int>[GROUP_NUM];
        public int nCurGroup = 1;
        public Dictionary<int, ItemInfoVO> mapItem = new Dictionary<int, ItemInfoVO>();
        long m_nNextItemId = 1;
        public int nMainLv, nLv, nMaxMainLv, nMaxLv;
        public List<int> ltStageReward = new List<int>();
        public List<ChallengeVO> ltChallenge = new List<ChallengeVO>();
        public List<TaskVO> ltMainTask = new List<TaskVO>();
        public List<TaskVO> ltDailyTask = new List<TaskVO>();
        public bool bDailyBox;
        public int nSignDay, nSignInfo, nRewardInfo;
        string m_strDay;
        public Dictionary<int, int> mapTemple = new Dictionary<int, int>();
        public List<DriftingBottleVO> ltBottle = new List<DriftingBottleVO>();
        public int nOpenBagCount;
        public Dictionary<int, string> mapClientSave = new Dictionary<int, string>();
        public FightSaveAsg_VO aFightSave;

        // what changed since the last pushes
        public bool bGoldDirty, bDiamondDirty, bWorldDirty, bSkillPoolDirty;
        public HashSet<int> setItemDirty = new HashSet<int>(), setSkillDirty = new HashSet<int>(), setHeroDirty = new HashSet<int>();
        public HashSet<TaskVO> setTaskDirty = new HashSet<TaskVO>();

        public static PlayerState Create(long nPid, DateTime tNow)
        {
            GameRunTimeData d = Design;
            PlayerState a = new PlayerState { nPid = nPid, nGold = START_GOLD, nDiamond = START_DIAMOND };

            // the guide's default skills, placed in group 1, each with the cards of its first level-up
            Guidedataconfig aGuide = (Guidedataconfig)SortedRows(T_DesignData.Guidedata)[0];
            for (int i = 0; i < GROUP_NUM; i++)
                a.arrGroup[i] = new List<int>(new int[GROUP_SLOT]);
            for (int i = 0; i < aGuide.ltSkill.Count; i++)
            {
                int nSN = aGuide.ltSkill[i];
                a.AddSkill(nSN, (int)d.GetSkillLvUpCardNumAndGold(d.GetSkillDataBySN(nSN).m_eQuality)[0].m_nKey);
                if (i < GROUP_SLOT)
                    a.arrGroup[0][i] = nSN;
            }

            // the first hero, with the cards of its first level-up
            a.nSelectHeroSN = SortedRows(T_DesignData.PlayerPawn)[0].m_nSN;
            a.mapHero[a.nSelectHeroSN] = new HeroInfoVO { Sn = a.nSelectHeroSN, Lv = 1 };
            foreach (CommonItemClass c in d.m_aConfigSkillHeroData.ltHeroLvUpNeed[0].ltItem)
            {
                if (a.Resolve(c.type, c.sn, a.nSelectHeroSN) == EThing.HeroCard)
                    a.mapHero[a.nSelectHeroSN].Exp = (int)c.num;
            }

            // one 10-open of the chest, one temple level, one skill break
            foreach (CommonItemClass c in d.m_aConfigData.openBagConst.openBagCost)
                a.Give(c.type, c.sn, (int)Math.Ceiling(c.num * 10 * d.m_aConfigData.openBagConst.discount), 0);
            CommonItemClass aTemple = ((DesignTempleData)SortedRows(T_DesignData.Temple)[0]).ltDivineCoinNum[0];
            a.Give(aTemple.type, aTemple.sn, (int)aTemple.num, 0);
            foreach (CommonItemClass c in d.m_aConfigSkillHeroData.ltBreakSkill[0].ltNeedItem)
                a.Give(c.type, c.sn, (int)c.num, 0);

            DesignChuangguanLvData aFirst = d.m_ltDesignChuangguanLvData[0];
            a.nMainLv = a.nMaxMainLv = aFirst.nMainLv;
            a.nLv = a.nMaxLv = aFirst.nLv;
            a.UnlockTemples();

            // challenges: one per finish condition, qualities from the lowest and factors in turn
            List<DesignChallengeFactor> ltPlus = d.m_ltChallengeFactor.FindAll(f => f.bPlus);
            List<DesignChallengeFactor> ltSub = d.m_ltChallengeFactor.FindAll(f => !f.bPlus);
            for (int i = 0; i < d.m_ltChallengeFinishCondition.Count; i++)
            {
                ChallengeVO c = new ChallengeVO
                {
                    Id = i + 1,
                    Quality = i % CHALLENGE_QUA_NUM,
                    TargetId = d.m_ltChallengeFinishCondition[i].m_nSN,
                    Status = T_State.E_State_GoIng,
                };
                if (ltPlus.Count > 0)
                    c.BuffIds.Add(ltPlus[i % ltPlus.Count].m_nSN);
                if (ltSub.Count > 0)
                    c.BuffIds.Add(ltSub[i % ltSub.Count].m_nSN);
                a.ltChallenge.Add(c);
            }

            foreach (DesignDataBase t in SortedRows(T_DesignData.TaskMain))
            {
                if (t is DesignTaskMainData && a.ltMainTask.Count < MAIN_TASK_SHOWN)
                    a.ltMainTask.Add(a.NewTask(t.m_nSN));
                else if (!(t is DesignTaskMainData))
                    a.ltDailyTask.Add(a.NewTask(t.m_nSN));
            }

            // the bottles of the table in turn; the first one has drifted long enough to be picked up
            List<DesignDataBase> ltBottleRow = SortedRows(T_DesignData.DriftingBottle);
            for (int i = 0; i < BOTTLE_NUM; i++)
            {
                DesignDriftingBottleData b = (DesignDriftingBottleData)ltBottleRow[i % ltBottleRow.Count];
                DateTimeOffset tThrow = i == 0 ? new DateTimeOffset(tNow).AddMinutes(-b.nTime) : new DateTimeOffset(tNow);
                a.ltBottle.Add(new DriftingBottleVO { Id = i + 1, Sn = b.m_nSN, CreateTime = tThrow.ToUnixTimeMilliseconds() });
            }
            a.NewDay(tNow);
            a.ClearDirty();
            return a;
        }

        public static List<DesignDataBase> SortedRows(T_DesignData eType)
        {
            List<DesignDataBase> lt = new List<DesignDataBase>(Design.GetLtDesignDataBaseByType(eType).Values);
            lt.Sort((x, y) => x.m_nSN.CompareTo(y.m_nSN));
            return lt;
        }

        public void ClearDirty()
        {
            bGoldDirty = bDiamondDirty = bWorldDirty = bSkillPoolDirty = false;
            setItemDirty.Clear();
            setSkillDirty.Clear();
            setHeroDirty.Clear();
            setTaskDirty.Clear();
        }

        /// <summary>At login: a new day resets the daily tasks and chest and signs the next sign-in day.</summary>
        public void NewDay(DateTime tNow)
        {
            string strDay = tNow.ToString("yyyy-MM-dd");
            if (m_strDay == strDay)
                return;
            bool bFirst = m_strDay == null;
            m_strDay = strDay;
            foreach (TaskVO t in ltDailyTask)
            {
                t.Count = 0;
                t.Status = TaskStatus.NotComplete;
            }
            bDailyBox = false;
            nSignDay = bFirst ? 1 : nSignDay % Design.m_ltSigninData.Count + 1;
            if (nSignDay == 1)
                nSignInfo = nRewardInfo = 0;
            nSignInfo |= 1 << (nSignDay - 1);
        }

        #region rewards and costs

        /// <summary>What (type, sn) names; sn 0 is the thing being raised (nCtxSN: the hero or skill).</summary>
        public EThing Resolve(T_ItemType eType, int nSN, int nCtxSN)
        {
            if (nSN == 0)
                nSN = nCtxSN;
            switch (eType)
            {
                case T_ItemType.Gold: return EThing.Gold;
                case T_ItemType.RMBGold: return EThing.Diamond;
                case T_ItemType.Skill: return EThing.SkillCard;
                case T_ItemType.Role: return EThing.HeroCard;
                case T_ItemType.Talent: return EThing.Talent;
            }
            if (Design.m_aAllHeroData.ContainsKey(nSN))
                return EThing.HeroCard;
            if (Design.GetSkillDataBySN(nSN) != null)
                return EThing.SkillCard;
            return nSN == ConstDefine.jinbi ? EThing.Gold : EThing.Item;
        }

        long Have(EThing e, int nSN)
        {
            switch (e)
            {
                case EThing.Gold: return nGold;
                case EThing.Diamond: return nDiamond;
                case EThing.SkillCard: return mapSkill.ContainsKey(nSN) ? mapSkill[nSN].Num : 0;
                case EThing.HeroCard: return mapHero.ContainsKey(nSN) ? mapHero[nSN].Exp : 0;
                case EThing.Item: return mapItem.ContainsKey(nSN) ? mapItem[nSN].Num : 0;
            }
            return 0;
        }

        /// <summary>Takes every cost or nothing; 0, or the error code of what is short.</summary>
        public int Take(List<CommonItemClass> ltCost, int nCtxSN)
        {
            foreach (CommonItemClass c in ltCost)
            {
                EThing e = Resolve(c.type, c.sn, nCtxSN);
                if (Have(e, c.sn == 0 ? nCtxSN : c.sn) < (long)Math.Ceiling(c.num))
                    return e == EThing.Gold ? ERR_GOLD : e == EThing.Diamond ? ERR_DIAMOND : ERR_ITEM;
            }
            foreach (CommonItemClass c in ltCost)
                Add(Resolve(c.type, c.sn, nCtxSN), c.sn == 0 ? nCtxSN : c.sn, -(long)Math.Ceiling(c.num));
            return 0;
        }

        void Add(EThing e, int nSN, long nNum)
        {
            switch (e)
            {
                case EThing.Gold:
                    nGold += nNum;
                    bGoldDirty = true;
                    break;
                case EThing.Diamond:
                    nDiamond += nNum;
                    bDiamondDirty = true;
                    break;
                case EThing.SkillCard:
                    mapSkill[nSN].Num += (int)nNum;
                    setSkillDirty.Add(nSN);
                    break;
                case EThing.HeroCard:
                    mapHero[nSN].Exp += (int)nNum;
                    setHeroDirty.Add(nSN);
                    break;
                case EThing.Item:
                    ItemInfoVO a;
                    if (!mapItem.TryGetValue(nSN, out a))
                        mapItem[nSN] = a = new ItemInfoVO { Id = m_nNextItemId++, Sn = nSN };
                    a.Num += (int)nNum;
                    setItemDirty.Add(nSN);
                    break;
            }
        }

        /// <summary>Adds a reward; a first card of a skill or hero unlocks it. Returns it as the client lists it.</summary>
        public RewardVO Give(T_ItemType eType, int nSN, int nNum, int nLv)
        {
            EThing e = Resolve(eType, nSN, 0);
            RewardVO r = new RewardVO { Type = (int)eType, Sn = nSN, Num = nNum, Lv = nLv };
            if (e == EThing.Talent)
                return GiveTalent(nSN, Math.Max(1, nLv));
            if (e == EThing.SkillCard && !mapSkill.ContainsKey(nSN))
            {
                AddSkill(nSN, 0);
                nNum--;
                r.IsNew = true;
            }
            if (e == EThing.HeroCard && !mapHero.ContainsKey(nSN))
            {
                mapHero[nSN] = new HeroInfoVO { Sn = nSN, Lv = 1 };
                setHeroDirty.Add(nSN);
                nNum--;
                r.IsNew = true;
            }
            Add(e, nSN, nNum);
            r.Type = (int)(e == EThing.Gold ? T_ItemType.Gold : e == EThing.Diamond ? T_ItemType.RMBGold : e == EThing.SkillCard ? T_ItemType.Skill : e == EThing.HeroCard ? T_ItemType.Role : T_ItemType.Item);
            return r;
        }

        public List<RewardVO> Give(List<CommonItemClass> lt, float fScale)
        {
            List<RewardVO> ltReward = new List<RewardVO>();
            foreach (CommonItemClass c in lt)
                ltReward.Add(Give(c.type, c.sn, (int)Math.Round(c.num * fScale), c.lv));
            return ltReward;
        }

        public void AddSkill(int nSN, int nNum)
        {
            SkillBreak aBreak = Design.GetSkillBreakDataBySN(nSN);
            mapSkill[nSN] = new SkillInfoVO { Sn = nSN, Lv = 1, Num = nNum, SoltNum = aBreak == null ? 0 : aBreak.nInitSolt, New = true };
            setSkillDirty.Add(nSN);
            bSkillPoolDirty = true;
        }

        /// <summary>A talent goes on its skill (new at nStep, or one step up); with no free slot it turns into talent dust.</summary>
        RewardVO GiveTalent(int nTalentSN, int nStep)
        {
            RewardVO r = new RewardVO { Type = (int)T_ItemType.Talent, Sn = nTalentSN, Num = 1, Lv = nStep };
            SkillInfoVO s;
            if (!mapSkill.TryGetValue(Design.GetOneSkillByTalent(nTalentSN), out s))
                return r;
            foreach (SubTalentDataVO t in s.TalentData)
            {
                if (t.NTalentSN != nTalentSN)
                    continue;
                r.IsHigh = true;
                t.NStep = Math.Max(t.NStep + 1, nStep);
                r.Lv = t.NStep;
                setSkillDirty.Add(s.Sn);
                return r;
            }
            if (s.TalentData.Count >= s.SoltNum)
            {
                nTalentDust += TALENT_DUST;
                return r;
            }
            s.TalentData.Add(new SubTalentDataVO { NTalentSN = nTalentSN, NStep = nStep });
            r.IsNew = true;
            setSkillDirty.Add(s.Sn);
            return r;
        }

        public void AddWorldExp(int nExp)
        {
            nWorldExp += nExp;
            DesignWordLvData a = Design.GetDesignWordLvDataByLv(nWorldLv);
            while (a != null && a.nMaxExp > 0 && nWorldExp >= a.nMaxExp && Design.GetDesignWordLvDataByLv(nWorldLv + 1) != null)
            {
                nWorldExp -= (int)a.nMaxExp;
                nWorldLv++;
                a = Design.GetDesignWordLvDataByLv(nWorldLv);
            }
            bWorldDirty = true;
        }

        #endregion

        #region tasks

        static DesignTaskDailyData TaskDesign(int nSN)
        {
            return Design.GetDesignDataBaseBySN<DesignTaskDailyData>(T_DesignData.TaskMain, nSN);
        }

        TaskVO NewTask(int nSN)
        {
            TaskVO t = new TaskVO { Sn = nSN };
            Progress(t, TaskDesign(nSN).eTaskType, 0);
            return t;
        }

        /// <summary>Something happened nAdd times: the tasks of that kind move on (level tasks read the level).</summary>
        public void OnTask(T_TaskType eType, int nAdd)
        {
            foreach (TaskVO t in ltMainTask)
                Progress(t, eType, nAdd);
            foreach (TaskVO t in ltDailyTask)
                Progress(t, eType, nAdd);
        }

        void Progress(TaskVO t, T_TaskType eType, int nAdd)
        {
            DesignTaskDailyData d = TaskDesign(t.Sn);
            if (d.eTaskType != eType || t.Status != TaskStatus.NotComplete)
                return;
            if (eType == T_TaskType.APromoteHeroQuality)
            {
                foreach (HeroInfoVO h in mapHero.Values)
                    t.Count = d.ltFinishConditionSN.Count == 0 || d.ltFinishConditionSN.Contains(h.Sn) ? Math.Max(t.Count, h.Lv) : t.Count;
            }
            else if (eType == T_TaskType.APromoteSkillLv)
            {
                foreach (SkillInfoVO k in mapSkill.Values)
                    t.Count = d.ltFinishConditionSN.Count == 0 || d.ltFinishConditionSN.Contains(k.Sn) ? Math.Max(t.Count, k.Lv) : t.Count;
            }
            else
                t.Count += nAdd;
            if (t.Count >= d.nFinishCondition_Count)
            {
                t.Count = d.nFinishCondition_Count;
                t.Status = TaskStatus.HadComplete;
            }
            setTaskDirty.Add(t);
        }

        public bool IsMainTask(TaskVO t)
        {
            return ltMainTask.Contains(t);
        }

        /// <summary>The first main task of the table not shown yet, or null.</summary>
        public TaskVO AcceptNextMainTask(int nAfterSN)
        {
            foreach (DesignDataBase a in SortedRows(T_DesignData.TaskMain))
            {
                if (a is DesignTaskMainData && a.m_nSN > nAfterSN && !ltMainTask.Exists(t => t.Sn == a.m_nSN))
                {
                    TaskVO t = NewTask(a.m_nSN);
                    ltMainTask.Add(t);
                    return t;
                }
            }
            return null;
        }

        public static List<CommonItemClass> TaskReward(int nSN)
        {
            return TaskDesign(nSN).ltReward;
        }

        #endregion

        /// <summary>Temple n (in table order) opens once world n is reached; returns the ones opened now.</summary>
        public List<int> UnlockTemples()
        {
            List<int> ltNew = new List<int>();
            List<DesignDataBase> lt = SortedRows(T_DesignData.Temple);
            for (int i = 0; i < lt.Count && i < nMaxMainLv; i++)
            {
                if (!mapTemple.ContainsKey(lt[i].m_nSN))
                {
                    mapTemple[lt[i].m_nSN] = 0;
                    ltNew.Add(lt[i].m_nSN);
                }
            }
            return ltNew;
        }

        /// <summary>A new bottle of a random kind thrown now into slot nId.</summary>
        public DriftingBottleVO NewBottle(int nId, DateTime tNow)
        {
            List<DesignDataBase> lt = SortedRows(T_DesignData.DriftingBottle);
            DriftingBottleVO b = new DriftingBottleVO { Id = nId, Sn = lt[System.Random.Shared.Next(lt.Count)].m_nSN, CreateTime = new DateTimeOffset(tNow).ToUnixTimeMilliseconds() };
            ltBottle[ltBottle.FindIndex(x => x.Id == nId)] = b;
            return b;
        }
    }
}
