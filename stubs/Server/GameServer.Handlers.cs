// Stand-in for the game server's logic: one handler per request id, each answering from the player's state
// (costs and rewards from the design tables) with the reply the client reads, after the pushes of what changed.
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Proto.HotFix;

namespace Server
{
    public partial class GameServer
    {
        const int DIAMOND_SN = 7025207;

        static GameRunTimeData Design { get { return Singleton<GameRunTimeData>.Instance; } }

        void AddHandlers()
        {
            Add(HotFixCmdEnum.PlayerLoginC2S, OnLogin);
            Add(HotFixCmdEnum.PlayerReconnectC2S, OnReconnect);
            Add(HotFixCmdEnum.HeartBeatC2S, (s, b) => Reply(s, HotFixCmdEnum.HeartBeatS2C, new HeartBeat_S2C()));
            Add(HotFixCmdEnum.ClientSaveDataC2S, OnClientSave);
            Add(HotFixCmdEnum.PlayerLvGetRewardC2S, OnWorldReward);
            Add(HotFixCmdEnum.SkillLvUpC2S, OnSkillLvUp);
            Add(HotFixCmdEnum.SkillBreakLvUpC2S, OnSkillBreak);
            Add(HotFixCmdEnum.SkillSetUseC2S, OnSkillSetUse);
            Add(HotFixCmdEnum.SkillGroupSetUseC2S, OnSkillGroupSetUse);
            Add(HotFixCmdEnum.HeroLvUpC2S, OnHeroLvUp);
            Add(HotFixCmdEnum.HeroSetUseC2S, OnHeroSetUse);
            Add(HotFixCmdEnum.OpenBagC2S, OnOpenBag);
            Add(HotFixCmdEnum.ChuangGuanGetRewardC2S, OnStageChest);
            Add(HotFixCmdEnum.ChuangGuanChallengeStartC2S, OnStageStart);
            Add(HotFixCmdEnum.ChuangGuanJustPlayStartC2S, OnLoopStart);
            Add(HotFixCmdEnum.ChuangGuanChallengeEndC2S, OnStageEnd);
            Add(HotFixCmdEnum.ChuangGuanJustPlayEndC2S, OnLoopEnd);
            Add(HotFixCmdEnum.ChallengeBattleStartC2S, OnChallengeStart);
            Add(HotFixCmdEnum.ChallengeGetRewardC2S, OnChallengeChest);
            Add(HotFixCmdEnum.ChallengeBattleEndC2S, OnChallengeEnd);
            Add(HotFixCmdEnum.TaskMainGetRewardC2S, OnMainTaskReward);
            Add(HotFixCmdEnum.TaskDailyGetRewardC2S, OnDailyTaskReward);
            Add(HotFixCmdEnum.TaskDailyGetBoxRewardC2S, OnDailyBox);
            Add(HotFixCmdEnum.SigninGetRewardC2S, OnSignin);
            Add(HotFixCmdEnum.DriftingBottlePickupC2S, OnBottle);
            Add(HotFixCmdEnum.TempleLvUpC2S, OnTempleLvUp);
            Add(HotFixCmdEnum.FightSaveC2S, OnFightSave);
            Add(HotFixCmdEnum.FightSaveRestartC2S, OnFightRestore);
            Add(HotFixCmdEnum.GouFeiStartC2S, (s, b) => Reply(s, HotFixCmdEnum.GouFeiStartS2C, new GouFeiStart_S2C()));
            Add(HotFixCmdEnum.GouFeiEndC2S, OnGouFeiEnd);
            Add(HotFixCmdEnum.GmC2S, OnGM);
        }

        void Add(HotFixCmdEnum eId, Func<Session, byte[], int> fn)
        {
            m_mapHandler[(int)eId] = fn;
        }

        #region sending

