/*
 * Scene manager for the E_tafang mode, driving enemy waves level by level and rewards between
 * levels. SpawnEnemy builds the wave's enemy paths, DoPreSpawnEnemy plays a spawn effect at a
 * random point and records the arguments, and DoRealSpawnEnemy with SpawnEnemyByEnemyPath creates
 * each enemy with stats scaled by nSceneDataIndex. nEnemyWaveCount rises for each wave enemy
 * spawned and falls in OnDelEnemyWave; once bNoEnemyWave reports true, GoToNext runs after a 1.5 s
 * delay to award MoShi and then either queue a hero or buff choice and set bPuse, or finish the
 * mode as a victory. OnPlayerDie ends in defeat once no AI hero is alive.
 */
using Google.Protobuf.Collections;
using Proto.HotFix;
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix
{
    public class HotFixTaFangSceneManager : HotFixMySceneManager
    {
        /// <summary>
        /// SNs of the AI heroes already in the party, rebuilt by GetTaFangRandomHero so they are
        /// kept out of the offer.
        /// </summary>
        private List<int> ltHero = new List<int>();

        public HotFixTaFangSceneManager(HotFixMainGameSceneLogicInterface _MainGameSceneLogic) : base(_MainGameSceneLogic)
        {
            m_eSceneManagerType = HotFixSceneManagerType.E_tafang;
        }

        public override void Release()
        {
            base.Release();
        }

        public override void Tick(float deltaTime)
        {
            base.Tick(deltaTime);
        }

        /// <summary>
        /// A boss death takes the same path as removing one wave enemy, with id 0; both arguments
        /// are ignored.
        /// </summary>
        public override void OnBossDie(bool bRealBoss, Vector2 vBossPos)
        {
            OnDelEnemyWave(0);
        }

        public override void OnDelEnemyWave(int nID)
        {
            // Balances the increment in SpawnEnemyByEnemyPath for each enemy spawned with bWave
            // set.
            nEnemyWaveCount--;
            MyLog.Log("OnDelEnemyWave " + nID + "  nEnemyWaveCount =   " + nEnemyWaveCount);
            if (bNoEnemyWave() == true)
            {
                MyLog.Log("3333333333333");
                // Once the game has ended, no bullets are cleared and GoToNext is not scheduled
                // again.
                if (m_bGameEnd == true) return;

                Singleton<PlayerManager>.Instance.DelBullet();
                // The 1.5 s delay runs through m_aDelayTime, so GoToNext happens later, not within
                // this call.
                m_aDelayTime.StartDelayFunction(1.5f, GoToNext);
            }
        }

        /// <summary>
        /// Fixed value of 3 handed to the base class's spawn logic.
        /// </summary>
        protected override int GetSpawnCountOnTick()
        {
            return 3;
        }

        /// <summary>
        /// Runs after a wave is cleared: removes other controls and bullets, adds MoShi, then
        /// either offers the next choice or closes the mode.
        /// </summary>
        void GoToNext()
        {
            Singleton<PlayerManager>.Instance.DelOtherControl();
            Singleton<PlayerManager>.Instance.DelBullet();

            // MoShi gained is config TaFangAddMoShi plus, when an AddMoShi factor is active, its
            // value truncated to int. Example: 2 and a factor of 1.7 add 3.
            int nAddMoShi = Singleton<GameRunTimeData>.Instance.m_aConfigData.TaFangAddMoShi;
            if (Singleton<ChallengeDataManager>.Instance.HasFactorDataTypeKey(T_FactorDataType.AddMoShi))
            {
                FactorData aFactorData = Singleton<ChallengeDataManager>.Instance.GetCurFactorData(T_FactorDataType.AddMoShi);
                if (aFactorData != null)
                {
                    nAddMoShi += (int)aFactorData.fValue;
                }
            }
            Singleton<PlayerManager>.Instance.PlayerControlCom.nMoShiNum += nAddMoShi;


            // While nSceneDataIndex is below the number of scene data entries another level
            // follows; otherwise this was the last level and the mode ends.
            if (m_aParentSceneManagerBase.nSceneDataIndex < m_aCopeSceneData.ltSceneDataObj.Count)
            {
                MyLog.Log("DelayDoBossDieAction3333333333333333333");

                List<int> ltCurTaFangRandomBuffWeight = new List<int>();
                ltCurTaFangRandomBuffWeight.Add(m_aSceneData.nRandombuffWeight1);
                ltCurTaFangRandomBuffWeight.Add(m_aSceneData.nRandombuffWeight2);
                ltCurTaFangRandomBuffWeight.Add(m_aSceneData.nRandombuffWeight3);
                ltCurTaFangRandomBuffWeight.Add(m_aSceneData.nRandombuffWeight4);

                // Indices 0, 2, 4 and 6 offer a hero; any other index still in range offers buffs
                // or skills. Example: index 2 gives a hero choice, index 3 or 8 a buff choice.
                if (m_aParentSceneManagerBase.nSceneDataIndex == 0 ||
                    m_aParentSceneManagerBase.nSceneDataIndex == 2 ||
                    m_aParentSceneManagerBase.nSceneDataIndex == 4 ||
                    m_aParentSceneManagerBase.nSceneDataIndex == 6)
                {
                    GetTaFangRandomHero();
                }
                else
                {
                    GetTaFangRandomBuff();
                }
                m_aSceneLogic.m_aSceneControl.SetAttack(m_aParentSceneManagerBase.nSceneDataIndex);
            }
            else
            {
                // With a MoshiNum finish condition, the challenge is set to Ok only if total MoShi
                // reaches the condition value truncated to int; example: value 10.0 with 12 MoShi
                // sets Ok, with 9 it does not.
                if(Singleton<ChallengeDataManager>.Instance.HasFinishConditionTypeKey(T_ChallengeFinishConditionType.MoshiNum) == true)
                {
                    ChallengeFinishCondition aFinishConditionData = Singleton<ChallengeDataManager>.Instance.GetCurFinishConditionData(T_ChallengeFinishConditionType.MoshiNum);
                    if(aFinishConditionData != null)
                    {
                        if(Singleton<PlayerManager>.Instance.PlayerControlCom.nMoShiNum >= (int)aFinishConditionData.fValue)
                        {
                            Singleton<ChallengeDataManager>.Instance.ChangeChallengeState(T_State.Ok);
                        }
                    }
                }

                // GameEndFun runs before the parent is told of the victory.
                GameEndFun();
                m_aParentSceneManagerBase.OnCopeSceneVeicty();
            }
        }

        /// <summary>
        /// Builds one entry per enemy in the current wave: ordinary first, then elite, then boss.
        /// Ordinary enemies share one randomly drawn path SN, each elite draws its own, and bosses
        /// share one. Example: 4 ordinary, 2 elite and 1 boss give 7 entries with at most 4
        /// distinct SNs.
        /// </summary>
        protected override List<HotFixEnemyPath> GetSpawnEnemyPath()
        {
            List<HotFixEnemyPath> ltPath = new List<HotFixEnemyPath>();

            int nPuTongNum = m_aCurEnemyWave.nPuTong;
            int nJingYiNum = m_aCurEnemyWave.nJingyi;
            int nBossNum = m_aCurEnemyWave.nBoss;

            if (nPuTongNum > 0)
            {
                // Random.Range with int arguments excludes the upper bound, so the index stays
                // inside a non-empty list.
                int nSpawnPathIndex = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.arrTaFangPuTongPath.Count);
                HotFixEnemyPath aPath = new HotFixEnemyPath();
                int nPathSN = Singleton<GameRunTimeData>.Instance.arrTaFangPuTongPath[nSpawnPathIndex];

                for (int j = 0; j < nPuTongNum; j++)
                {
                    // Type codes 0, 1 and 2 are used for the three blocks and cast to T_EnemyType
                    // in GetOneMonsterPath; every entry counts as wave 1 and as a wave enemy.
                    ltPath.Add(GetOneMonsterPath(nPathSN, 0, 1, true));
                }
            }
            if (nJingYiNum > 0)
            {
                for (int j = 0; j < nJingYiNum; j++)
                {
                    int nSpawnPathIndex = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.arrTaFangJinyingPath.Count);
                    HotFixEnemyPath aPath = new HotFixEnemyPath();
                    int nPathSN = Singleton<GameRunTimeData>.Instance.arrTaFangJinyingPath[nSpawnPathIndex];
                    ltPath.Add(GetOneMonsterPath(nPathSN, 1, 1, true));
                }
            }
            if (nBossNum > 0)
            {
                int nSpawnPathIndex = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.arrTaFangBossPath.Count);
                HotFixEnemyPath aPath = new HotFixEnemyPath();
                int nPathSN = Singleton<GameRunTimeData>.Instance.arrTaFangBossPath[nSpawnPathIndex];

                for (int j = 0; j < nBossNum; j++)
                {
                    ltPath.Add(GetOneMonsterPath(nPathSN, 2, 1, true));
                }

            }

            return ltPath;
        }
        /// <summary>
        /// Looks up the enemy pawn design data by SN and packs it with the type code cast to
        /// T_EnemyType, the wave number and the wave flag.
        /// </summary>
        protected HotFixEnemyPath GetOneMonsterPath(int nSN, int nType, int nWave, bool bWave)
        {
            HotFixEnemyPath aOneEnemy = new HotFixEnemyPath();
            aOneEnemy.m_aPawnData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.DesignData_EnemyPawnData, nSN) as DesignEnemyPawnData;
            aOneEnemy.nType = (T_EnemyType)nType;
            aOneEnemy.nWaveCount = nWave;
            aOneEnemy.bWave = bWave;
            return aOneEnemy;
        }

        /// <summary>
        /// Replaces ltPrePath with the new wave's paths and resets the pending spawn arguments and
        /// nPrePathIndex, so entries from an earlier wave are not carried over.
        /// </summary>
        protected override void SpawnEnemy()
        {
            ltPrePath = GetSpawnEnemyPath();
            ltDoSpawnEnemyAgs.Clear();
            nPrePathIndex = 0;
        }
        protected override void DoPreSpawnEnemy(HotFixEnemyPath a, int n)
        {
            HotFixDoSpawnEnemyAgs aDoSpawnEnemyAgs = new HotFixDoSpawnEnemyAgs();
            Vector3 vPos = Vector3.zero;
            // The int overload of Random.Range gives a whole number from 2 to 11; the Vector2
            // becomes a Vector3 with z 0, so every spawn sits at x 30.
            float fy = UnityEngine.Random.Range(2, 12);
            vPos = new Vector2(30, fy);
            aDoSpawnEnemyAgs.aEnemyPath = a;
            aDoSpawnEnemyAgs.nIndex = n;
            aDoSpawnEnemyAgs.vPos = vPos;

            DoPlaySpawnEffect(vPos);

            // The arguments are stored for the later real spawn, after the effect has been started
            // at the same point.
            ltDoSpawnEnemyAgs.Add(aDoSpawnEnemyAgs);
        }


        protected override EnemyControl DoRealSpawnEnemy(HotFixEnemyPath aEnemyPath, int nIndex, Vector3 vPos)
        {
            // With no current wave nothing is spawned and null is returned.
            if (m_aCurEnemyWave == null) return null;

            EnemyControl ai = SpawnEnemyByEnemyPath(aEnemyPath, vPos);
            if (aEnemyPath.nType == T_EnemyType.Boss)
            {
                // Bosses get the extra skills before InitSkill runs, so the added entries are part
                // of that initialization.
                ai.ltSkillData.AddRange(MyTools.GetTaFangEnemySkill());
            }
            ai.bEnemyWave = aEnemyPath.bWave;
            ai.InitSkill();

            Cmd_ControllSpawn aCmd = new Cmd_ControllSpawn();
            aCmd.SetData(true, false, ai);
            // The spawn command goes through CommandManager's VTriggerCommand, so it is dispatched
            // immediately, not queued.
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd);
            DoAfterRealSpawnEnemy(ai);
            return ai;
        }


        /// <summary>
        /// Loads the pawn object by its module name and returns null when loading fails, then wraps
        /// it in an EnemyControl on Camp_2, registers it with PlayerManager and applies the base
        /// values for its type.
        /// </summary>
        protected override EnemyControl SpawnEnemyByEnemyPath(HotFixEnemyPath aEnemyPath, Vector3 vPos)
        {
            GameObject gameObj = Singleton<ResouceLoadManager>.Instance.LoadObj((aEnemyPath.m_aPawnData as DesignPawnData).m_astrMolude);
            if (null == gameObj) return null;
            gameObj.transform.position = vPos;
            EnemyControl ai = new EnemyControl();
            Pawn pawn = gameObj.GetComponent<Pawn>();
            ai.AttachPawn(pawn, (aEnemyPath.m_aPawnData as DesignPawnData).m_astrMolude);


            ai.Init(aEnemyPath.m_aPawnData.m_nSN, T_PlayerType.PlayerType_Master, T_Camp.Camp_2);
            Singleton<PlayerManager>.Instance.AddControlBase(ai);
            ai.nEnemyType = aEnemyPath.nType;
            ai.nWaveCount = aEnemyPath.nWaveCount;
            switch ((int)aEnemyPath.nType)
            {
                case (int)T_EnemyType.PuTong:
                    SetMonsterValue(ai, m_aCopeSceneData.m_ltPuTong);
                    break;
                case (int)T_EnemyType.JingYing:
                    SetMonsterValue(ai, m_aCopeSceneData.m_ltJinyin);
                    break;
                case (int)T_EnemyType.Boss:
                    SetMonsterValue(ai, m_aCopeSceneData.m_ltBoss);
                    break;
            }

            // The config lists are indexed by the enemy type's integer value.
            int nAddHp = Singleton<GameRunTimeData>.Instance.m_aConfigData.ltTaFangAddHp[(int)aEnemyPath.nType];
            int nAddAttack = Singleton<GameRunTimeData>.Instance.m_aConfigData.ltTaFangAddAttack[(int)aEnemyPath.nType];
            // Extra stats grow with nSceneDataIndex - 1. Example: index 5 with nAddHp 100 adds 400
            // HP; at index 0 the step is -1, so one nAddHp is subtracted.
            int nStop = m_aParentSceneManagerBase.nSceneDataIndex - 1;
            ai.m_aPlayerData.BaseMaxHP = ai.m_aPlayerData.BaseMaxHP + nStop * nAddHp;
            // From index 40 the 40-layer scale applies, from 30 to 39 the 30-layer scale, and
            // below 30 HP is not multiplied. Attack only gets the linear increase.
            if (m_aParentSceneManagerBase.nSceneDataIndex >= 40)
            {
                ai.m_aPlayerData.BaseMaxHP *= Singleton<GameRunTimeData>.Instance.m_aConfigData.TaFang40LayerScale;
            }
            else if (m_aParentSceneManagerBase.nSceneDataIndex >= 30)
            {
                ai.m_aPlayerData.BaseMaxHP *= Singleton<GameRunTimeData>.Instance.m_aConfigData.TaFang30LayerScale;
            }
            // Current HP is set after all scaling, so the enemy starts at its full scaled maximum.
            ai.m_aPlayerData.CurHP = ai.m_aPlayerData.BaseMaxHP;
            ai.m_aPlayerData.BaseAttack = ai.m_aPlayerData.BaseAttack + nStop * nAddAttack;
            // Only enemies spawned with bWave count toward nEnemyWaveCount, even though bEnemyWave
            // is then set to true for every enemy.
            if (aEnemyPath.bWave == true) nEnemyWaveCount++;
            ai.bEnemyWave = true;
            return ai;
        }

        /// <summary>
        /// Returns before moving anything when there is no player control; otherwise moves the
        /// player to (0, 10, 2) and restores each AI hero: placed in a column, full HP and MP,
        /// alive, cooldowns reset, shown, with a spawn command sent for it.
        /// </summary>
        public override void RefreshMap()
        {
            Vector3 vPos = new Vector3(0, 10, 2);
            if (Singleton<PlayerManager>.Instance.PlayerControlCom == null) return;
            Singleton<PlayerManager>.Instance.PlayerControlCom.SetPos(vPos);

            for (int i = 0; i < Singleton<PlayerManager>.Instance.m_ltAIPlayerControl.Count; i++)
            {
                PlayerControl aai = Singleton<PlayerManager>.Instance.m_ltAIPlayerControl[i];

                aai.SetPos(GetHeroSpawnPos(i));
                aai.m_aPlayerData.CurHP = aai.m_aPlayerData.CurMaxHP;
                aai.m_aPlayerData.CurMP = aai.m_aPlayerData.CurMaxMP;
                aai.gameObject.SetActive(true);
                aai.bDie = false;
                aai.RefreshSkillCD();
                aai.Show(true);
                Cmd_ControllSpawn aCmd = new Cmd_ControllSpawn();
                aCmd.SetData(true, false, aai, true);
                Singleton<CommandManager>.Instance.VTriggerCommand(aCmd);
            }
        }

        /// <summary>
        /// y = 10 - 2n: hero 0 stands at y 10 and hero 3 at y 4, all at x 2 and z 2.
        /// </summary>
        public Vector3 GetHeroSpawnPos(int n)
        {
            float y = -n * 2 + 10;
            return new Vector3(2, y, 2);
        }

        /// <summary>
        /// Sends a despawn command for the dead AI hero if it is found, then ends the mode in
        /// defeat when no AI hero has bDie false; an empty AI list also ends in defeat.
        /// </summary>
        public override void OnPlayerDie(int nID)
        {
            PlayerControl aPlayerControl = Singleton<PlayerManager>.Instance.GetAIPlayerControl(nID);

            if (aPlayerControl != null)
            {
                Cmd_ControllSpawn aCmd = new Cmd_ControllSpawn();
                aCmd.SetData(false, false, aPlayerControl);
                Singleton<CommandManager>.Instance.VTriggerCommand(aCmd);
            }

            bool bDie = true;

            List<PlayerControl> ltAIPlayerControl = Singleton<PlayerManager>.Instance.m_ltAIPlayerControl;
            for (int i = 0; i < ltAIPlayerControl.Count; i++)
            {
                if (ltAIPlayerControl[i].bDie == false)
                {
                    bDie = false;
                    break;
                }
            }
            if (true == bDie)
            {
                GameEndFun();
                m_aParentSceneManagerBase.OnCopeSceneDefeated();
            }
        }

        /// <summary>
        /// Offers three different hero SNs drawn from m_ltRandomHeroData, skipping heroes already
        /// in the party, then queues the selection command with the current index and sets bPuse.
        /// The loop ends only when at least three eligible SNs exist.
        /// </summary>
        public override void GetTaFangRandomHero()
        {
            ltHero.Clear();
            for (int i = 0; i < Singleton<PlayerManager>.Instance.m_ltAIPlayerControl.Count; i++)
            {
                ltHero.Add(Singleton<PlayerManager>.Instance.m_ltAIPlayerControl[i].nSN);
            }

            List<int> ltReward = new List<int>();
            int a = Singleton<GameRunTimeData>.Instance.m_ltRandomHeroData.Count;
            while (ltReward.Count < 3)
            {
                int n = UnityEngine.Random.Range(0, a);
                int nHeroSN = Singleton<GameRunTimeData>.Instance.m_ltRandomHeroData[n];
                if (ltReward.Contains(nHeroSN) || ltHero.Contains(nHeroSN))
                {
                    continue;
                }
                ltReward.Add(nHeroSN);
            }
            Cmd_ShowTaFangSelectHero aCmd = new Cmd_ShowTaFangSelectHero();
            aCmd.ltHero = ltReward;
            aCmd.nLayer = m_aParentSceneManagerBase.nSceneDataIndex;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
            m_aSceneLogic.bPuse = true;
        }

        /// <summary>
        /// Restores the heroes through RefreshMap, then draws three rewards; each draw picks a
        /// category with MyTools.RandomFun over ltTaFangSkillBuffW. Buffs and special buffs share
        /// ltDesginBuff1, skill and god skill SNs share ltReward, and a repeated pick is discarded
        /// and drawn again. Example: categories 1, 0, 1 give two distinct skill SNs and one buff.
        /// </summary>
        public override void GetTaFangRandomBuff()
        {
            RefreshMap();
            List<int> ltReward = new List<int>();
            List<BuffDataRealBase> ltDesginBuff1 = new List<BuffDataRealBase>();
            Cmd_ShowTaFangSelectSkill aCmd = new Cmd_ShowTaFangSelectSkill();
            int nIndex = 0;
            float fMoShiWeight = UnityEngine.Random.Range(0, 1.0f);

            List<int> ltCurTaFangRandomBuffWeight = new List<int>();
            ltCurTaFangRandomBuffWeight.Add(m_aCopeSceneData.nRandombuffWeight1);
            ltCurTaFangRandomBuffWeight.Add(m_aCopeSceneData.nRandombuffWeight2);
            ltCurTaFangRandomBuffWeight.Add(m_aCopeSceneData.nRandombuffWeight3);
            ltCurTaFangRandomBuffWeight.Add(m_aCopeSceneData.nRandombuffWeight4);

            while (nIndex < 3)
            {
                int nRandomIndex = MyTools.RandomFun(m_aCopeSceneData.ltTaFangSkillBuffW);
                // A category index outside 0 to 3 adds nothing, and the loop draws again.
                switch (nRandomIndex)
                {
                    case 0:
                        BuffDataRealBase aBuffDataBase = GetOneBuffDataBase(ltCurTaFangRandomBuffWeight);
                        if (ltDesginBuff1.Contains(aBuffDataBase))
                        {
                            // continue inside the switch restarts the while loop without counting
                            // this draw.
                            continue;
                        }
                        nIndex++;
                        ltDesginBuff1.Add(aBuffDataBase);
                        break;
                    case 1:
                        int nRandomSkillIndex = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.arrTaFangSkillSN.Count);
                        int nSkillSN = Singleton<GameRunTimeData>.Instance.arrTaFangSkillSN[nRandomSkillIndex];
                        if (ltReward.Contains(nSkillSN))
                        {
                            continue;
                        }
                        nIndex++;
                        ltReward.Add(nSkillSN);
                        break;
                    case 2:
                        int nRandomGodSkillIndex = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.RandomGodSkill.Count);
                        int nGodSkillSN = Singleton<GameRunTimeData>.Instance.RandomGodSkill[nRandomGodSkillIndex].m_nSN;
                        if (ltReward.Contains(nGodSkillSN))
                        {
                            continue;
                        }
                        nIndex++;
                        ltReward.Add(nGodSkillSN);
                        break;
                    case 3:
                        // spbuff
                        SpecialBuffData aSpecialBuffData = GetSpBuffDataBase();
                        if (ltDesginBuff1.Contains(aSpecialBuffData))
                        {
                            continue;
                        }
                        nIndex++;
                        ltDesginBuff1.Add(aSpecialBuffData);
                        break;
                }
            }

            aCmd._ltBuffDataBase = ltDesginBuff1;
            aCmd.ltSkillData = ltReward;
            aCmd.nLayer = m_aParentSceneManagerBase.nSceneDataIndex;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
            m_aSceneLogic.bPuse = true;
        }


        /// <summary>
        /// Returns null when the buff list is missing; otherwise an entry of ltTaFangRandmoBuff
        /// chosen uniformly.
        /// </summary>
        private BuffDataRealBase GetOneBuffDataBase(List<int> ltWeight)
        {
            int posIndex = MyTools.RandomFun(ltWeight);


            List<BuffDataRealBase> weightBuff = Singleton<GameRunTimeData>.Instance.ltTaFangRandmoBuff;


            if (weightBuff == null) return null;
            int nIndexInWeightBuff = UnityEngine.Random.Range(0, weightBuff.Count);
            BuffDataRealBase buff = (BuffDataRealBase)weightBuff[nIndexInWeightBuff];
            return buff;
        }

        /// <summary>
        /// A weighted draw over ltSpBuffWeight picks the list: index 0 selects m_ltSpeciaBuffData1
        /// and any other index m_ltSpeciaBuffData2; an entry is then chosen uniformly from it.
        /// </summary>
        private SpecialBuffData GetSpBuffDataBase()
        {
            string path = PublicConst.SpBuffRandomBuffPath;

            List<int> posIndex = Singleton<GameRunTimeData>.Instance.m_aConfigData.ltSpBuffWeight;

            int nWeightIndex = MyTools.RandomFun(posIndex);

            List<SpecialBuffData> temp = nWeightIndex == 0 ? Singleton<GameRunTimeData>.Instance.m_ltSpeciaBuffData1 : Singleton<GameRunTimeData>.Instance.m_ltSpeciaBuffData2;
            int nRandomIndex = UnityEngine.Random.Range(0, temp.Count);
            SpecialBuffData aa = temp[nRandomIndex];
            return aa;
        }

        /// <summary>
        /// Victory ends the game, increments the saved victory count for this mode, checks the
        /// related achievement, runs RandomSkill and shows the reward UI.
        /// </summary>
        public override void OnVicetyFun()
        {
            GameEndFun();
            Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiTaFangVictory++;
            Singleton<ChengJiuManager>.Instance.CheckLeijiTaFangVictory();

            RandomSkill();
            string strTitle = null;
            ShowRewardUI(null);
        }

        /// <summary>
        /// Defeat ends the game, adds the player's collected items to the reward data and queues a
        /// Cmd_PlayerVictory carrying nGoldNum with bRealVictory false; the result is always true.
        /// </summary>
        public override bool OnDefeatedFun()
        {
            GameEndFun();
            AddReawardData(Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData);
            Cmd_PlayerVictory aCmd = new Cmd_PlayerVictory();
            aCmd.nGoldNum = nGoldNum;
            aCmd.bRealVictory = false;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
            return true;
        }
    }
}
