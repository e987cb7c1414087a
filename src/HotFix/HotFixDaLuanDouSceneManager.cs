/*
 * Runs a free-for-all battle mode on top of the base scene manager. Enemies spawn from the mode's
 * path list with the entry at nDaluandouIndex removed, and each gets mode skills and a camp taken
 * from its spawn index. The match ends through ShowDaluandouEnd: deleting the last enemy wave is a
 * victory at rank 1, and the player's death is a defeat ranked from the remaining wave count. The
 * rank is kept in a field so OnVicetyFun can pass it to the victory command.
 * GetDaluandouRandomSkill draws up to three new skill offers and pauses the scene logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotFix
{
    public class HotFixDaLuanDouSceneManager : HotFixMySceneManager
    {
        /// <summary>
        /// Player's final placing, set by ShowDaluandouEnd before the parent manager's victory or
        /// defeat handling runs, and read later by OnVicetyFun.
        /// </summary>
        int nSelfRank = 0;//玩家排名
        public HotFixDaLuanDouSceneManager(HotFixMainGameSceneLogicInterface _MainGameSceneLogic) : base(_MainGameSceneLogic)
        {
          m_eSceneManagerType =  HotFixSceneManagerType.E_daluandou;
        }


        public override void Init(CopeSceneData aCopeSceneData)
        {
            base.Init(aCopeSceneData);
          
        }
        public override void Release()
        {
            base.Release();
        }
      public override   void Tick(float deltaTime)
        {
            base.Tick(deltaTime);

          

        }

        public override void OnDelEnemyWave(int nID)
        {
            // Each deleted wave lowers the count, and when bNoEnemyWave reports none left the
            // player wins.
            nEnemyWaveCount--;
            if (bNoEnemyWave())
            {
                MyLog.Log("daluandou bNoEnemyWave 0");
                //游戏结束 玩家胜利 
                ShowDaluandouEnd(false);
            }
        }
        protected override List<HotFixEnemyPath> GetSpawnEnemyPath()
        {
            List<HotFixEnemyPath> ltEnemyPath = new List<HotFixEnemyPath>();
            ltEnemyPath.AddRange(GetMonsterPath(Singleton<GameRunTimeData>.Instance.arrDaluandouPath, 0));
            // Drops the path at nDaluandouIndex from the mode's list, so with five paths and index
            // 2, enemies spawn on the other four.
            ltEnemyPath.RemoveAt(m_aSceneLogic.nDaluandouIndex);
            return ltEnemyPath;
        }
        protected override void SpawnEnemy()
        {
            // Resets the pending paths and spawn arguments before SpawnSpeiceEnemy runs, then
            // restarts the path cursor at zero.
            ltPrePath = GetSpawnEnemyPath();
            ltDoSpawnEnemyAgs.Clear();

            SpawnSpeiceEnemy();


            nPrePathIndex = 0;

        }


        protected override EnemyControl DoRealSpawnEnemy(HotFixEnemyPath aEnemyPath, int nIndex, Vector3 vPos)
        {
            EnemyControl aEnemyControl = SpawnEnemyByEnemyPath(aEnemyPath, vPos);
            if (PublicConst.m_eCurSceneType == T_CopeSceneType.Daluandou)
            {
                aEnemyControl.ltSkillData = MyTools.GetDaluandouEnemySkill(aEnemyControl);

                // Offsets the spawn index into a camp value, so index 2 gives camp 12 and each
                // spawn index maps to its own camp.
                aEnemyControl.m_eCamp = (T_Camp)(nIndex + 10);
            }
            // Skills are initialised after the mode skill list is assigned above, so that list is
            // the one used.
            aEnemyControl.InitSkill();
            aEnemyControl.bEnemyWave = aEnemyPath.bWave;
            Cmd_ControllSpawn aCmd_ControllSpawn = new Cmd_ControllSpawn();
            aCmd_ControllSpawn.SetData(true, false, aEnemyControl);
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_ControllSpawn);

            DoAfterRealSpawnEnemy(aEnemyControl);

            return aEnemyControl;
        }
        public override void OnPlayerDie(int nID)
        {
            MyLog.Log("daluandou OnPlayerDie");
            ShowDaluandouEnd(true);

        }

        public void ShowDaluandouEnd(bool bFlag)
        {
            MyLog.Log("ShowDaluandouEnd " + bFlag);
            // Only the first end event is handled; a later death or wave removal returns here.
            if (m_bGameEnd)
                return;

            GameEndFun();


            if (bFlag)
            {

                // On defeat the rank is the remaining wave count plus one, so three waves still
                // alive gives rank 4.
                nSelfRank = Singleton<PlayerManager>.Instance.GetEnemyWaveCount();
                nSelfRank++;


                m_aParentSceneManagerBase.OnCopeSceneDefeated();


            }
            else
            {
                nSelfRank = 1;


                m_aParentSceneManagerBase.OnCopeSceneVeicty();
            }
        }


        public override void GetDaluandouRandomSkill()
        {
            List<int> ltrandomValues = new List<int>();//随机结果
            List<int> lstrandomSkillSN = new List<int> { };//返回技能
            Cmd_ShowDaLuanDouSelectSkill aCmd_ShowDaLuanDouSelectSkill = new Cmd_ShowDaLuanDouSelectSkill();

            // Starts at 1, so slot 0 is skipped, and an empty slot is recorded as 0 so list
            // positions still match slots.
            for (int i = 1; i < Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData.Count; i++)
            {
                if (Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData[i] != null)
                {
                    ltrandomValues.Add(Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData[i].m_nSN);
                }
                else
                {
                    ltrandomValues.Add(0);
                }

            }
            // The pool spans both SN lists: an index below the first list's count picks from it,
            // and a larger one is shifted down into the player list. With 2 and 8 entries, index 5
            // picks player skill 3.
            int nRandPool = Singleton<GameRunTimeData>.Instance.arrDaluandouSkillSN.Count + Singleton<GameRunTimeData>.Instance.arrDaluandouPlayerSkillSN.Count;
            HashSet<int> setTriedIndex = new HashSet<int>();

            // Stops once three distinct skills the player doesn't already hold are found, or once
            // every pool index has been drawn, so fewer than three may be offered.
            do
            {
                int nSkillIndex = UnityEngine.Random.Range(0, nRandPool);
                setTriedIndex.Add(nSkillIndex);
                int nSkillSn = 0;
                if (nSkillIndex < Singleton<GameRunTimeData>.Instance.arrDaluandouSkillSN.Count)
                {
                    nSkillSn = Singleton<GameRunTimeData>.Instance.arrDaluandouSkillSN[nSkillIndex];//小概率怪物技能
                }
                else
                {
                    nSkillIndex -= Singleton<GameRunTimeData>.Instance.arrDaluandouSkillSN.Count;
                    nSkillSn = Singleton<GameRunTimeData>.Instance.arrDaluandouPlayerSkillSN[nSkillIndex];//大概率玩家技能
                }
                SkillData aSwitchData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSkillSn);

                if (aSwitchData == null)
                {
                    // In a do-while, continue still checks the loop condition, so a rejected draw
                    // counts toward the tried set.
                    continue;
                }
                if (ltrandomValues.Contains(nSkillSn))
                {
                    continue;
                }
                if (!lstrandomSkillSN.Contains(nSkillSn))
                {
                    lstrandomSkillSN.Add(nSkillSn);
                }
                if (lstrandomSkillSN.Count >= 3)
                {
                    break;
                }
            } while (setTriedIndex.Count < nRandPool);

            aCmd_ShowDaLuanDouSelectSkill.ltCurSkillData = ltrandomValues;
            aCmd_ShowDaLuanDouSelectSkill.ltSkillData = lstrandomSkillSN;
            aCmd_ShowDaLuanDouSelectSkill.bKill = false;
            aCmd_ShowDaLuanDouSelectSkill.bGodSkill = false;
            aCmd_ShowDaLuanDouSelectSkill.bNormalSkill = true;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowDaLuanDouSelectSkill);

            // Pauses the scene logic while the selection command is shown.
            m_aSceneLogic.bPuse = true;
        }
        public override bool OnDefeatedFun()
        {

            Cmd_ShowPlayerDefeat aCmd_ShowPlayerDefeat = new Cmd_ShowPlayerDefeat();
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_ShowPlayerDefeat);

            return true;
        }


        public override void OnVicetyFun()
        {

            Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiDaLuanDouVictory++;
            Singleton<ChengJiuManager>.Instance.CheckLeijiDaLuanDouVictory();

            if (Singleton<ChallengeDataManager>.Instance.HasFinishConditionTypeKey(T_ChallengeFinishConditionType.LiulianDaluandouShengli))
            {
                ChallengeFinishCondition aChallengeFinishCondition = Singleton<ChallengeDataManager>.Instance.GetCurFinishConditionData(T_ChallengeFinishConditionType.LiulianDaluandouShengli);

                if (aChallengeFinishCondition != null)
                {
                    // The challenge completes only when the kill count reaches the threshold
                    // truncated to int, so a value of 4.9 needs 4 kills.
                    if (Singleton<PlayerManager>.Instance.PlayerControlCom.nKillNum
                        >= (int)aChallengeFinishCondition.fValue)
                    {
                        Singleton<ChallengeDataManager>.Instance.ChangeChallengeState(T_State.Challenge_Achieve);
                    }
                }
            }

            
            AddReawardData(Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData);
            Cmd_PlayerVictory aCmd_PlayerVictory = new Cmd_PlayerVictory();
            // Passes the rank set in ShowDaluandouEnd, which is 1 on the victory path.
            aCmd_PlayerVictory.nPaiming = nSelfRank;
            aCmd_PlayerVictory.nGoldNum = nGoldNum;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_PlayerVictory);




        }

    }
}