        /// <summary>Pushes what the last request changed: money, world level, items, skills, heroes, tasks, drop pool.</summary>
        void SendChanges(Session s)
        {
            PlayerState p = s.m_aPlayer;
            if (p.bGoldDirty)
                s.Send(HotFixCmdEnum.MoneyBagGoldUpdateS2C, new MoneyBagGoldUpdate_S2C { Gold = p.nGold });
            if (p.bDiamondDirty)
                s.Send(HotFixCmdEnum.MoneyBagDiamondUpdateS2C, new MoneyBagDiamondUpdate_S2C { Diamond = p.nDiamond });
            if (p.bWorldDirty)
                s.Send(HotFixCmdEnum.PlayerLvUpdateS2C, new PlayerLvUpdate_S2C { Lv = p.nWorldLv, Exp = p.nWorldExp });
            if (p.setItemDirty.Count > 0)
            {
                ItemUpdate_S2C a = new ItemUpdate_S2C();
                AddAll(a.ItemInfoData, p.setItemDirty.Select(n => p.mapItem[n]));
                s.Send(HotFixCmdEnum.ItemUpdateS2C, a);
            }
            if (p.setSkillDirty.Count > 0)
            {
                SkillUpdate_S2C a = new SkillUpdate_S2C();
                AddAll(a.SkillInfoData, p.setSkillDirty.Select(n => p.mapSkill[n]));
                s.Send(HotFixCmdEnum.SkillUpdateS2C, a);
            }
            if (p.setHeroDirty.Count > 0)
            {
                HeroUpdate_S2C a = new HeroUpdate_S2C();
                AddAll(a.Vo, p.setHeroDirty.Select(n => p.mapHero[n]));
                s.Send(HotFixCmdEnum.HeroUpdateS2C, a);
            }
            if (p.setTaskDirty.Count > 0)
            {
                TaskMainUpdate_S2C aMain = new TaskMainUpdate_S2C();
                TaskDailyUpdate_S2C aDaily = new TaskDailyUpdate_S2C();
                foreach (TaskVO t in p.setTaskDirty)
                    (p.IsMainTask(t) ? aMain.Vo : aDaily.Vo).Add(t);
                if (aMain.Vo.Count > 0)
                    s.Send(HotFixCmdEnum.TaskMainUpdateS2C, aMain);
                if (aDaily.Vo.Count > 0)
                    s.Send(HotFixCmdEnum.TaskDailyUpdateS2C, aDaily);
            }
            if (p.bSkillPoolDirty)
                s.Send(HotFixCmdEnum.DropPoolS2C, DropPool(p));
            p.ClearDirty();
        }

        int Reply(Session s, HotFixCmdEnum eId, IMessage aMessage)
        {
            SendChanges(s);
            s.Send(eId, aMessage);
            return 0;
        }

        /// <summary>The reward screen for rewards whose reply does not list them.</summary>
        void ShowReward(Session s, List<RewardVO> lt)
        {
            NormalRewardUI_S2C a = new NormalRewardUI_S2C();
            AddAll(a.RewardVO, lt);
            SendChanges(s);
            s.Send(HotFixCmdEnum.NormalRewardUiS2C, a);
        }

        static void AddAll<T>(RepeatedField<T> r, IEnumerable<T> lt)
        {
            foreach (T a in lt)
                r.Add(a);
        }

        static DropPool_S2C DropPool(PlayerState p)
        {
            DropPool_S2C a = new DropPool_S2C();
            foreach (int nSN in p.mapSkill.Keys)
            {
                a.SkillIds.Add(nSN);
                AddAll(a.TalentIds, Design.GetOneSkillAllTalent(nSN));
            }
            foreach (DesignDataBase d in PlayerState.SortedRows(T_DesignData.E_DropItem))
            {
                if (((DesignDropItemData)d).eGameItemType == T_GameItemType.GameSceneItem)
                    a.SceneIds.Add(d.m_nSN);
            }
            return a;
        }

        static List<CommonItemClass> One(T_ItemType eType, int nSN, float fNum)
        {
            return new List<CommonItemClass> { new CommonItemClass { type = eType, sn = nSN, num = fNum } };
        }

        #endregion

        #region login

        PlayerState GetPlayer(long nOpenId)
        {
            PlayerState p;
            if (!m_mapPlayer.TryGetValue(nOpenId, out p))
            {
                p = PlayerState.Create(10000 + m_mapPlayer.Count + 1, DateTime.Now);
                OnNewPlayer?.Invoke(p);
                m_mapPlayer[nOpenId] = p;
            }
            return p;
        }

