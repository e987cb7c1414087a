/*
 * Runs the SiShen room on the replace-player manager. The player is respawned at the map centre
 * with 3 HP, no attack and one skill in the second slot, chosen at random from the configured list
 * when it has entries. The scene control also gets skill 2700001 at start. Enemies get base attack
 * 1 with temporary attack cleared. New waves are pulled in OnDelEnemyWave when the current one is
 * cleared, not in SpawnEnemy. The time-based scale-up is switched off, and boss death only logs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix
{
    public class HotFixSiShenSceneManager : HotFixReplacePlayerManager
    {
        /// <summary>
        /// Skill for slot 1 when ltSiShenSkillSN is empty; Init replaces it otherwise.
        /// </summary>
        private int nSelfSkill1 = 1008;
        /// <summary>
        /// Skill added to the scene control in StartGame.
        /// </summary>
        private int nSiShenSkill = 2700001;

        public HotFixSiShenSceneManager(HotFixMainGameSceneLogicInterface aHost) :
            base(aHost)
        {
            m_eSceneManagerType = HotFixSceneManagerType.E_SiShen;
        }

        public override void Tick(float deltaTime)
        {
            base.Tick(deltaTime);
        }

        protected override void SpawnEnemy()
        {
            if (m_bGameEnd) return;
            // Only queues the current wave's paths; OnDelEnemyWave moves on to the next wave.
            ltPrePath.AddRange(GetSpawnEnemyPath());
            nPrePathIndex = 0;
        }

        public override void DoAfterRealSpawnEnemy(EnemyControl com)
        {
            // Enemies hit with a fixed base attack of 1 with any temporary bonus cleared, against
            // the player's 3 HP.
            com.m_aPlayerData.BaseAttack = 1;
            com.m_aPlayerData.SetTempAttributeByType(T_BaseCharacterAttribute.E_Attack, 0f);
        }

        public override void OnBossDie(bool bRealBoss, Vector2 vBossPos)
        {
            MyLog.Log("SiShenSceneManager GetNextEnemyWave", PublicConst.m_aCurCopeScene, PublicConst.m_eCurSubSceneType);
        }

        protected override void CheckNeedUp()
        {
        }

        protected override bool bScaleUpByTime()
        {
            return false;
        }

        public override void Init(CopeSceneData aCopeSceneData)
        {
            // The debuff is picked before base Init runs.
            GetDefeatedDeBuff();
            base.Init(aCopeSceneData);

            // With an empty list, the default skill stays.
            if (Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltSiShenSkillSN.Count > 0)
            {
                int nRandom = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltSiShenSkillSN.Count);
                nRandom = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltSiShenSkillSN.Count);
                nSelfSkill1 = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltSiShenSkillSN[nRandom];
            }
        }

        protected override void StartGame()
        {
            base.StartGame();
            if (m_aSceneLogic.m_aSceneControl != null)
            {
                SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(
                    T_DesignData.E_Skill, nSiShenSkill);
                m_aSceneLogic.m_aSceneControl.AddOneSkill(aSkillData);
            }
        }

        protected override void SpawnPlayer()
        {
            // Centre of the level. Example: width 20 gives RoundToInt(10) + 0.5 = 10.5, and width
            // 21 gives RoundToInt(10.5) = 10 (Unity rounds halves to even), also 10.5. z is 2.
            Vector3 vLocalfPos = new Vector3(
                Mathf.RoundToInt(m_aSceneLogic.m_aLevelGenerator.levelWidth / 2f) + 0.5f,
                Mathf.RoundToInt(m_aSceneLogic.m_aLevelGenerator.levelHeight / 2f) + 0.5f, 2);
            PlayerControl com = SpawnPlayerByAgs(vLocalfPos);
            // Hero data is looked up by the replaced player's SN, so the new body uses that hero's
            // pawn.
            DesignPlayerPawnData aDesignPawn =
                Singleton<GameRunTimeData>.Instance.m_aAllHeroData[m_aOldPlayerControl.nSN];

            List<SkillData> ltSkill = new List<SkillData>();
            // Slot 0 stays null so the chosen skill lands in slot 1.
            ltSkill.Add(null);
            SkillData aSkill = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSelfSkill1);
            ltSkill.Add(aSkill);
            com.InitOnSkill(aDesignPawn.m_nSN, ltSkill);

            // The new control becomes the current player before its stats and the UI are set.
            Singleton<PlayerManager>.Instance.PlayerControlCom = com;
            // Base and temporary values are both zeroed so no bonus adds attack or max HP; current
            // HP is then set to the new maximum of 3.
            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.BaseAttack = 0f;
            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.SetTempAttributeByType(
                T_BaseCharacterAttribute.E_Attack, 0f);

            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.BaseMaxHP = 3f;
            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.SetTempAttributeByType(
                T_BaseCharacterAttribute.E_MaxHP, 0f);
            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.CurHP = 3f;

            m_aSceneLogic.ResetInitPlayerUI();
        }

        public override void RefreshMap()
        {
            // Rebuilds the map, then moves controls to the same centre point SpawnPlayer uses.
            m_aSceneLogic.CreateMap();

            Vector3 vLocalfPos = new Vector3(
                Mathf.RoundToInt(m_aSceneLogic.m_aLevelGenerator.levelWidth / 2f) + 0.5f,
                Mathf.RoundToInt(m_aSceneLogic.m_aLevelGenerator.levelHeight / 2f) + 0.5f, 2);
            RefreshControllerPos(vLocalfPos);
        }

        public override void OnDelEnemyWave(int nID)
        {
            nEnemyWaveCount--;
            ControlBase aControlBase = Singleton<PlayerManager>.Instance.GetControlBaseByID(nID);
            // Once bNoEnemyWave reports the wave cleared, the next wave is loaded and the index
            // advances. Past the last wave, the current wave is set to null. Example: with 3 waves
            // and index 3, nothing more spawns.
            if (bNoEnemyWave())
            {
                if (!(m_aSceneData.ltEnemyWave.Count > nEnemyWaveIndex))
                {
                    nEnemyWaveCount = 0;
                    m_aCurEnemyWave = null;
                    fEnemyWaveWaitTime = 0f;
                    bEnemyWaveSpawn = false;
                }
                else
                {
                    nEnemyWaveCount = 0;
                    m_aCurEnemyWave = m_aSceneData.ltEnemyWave[nEnemyWaveIndex];
                    fEnemyWaveWaitTime = 0f;
                    bEnemyWaveSpawn = false;
                    nEnemyWaveIndex++;
                }
            }
        }
    }
}