        int OnLogin(Session s, byte[] b)
        {
            PlayerLogin_C2S c = PlayerLogin_C2S.Parser.ParseFrom(b);
            if (!CheckToken(c.OpenId, c.GameToken, c.Md5Str))
                return PlayerState.ERR_PARAM;
            PlayerState p = s.m_aPlayer = GetPlayer(c.OpenId);
            p.NewDay(DateTime.Now);
            p.ClearDirty();

            PlayerVO aPlayer = new PlayerVO { Id = p.nPid, Lv = p.nWorldLv, Exp = p.nWorldExp };
            AddAll(aPlayer.LvRewardRecord, p.ltWorldReward);
            s.Send(HotFixCmdEnum.PlayerLoginS2C, new PlayerLogin_S2C { Player = aPlayer });

            PlayerInitSkillInfo_S2C aSkill = new PlayerInitSkillInfo_S2C { CurrGroup = p.nCurGroup };
            AddAll(aSkill.SkillInfoData, p.mapSkill.Values);
            for (int i = 0; i < PlayerState.GROUP_NUM; i++)
                aSkill.Group.Add(GroupVO(i + 1, p.arrGroup[i]));
            s.Send(HotFixCmdEnum.PlayerLoginInitSkillS2C, aSkill);

            PlayerLoginInitHero_S2C aHero = new PlayerLoginInitHero_S2C { SelectHeroSN = p.nSelectHeroSN };
            AddAll(aHero.HeroInfoData, p.mapHero.Values);
            s.Send(HotFixCmdEnum.PlayerLoginInitHeroS2C, aHero);

            PlayerInitItemInfo_S2C aItem = new PlayerInitItemInfo_S2C();
            AddAll(aItem.ItemInfoData, p.mapItem.Values);
            s.Send(HotFixCmdEnum.PlayerLoginInitItemS2C, aItem);

            PlayerInitChuangGuanInfo_S2C aStage = new PlayerInitChuangGuanInfo_S2C
            {
                MainLv = p.nMainLv, Lv = p.nLv, MaxMainLv = p.nMaxMainLv, MaxLv = p.nMaxLv,
                FirstPass = p.nMainLv == p.nMaxMainLv && p.nLv == p.nMaxLv,
            };
            AddAll(aStage.ReceiveRewardData, p.ltStageReward);
            s.Send(HotFixCmdEnum.PlayerLoginInitChuangGuanS2C, aStage);

            s.Send(HotFixCmdEnum.PlayerInitMoneyBagS2C, new PlayerInitMoneyBag_S2C { Gold = p.nGold, Diamond = p.nDiamond });

            InitClientSaveData_S2C aSave = new InitClientSaveData_S2C();
            foreach (KeyValuePair<int, string> kv in p.mapClientSave)
                aSave.LtPlayerClientVO.Add(new PlayerClientVO { Id = kv.Key, Clientags = kv.Value });
            s.Send(HotFixCmdEnum.InitClientSaveDataS2C, aSave);

            PlayerInitChallenge_S2C aChallenge = new PlayerInitChallenge_S2C();
            AddAll(aChallenge.Vo, p.ltChallenge);
            s.Send(HotFixCmdEnum.PlayerInitChallengeS2C, aChallenge);

            PlayerInitTaskMain_S2C aMain = new PlayerInitTaskMain_S2C();
            AddAll(aMain.Vo, p.ltMainTask);
            s.Send(HotFixCmdEnum.PlayerInitTaskMainS2C, aMain);

            PlayerInitTaskDaily_S2C aDaily = new PlayerInitTaskDaily_S2C { BoxHadReward = p.bDailyBox };
            AddAll(aDaily.Vo, p.ltDailyTask);
            s.Send(HotFixCmdEnum.PlayerInitTaskDailyS2C, aDaily);

            s.Send(HotFixCmdEnum.SigninInitS2C, new SigninInit_S2C { CurrDay = p.nSignDay, SignInfo = p.nSignInfo, RewardInfo = p.nRewardInfo });

            TempleInit_S2C aTemple = new TempleInit_S2C();
            foreach (KeyValuePair<int, int> kv in p.mapTemple)
                aTemple.TempleVO.Add(new IntKeyValueVO { Key = kv.Key, Value = kv.Value });
            s.Send(HotFixCmdEnum.TempleInitS2C, aTemple);

            DriftingBottleInit_S2C aBottle = new DriftingBottleInit_S2C();
            AddAll(aBottle.Vo, p.ltBottle);
            s.Send(HotFixCmdEnum.DriftingBottleInitS2C, aBottle);

            s.Send(HotFixCmdEnum.OpenBagInitS2C, new OpenBagInit_S2C { NOpenBagCount = p.nOpenBagCount });
            s.Send(HotFixCmdEnum.PlayerFightInitS2C, new PlayerFightInit_S2C { HadSave = p.aFightSave != null });
            s.Send(HotFixCmdEnum.DropPoolS2C, DropPool(p));
            s.Send(HotFixCmdEnum.PlayerLoginInitFinishS2C, new PlayerLoginInitFinish_S2C());
            return 0;
        }

        int OnReconnect(Session s, byte[] b)
        {
            PlayerReconnect_C2S c = PlayerReconnect_C2S.Parser.ParseFrom(b);
            if (!CheckToken(c.OpenId, c.GameToken, c.Md5Str))
                return PlayerState.ERR_PARAM;
            s.m_aPlayer = GetPlayer(c.OpenId);
            s.Send(HotFixCmdEnum.PlayerReconnectS2C, new PlayerReconnect_S2C());
            s.Send(HotFixCmdEnum.PlayerReconnectFinishS2C, new PlayerReconnectFinish_S2C());
            return 0;
        }

        int OnClientSave(Session s, byte[] b)
        {
            foreach (PlayerClientVO v in ClientSaveData_C2S.Parser.ParseFrom(b).LtPlayerClientVO)
                s.m_aPlayer.mapClientSave[v.Id] = v.Clientags;
            return 0;
        }

        // the world-level gift: 20 diamonds a level (the design tables have no column for it)
        int OnWorldReward(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            int nLv = PlayerLvGetReward_C2S.Parser.ParseFrom(b).Sn;
            if (nLv < 1 || nLv > p.nWorldLv || p.ltWorldReward.Contains(nLv))
                return PlayerState.ERR_CONDITION;
            p.ltWorldReward.Add(nLv);
            ShowReward(s, p.Give(One(T_ItemType.RMBGold, DIAMOND_SN, 20 * nLv), 1));
            return Reply(s, HotFixCmdEnum.PlayerLvGetRewardS2C, new PlayerLvGetReward_S2C { Sn = nLv });
        }

        #endregion

        #region skills and heroes

        static SkillGroupVO GroupVO(int nGroup, List<int> ltSkill)
        {
            SkillGroupVO a = new SkillGroupVO { GroupId = nGroup };
            AddAll(a.PlaceSkill, ltSkill);
            return a;
        }

        // the skill has reached the level of its next break
        static bool NeedBreak(SkillInfoVO k)
        {
            List<int> lt = Design.m_aConfigSkillHeroData.NeedBreakSkillLv;
            return k.BreakLv < lt.Count && k.Lv >= lt[k.BreakLv];
        }

        int OnSkillLvUp(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            int nSN = SkillLvUp_C2S.Parser.ParseFrom(b).Sn;
            SkillInfoVO k;
            if (!p.mapSkill.TryGetValue(nSN, out k))
                return PlayerState.ERR_PARAM;
            List<KeyValue> ltNeed = Design.GetSkillLvUpCardNumAndGold(Design.GetSkillDataBySN(nSN).m_eQuality);
            if (k.Lv > ltNeed.Count || k.Lv >= Design.GetDesignWordLvDataByLv(p.nWorldLv).nSkillMaxLv)
                return PlayerState.ERR_MAX;
            if (NeedBreak(k))
                return PlayerState.ERR_CONDITION;
            List<CommonItemClass> ltCost = One(T_ItemType.Skill, nSN, ltNeed[k.Lv - 1].m_nKey);
            ltCost.AddRange(One(T_ItemType.Gold, ConstDefine.jinbi, ltNeed[k.Lv - 1].m_nValue));
            int nErr = p.Take(ltCost, nSN);
            if (nErr != 0)
                return nErr;
            k.Lv++;
            p.setSkillDirty.Add(nSN);
            p.OnTask(T_TaskType.APromoteSkillLv, 0);
            p.OnTask(T_TaskType.PromoteSkillLvNum, 1);
            return Reply(s, HotFixCmdEnum.SkillLvUpS2C, new SkillLvUp_S2C { Info = k });
        }

        // a break opens the talent slots and gives the world exp and the items of the skill's break table
        int OnSkillBreak(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            int nSN = SkillBreakLvUp_C2S.Parser.ParseFrom(b).Sn;
            SkillInfoVO k;
            List<BreakSkillUpItem> ltBreak = Design.m_aConfigSkillHeroData.ltBreakSkill;
            if (!p.mapSkill.TryGetValue(nSN, out k) || !NeedBreak(k) || k.BreakLv >= ltBreak.Count)
                return PlayerState.ERR_CONDITION;
            int nErr = p.Take(ltBreak[k.BreakLv].ltNeedItem, nSN);
            if (nErr != 0)
                return nErr;
            SkillBreak aBreak = Design.GetSkillBreakDataBySN(nSN);
            SkillBreakLvUp_S2C r = new SkillBreakLvUp_S2C { Info = k };
            if (aBreak != null && k.BreakLv < aBreak.ltUpData.Count)
            {
                k.SoltNum += aBreak.ltUpData[k.BreakLv].nSolt;
                p.AddWorldExp(aBreak.ltUpData[k.BreakLv].nWorldExp);
                AddAll(r.Reward, p.Give(aBreak.ltUpData[k.BreakLv].ltReward, 1));
            }
            k.BreakLv++;
            p.setSkillDirty.Add(nSN);
            return Reply(s, HotFixCmdEnum.SkillBreakLvUpS2C, r);
        }

        int OnSkillSetUse(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            SkillSetUse_C2S c = SkillSetUse_C2S.Parser.ParseFrom(b);
            List<int> lt = new List<int>(new int[PlayerState.GROUP_SLOT]);
            bool bOk = c.Group >= 1 && c.Group <= PlayerState.GROUP_NUM && c.PlaceSkill.Count <= PlayerState.GROUP_SLOT;
            for (int i = 0; bOk && i < c.PlaceSkill.Count; i++)
            {
                lt[i] = c.PlaceSkill[i];
                bOk = lt[i] == 0 || (p.mapSkill.ContainsKey(lt[i]) && lt.IndexOf(lt[i]) == i);
            }
            if (!bOk)
                return PlayerState.ERR_PARAM;
            p.arrGroup[c.Group - 1] = lt;
            SkillSetUse_S2C r = new SkillSetUse_S2C { Group = c.Group };
            AddAll(r.PlaceSkill, lt);
            return Reply(s, HotFixCmdEnum.SkillSetUseS2C, r);
        }

        int OnSkillGroupSetUse(Session s, byte[] b)
        {
            int nGroup = SkillGroupSetUse_C2S.Parser.ParseFrom(b).Group;
            if (nGroup < 1 || nGroup > PlayerState.GROUP_NUM)
                return PlayerState.ERR_PARAM;
            s.m_aPlayer.nCurGroup = nGroup;
            return Reply(s, HotFixCmdEnum.SkillGroupSetUseS2C, new SkillGroupSetUse_S2C { Group = nGroup });
        }

        int OnHeroLvUp(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            int nSN = HeroLvUp_C2S.Parser.ParseFrom(b).Sn;
            HeroInfoVO h;
            if (!p.mapHero.TryGetValue(nSN, out h))
                return PlayerState.ERR_PARAM;
            List<HeroLvUpNeed> ltNeed = Design.m_aConfigSkillHeroData.ltHeroLvUpNeed;
            if (h.Lv > ltNeed.Count || h.Lv >= Design.GetDesignWordLvDataByLv(p.nWorldLv).nHeroMaxLv)
                return PlayerState.ERR_MAX;
            int nErr = p.Take(ltNeed[h.Lv - 1].ltItem, nSN);
            if (nErr != 0)
                return nErr;
            h.Lv++;
            p.setHeroDirty.Add(nSN);
            p.OnTask(T_TaskType.APromoteHeroQuality, 0);
            p.OnTask(T_TaskType.PromoteHeroQualityNum, 1);
            return Reply(s, HotFixCmdEnum.HeroLvUpS2C, new HeroLvUp_S2C { Vo = h });
        }

        int OnHeroSetUse(Session s, byte[] b)
        {
            int nSN = HeroSetUse_C2S.Parser.ParseFrom(b).Sn;
            if (!s.m_aPlayer.mapHero.ContainsKey(nSN))
                return PlayerState.ERR_PARAM;
            s.m_aPlayer.nSelectHeroSN = nSN;
            return Reply(s, HotFixCmdEnum.HeroSetUseS2C, new HeroSetUse_S2C { SelectHeroSN = nSN });
        }

        // each draw: a hero card (one in three) or a talent of a skill the player has
        int OnOpenBag(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            int nCount = OpenBag_C2S.Parser.ParseFrom(b).Count;
            OpenBagConst aConst = Design.m_aConfigData.openBagConst;
            List<CommonItemClass> ltCost = new List<CommonItemClass>();
            foreach (CommonItemClass c in aConst.openBagCost)
                ltCost.Add(new CommonItemClass { type = c.type, sn = c.sn, num = (float)Math.Ceiling(c.num * nCount * aConst.discount) });
            int nErr = nCount <= 0 ? PlayerState.ERR_PARAM : p.Take(ltCost, 0);
            if (nErr != 0)
                return nErr;
            List<int> ltHero = new List<int>(Design.m_aAllHeroData.Keys);
            List<int> ltTalent = new List<int>();
            foreach (int nSkill in p.mapSkill.Keys)
                ltTalent.AddRange(Design.GetOneSkillAllTalent(nSkill));
            long nDust = p.nTalentDust;
            OpenBag_S2C r = new OpenBag_S2C();
            for (int i = 0; i < nCount; i++)
            {
                if (ltTalent.Count == 0 || Random.Shared.Next(3) == 0)
                    r.Rewards.Add(p.Give(T_ItemType.Role, ltHero[Random.Shared.Next(ltHero.Count)], 1, 0));
                else
                    r.Rewards.Add(p.Give(T_ItemType.Talent, ltTalent[Random.Shared.Next(ltTalent.Count)], 1, 1));
            }
            p.nOpenBagCount += nCount;
            p.OnTask(T_TaskType.AchieveQualityGoods, nCount);
            r.ItemNum = (int)(p.nTalentDust - nDust);
            r.NOpenBagCount = p.nOpenBagCount;
            return Reply(s, HotFixCmdEnum.OpenBagS2C, r);
        }

        #endregion

        #region stages, challenges, fights

        int OnStageChest(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            int nSN = ChuangGuanGetReward_C2S.Parser.ParseFrom(b).Sn;
            DesignChuangguanLvData d = Design.GetDesignDataBaseBySN<DesignChuangguanLvData>(T_DesignData.ChuangguanName, nSN);
            if (d == null || p.ltStageReward.Contains(nSN) || !(p.nMaxMainLv > d.nMainLv || (p.nMaxMainLv == d.nMainLv && p.nMaxLv > d.nLv)))
                return PlayerState.ERR_CONDITION;
            p.ltStageReward.Add(nSN);
            // its items and the skill cards its detail screen lists
            List<RewardVO> lt = p.Give(d.ltItem ?? new List<CommonItemClass>(), 1);
            for (int i = 0; d.ltSkillSN != null && i < d.ltSkillSN.Count; i++)
                lt.Add(p.Give(T_ItemType.Skill, d.ltSkillSN[i], d.ltSkillNum[i], 0));
            ShowReward(s, lt);
            return Reply(s, HotFixCmdEnum.ChuangGuanGetRewardS2C, new ChuangGuanGetReward_S2C { Sn = nSN });
        }

        int OnStageStart(Session s, byte[] b)
        {
            s.m_aPlayer.OnTask(T_TaskType.ParticipateTemple, 1);
            return Reply(s, HotFixCmdEnum.ChuangGuanChallengeStartS2C, new ChuangGuanChallengeStart_S2C());
        }

        int OnLoopStart(Session s, byte[] b)
        {
            s.m_aPlayer.OnTask(T_TaskType.ParticipateTemple, 1);
            return Reply(s, HotFixCmdEnum.ChuangGuanJustPlayStartS2C, new ChuangGuanJustPlayStart_S2C());
        }

        /// <summary>A fight ended: its drops (scaled) are given, its kills and skill uses counted, the fight save dropped.</summary>
        List<RewardVO> EndFight(Session s, FightResultVO r, float fScale)
        {
            PlayerState p = s.m_aPlayer;
            List<RewardVO> lt = new List<RewardVO>();
            if (r == null)
                return lt;
            foreach (RewardVO v in r.RewardVO)
                lt.Add(p.Give((T_ItemType)v.Type, v.Sn, (int)Math.Round(v.Num * fScale), v.Lv));
            int nKill = 0, nUse = 0;
            foreach (IntKeyValueVO v in r.KillMonster)
                nKill += v.Value;
            foreach (IntKeyValueVO v in r.SkillUse)
                nUse += v.Value;
            p.OnTask(T_TaskType.TempleDestroyMonsterNum, nKill);
            p.OnTask(T_TaskType.TriggerSkill, nUse);
            p.OnTask(r.Victory ? T_TaskType.TempleSuccessNum : T_TaskType.TempleFailureNum, 1);
            p.aFightSave = null;
            return lt;
        }

        // a won stage moves the player to the next one; the first win of it also opens the next stage,
        // gives the skills it unlocks and the temples of the worlds reached
        int OnStageEnd(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            FightResultVO r = ChuangGuanChallengeEnd_C2S.Parser.ParseFrom(b).ResultVO;
            ChuangGuanChallengeEnd_S2C a = new ChuangGuanChallengeEnd_S2C { Victory = r != null && r.Victory };
            AddAll(a.Reward, EndFight(s, r, 1));
            List<DesignChuangguanLvData> lt = Design.m_ltDesignChuangguanLvData;
            int nIndex = lt.FindIndex(d => d.nMainLv == p.nMainLv && d.nLv == p.nLv);
            if (a.Victory && nIndex >= 0)
            {
                a.FirstPass = p.nMainLv == p.nMaxMainLv && p.nLv == p.nMaxLv;
                if (nIndex + 1 < lt.Count)
                {
                    p.nMainLv = lt[nIndex + 1].nMainLv;
                    p.nLv = lt[nIndex + 1].nLv;
                }
                if (a.FirstPass)
                {
                    p.nMaxMainLv = p.nMainLv;
                    p.nMaxLv = p.nLv;
                    foreach (int nSkill in lt[nIndex].unLockSkill ?? new List<int>())
                    {
                        if (!p.mapSkill.ContainsKey(nSkill))
                            p.AddSkill(nSkill, 0);
                    }
                    TempleActive_S2C aTemple = new TempleActive_S2C();
                    foreach (int nTemple in p.UnlockTemples())
                        aTemple.TempleVO.Add(new IntKeyValueVO { Key = nTemple, Value = 0 });
                    if (aTemple.TempleVO.Count > 0)
                        s.Send(HotFixCmdEnum.TempleActiveS2C, aTemple);
                }
            }
            a.MainLv = p.nMainLv;
            a.Lv = p.nLv;
            a.MaxMainLv = p.nMaxMainLv;
            a.MaxLv = p.nMaxLv;
            return Reply(s, HotFixCmdEnum.ChuangGuanChallengeEndS2C, a);
        }

        int OnLoopEnd(Session s, byte[] b)
        {
            FightResultVO r = ChuangGuanJustPlayEnd_C2S.Parser.ParseFrom(b).ResultVO;
            ChuangGuanJustPlayEnd_S2C a = new ChuangGuanJustPlayEnd_S2C { Victory = r != null && r.Victory };
            AddAll(a.Reward, EndFight(s, r, 1));
            return Reply(s, HotFixCmdEnum.ChuangGuanJustPlayEndS2C, a);
        }

        int OnChallengeStart(Session s, byte[] b)
        {
            int nId = ChallengeBattleStart_C2S.Parser.ParseFrom(b).Id;
            ChallengeVO ch = s.m_aPlayer.ltChallenge.Find(x => x.Id == nId);
            if (ch == null || ch.Status == T_State.E_State_Received)
                return PlayerState.ERR_CONDITION;
            return Reply(s, HotFixCmdEnum.ChallengeBattleStartS2C, new ChallengeBattleStart_S2C { Id = nId });
        }

        // the drops are scaled by the challenge quality's reward rate; a win completes the challenge when its condition
        // is met: one the fight counts itself (a brawl streak, magic stones) as the client reports it, the others
        // (pass the stage, beat the boss, the tide, hold out the time) by the win itself
        int OnChallengeEnd(Session s, byte[] b)
        {
            ChallengeBattleEnd_C2S c = ChallengeBattleEnd_C2S.Parser.ParseFrom(b);
            ChallengeVO ch = s.m_aPlayer.ltChallenge.Find(x => x.Id == c.Id);
            if (ch == null)
                return PlayerState.ERR_PARAM;
            ChallengeBattleEnd_S2C a = new ChallengeBattleEnd_S2C { Id = c.Id, Victory = c.ResultVO != null && c.ResultVO.Victory };
            AddAll(a.Reward, EndFight(s, c.ResultVO, Design.GetChallangeQualityByQua((T_Quality)ch.Quality).rewardScale));
            ChallengeFinishCondition f = Design.m_ltChallengeFinishCondition.Find(x => x.m_nSN == ch.TargetId);
            bool bMet = c.Finish || (f != null && f.m_eFinishConditionType == default(T_ChallengeFinishConditionType));
            if (a.Victory && bMet && ch.Status == T_State.E_State_GoIng)
            {
                ch.Status = T_State.E_State_Complete;
                s.m_aPlayer.OnTask(T_TaskType.ChallengeLv, 1);
            }
            a.Status = ch.Status;
            return Reply(s, HotFixCmdEnum.ChallengeBattleEndS2C, a);
        }

        // the chest of a completed challenge: 20 diamonds times the quality's reward rate
        int OnChallengeChest(Session s, byte[] b)
        {
            int nId = ChallengeGetReward_C2S.Parser.ParseFrom(b).Id;
            ChallengeVO ch = s.m_aPlayer.ltChallenge.Find(x => x.Id == nId);
            if (ch == null || ch.Status != T_State.E_State_Complete)
                return PlayerState.ERR_CONDITION;
            ch.Status = T_State.E_State_Received;
            float fScale = Design.GetChallangeQualityByQua((T_Quality)ch.Quality).rewardScale;
            ShowReward(s, s.m_aPlayer.Give(One(T_ItemType.RMBGold, DIAMOND_SN, 20), fScale));
            return Reply(s, HotFixCmdEnum.ChallengeGetRewardS2C, new ChallengeGetReward_S2C { Id = nId });
        }

        int OnGouFeiEnd(Session s, byte[] b)
        {
            GouFeiEnd_C2S c = GouFeiEnd_C2S.Parser.ParseFrom(b);
            GouFeiEnd_S2C a = new GouFeiEnd_S2C { Victory = c.ResultVO != null && c.ResultVO.Victory, NRank = c.NRank };
            AddAll(a.Reward, EndFight(s, c.ResultVO, 1));
            return Reply(s, HotFixCmdEnum.GouFeiEndS2C, a);
        }

        // the save of each layer; a save of a dead hero is no save
        int OnFightSave(Session s, byte[] b)
        {
            FightSaveAsg_VO a = FightSave_C2S.Parser.ParseFrom(b).Asg;
            s.m_aPlayer.aFightSave = a != null && !a.Die ? a : null;
            return 0;
        }

        int OnFightRestore(Session s, byte[] b)
        {
            if (s.m_aPlayer.aFightSave == null)
                return PlayerState.ERR_CONDITION;
            return Reply(s, HotFixCmdEnum.FightSaveRestartS2C, new FightSaveRestart_S2C { Asg = s.m_aPlayer.aFightSave });
        }

        #endregion

        #region tasks, sign-in, bottles, temples, GM

        int OnMainTaskReward(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            int nSN = TaskMainGetReward_C2S.Parser.ParseFrom(b).Sn;
            TaskVO t = p.ltMainTask.Find(x => x.Sn == nSN);
            if (t == null || t.Status != TaskStatus.HadComplete)
                return PlayerState.ERR_CONDITION;
            t.Status = TaskStatus.HadReward;
            ShowReward(s, p.Give(PlayerState.TaskReward(nSN), 1));
            TaskVO aNext = p.AcceptNextMainTask(nSN);
            if (aNext != null)
                p.ltMainTask.Remove(t);
            return Reply(s, HotFixCmdEnum.TaskMainGetRewardS2C, new TaskMainGetReward_S2C { Vo = t, Remove = aNext != null, AcceptVO = aNext });
        }

        int OnDailyTaskReward(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            int nSN = TaskDailyGetReward_C2S.Parser.ParseFrom(b).Sn;
            TaskVO t = p.ltDailyTask.Find(x => x.Sn == nSN);
            if (t == null || t.Status != TaskStatus.HadComplete)
                return PlayerState.ERR_CONDITION;
            t.Status = TaskStatus.HadReward;
            ShowReward(s, p.Give(PlayerState.TaskReward(nSN), 1));
            return Reply(s, HotFixCmdEnum.TaskDailyGetRewardS2C, new TaskDailyGetReward_S2C { Vo = t });
        }

        // the daily chest: 300 gold once enough of today's tasks are done (the design tables have no column for it)
        int OnDailyBox(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            int nDone = p.ltDailyTask.FindAll(t => t.Status != TaskStatus.NotComplete).Count;
            if (p.bDailyBox || nDone < Design.m_aConfigData.nNeedFinishTaskNum)
                return PlayerState.ERR_CONDITION;
            p.bDailyBox = true;
            ShowReward(s, p.Give(One(T_ItemType.Gold, ConstDefine.jinbi, 300), 1));
            return Reply(s, HotFixCmdEnum.TaskDailyGetBoxRewardS2C, new TaskDailyGetBoxReward_S2C { BoxHadReward = true });
        }

        int OnSignin(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            int nDay = SigninGetReward_C2S.Parser.ParseFrom(b).NDay;
            DesignSigninData d = Design.GetDesignSigninDataByDay(nDay);
            int nBit = d == null ? 0 : 1 << (nDay - 1);
            if (nBit == 0 || (p.nSignInfo & nBit) == 0 || (p.nRewardInfo & nBit) != 0)
                return PlayerState.ERR_CONDITION;
            p.nRewardInfo |= nBit;
            ShowReward(s, p.Give(new List<CommonItemClass> { d.reward }, 1));
            Reply(s, HotFixCmdEnum.SigninGetRewardS2C, new SigninGetReward_S2C { NDay = nDay });
            return Reply(s, HotFixCmdEnum.SigninUpdateS2C, new SigninUpdate_S2C { CurrDay = p.nSignDay, SignInfo = p.nSignInfo, RewardInfo = p.nRewardInfo });
        }

        // a bottle that has drifted its time gives 100 gold a reward step and is replaced by a new one
        int OnBottle(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            int nId = DriftingBottlePickup_C2S.Parser.ParseFrom(b).Id;
            DriftingBottleVO v = p.ltBottle.Find(x => x.Id == nId);
            DesignDriftingBottleData d = v == null ? null : Design.GetDesignDataBaseBySN<DesignDriftingBottleData>(T_DesignData.DriftingBottle, v.Sn);
            if (d == null || DateTimeOffset.Now - DateTimeOffset.FromUnixTimeMilliseconds(v.CreateTime) < TimeSpan.FromMinutes(d.nTime))
                return PlayerState.ERR_CONDITION;
            ShowReward(s, p.Give(One(T_ItemType.Gold, ConstDefine.jinbi, 100 * d.nDriftingBottleRewardSN), 1));
            p.OnTask(T_TaskType.DriftGet, 1);
            return Reply(s, HotFixCmdEnum.DriftingBottlePickupS2C, new DriftingBottlePickup_S2C { Vo = p.NewBottle(nId, DateTime.Now) });
        }

        int OnTempleLvUp(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            int nSN = TempleLvUp_C2S.Parser.ParseFrom(b).Sn;
            DesignTempleData d = Design.GetDesignDataBaseBySN<DesignTempleData>(T_DesignData.Temple, nSN);
            int nLv;
            if (d == null || !p.mapTemple.TryGetValue(nSN, out nLv))
                return PlayerState.ERR_CONDITION;
            if (nLv >= d.ltDivineCoinNum.Count)
                return PlayerState.ERR_MAX;
            int nErr = p.Take(new List<CommonItemClass> { d.ltDivineCoinNum[nLv] }, 0);
            if (nErr != 0)
                return nErr;
            p.mapTemple[nSN] = nLv + 1;
            return Reply(s, HotFixCmdEnum.TempleLvUpS2C, new TempleLvUp_S2C { TempleVO = new IntKeyValueVO { Key = nSN, Value = nLv + 1 } });
        }

        // "REWARD_ADD type sn num lv" adds a reward; "SKILL_ADD_ALL" gives every player skill not owned yet
        int OnGM(Session s, byte[] b)
        {
            PlayerState p = s.m_aPlayer;
            string[] arr = (GM_C2S.Parser.ParseFrom(b).Params ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int nType, nSN, nNum, nLv;
            if (arr.Length == 5 && arr[0] == "REWARD_ADD" && int.TryParse(arr[1], out nType) && int.TryParse(arr[2], out nSN)
                && int.TryParse(arr[3], out nNum) && int.TryParse(arr[4], out nLv) && nNum > 0)
            {
                ShowReward(s, new List<RewardVO> { p.Give((T_ItemType)nType, nSN, nNum, nLv) });
                return 0;
            }
            if (arr.Length != 1 || arr[0] != "SKILL_ADD_ALL")
                return PlayerState.ERR_PARAM;
            foreach (SkillData k in Design.PlayerSkill)
            {
                if (!p.mapSkill.ContainsKey(k.m_nSN))
                    p.AddSkill(k.m_nSN, 0);
            }
            return 0;
        }

        #endregion
    }
}
