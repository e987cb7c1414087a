/*
 * A dodge-mode scene manager layered on the replace-player manager. Init picks a random player
 * skill and a random base scene skill. StartGame applies the base scene skill, and Tick applies
 * the next three skill SNs one by one as m_fCurTime falls below thresholds spaced by the scene's
 * interval. The player spawns at the map centre with fixed stats and only the chosen skill. Init
 * must run before StartGame and Tick so the SNs and thresholds are set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace HotFix
{
    public class HotFixShanBiSceneManager : HotFixReplacePlayerManager
    {
        /// <summary>
        /// SN of the first scene skill; strSkill2 to strSkill4 are the three SNs that follow it.
        /// All four stay 0 when ltShanBiSceneSkill is empty.
        /// </summary>
        int strSkill1 = 0;
        int strSkill2 = 0;
        int strSkill3 = 0;
        int strSkill4 = 0;

        /// <summary>
        /// Replaced in Init by a random entry of ltShanBiSkillSN.
        /// </summary>
        int nSelfSkill1 = 1008;

        /// <summary>
        /// These defaults apply only when Init finds no scene skills.
        /// </summary>
        float ChangetoSkill2Time = 15;
        float ChangetoSkill3Time = 10;
        float ChangetoSkill4Time = 5;
        public HotFixShanBiSceneManager(HotFixMainGameSceneLogicInterface aHost) : base(aHost)
        {
            m_eSceneManagerType = HotFixSceneManagerType.E_shanbi;
        }

        public override void Init(CopeSceneData aCopeSceneData)
        {
            GetDefeatedDeBuff();
            base.Init(aCopeSceneData);

            // The integer Random.Range excludes its upper bound, so the index lies in 0 to
            // Count-1.
            int RandomDeBuff = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltShanBiSkillSN.Count);
            nSelfSkill1 = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltShanBiSkillSN[RandomDeBuff];

            if (Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltShanBiSceneSkill.Count > 0)
            {
                int RandomSkill = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltShanBiSceneSkill.Count);
                strSkill1 = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltShanBiSceneSkill[RandomSkill];
                // The stages use consecutive SNs, so a pick of 5000 gives 5001, 5002 and 5003.
                strSkill2 = strSkill1 + 1;
                strSkill3 = strSkill1 + 2;
                strSkill4 = strSkill1 + 3;

                // Thresholds step down from the time limit by the interval, so a limit of 30 and
                // an interval of 10 give 20, 10 and 0.
                ChangetoSkill2Time = m_aIimitedTimeCopeScene.fIimiedTime - m_aIimitedTimeCopeScene.fSceneSkillIntervalTime;
                ChangetoSkill3Time = ChangetoSkill2Time - m_aIimitedTimeCopeScene.fSceneSkillIntervalTime;
                ChangetoSkill4Time = ChangetoSkill3Time - m_aIimitedTimeCopeScene.fSceneSkillIntervalTime;
            }
        }

        public override void Tick(float deltaTime)
        {
            base.Tick(deltaTime);

            // After the game ends no further scene skills are added.
            if(m_bGameEnd)
            {
                return;
            }

            // The else-if chain advances at most one stage per tick, so a large time drop reaches
            // later stages over the following frames.
            if (m_fCurTime < ChangetoSkill2Time && nState == 1)
            {
                ChangeState(2);
            }
            else if (m_fCurTime < ChangetoSkill3Time && nState == 2)
            {
                ChangeState(3);
            }
            else if (m_fCurTime < ChangetoSkill4Time && nState == 3)
            {
                ChangeState(4);
            }
        }
        void ChangeState(int n)
        {
            // The state is stored before the skill is added; values other than 2 to 4 only change
            // nState.
            nState = n;
            switch(n)
            {
                case 2:
                    {
                        SkillData _Data = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_skill, strSkill2);
                        m_aSceneLogic.m_aSceneControl.AddOneSkill(_Data);
                    }
                    break;
                case 3:
                    {
                        SkillData _Data = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_skill, strSkill3);
                        m_aSceneLogic.m_aSceneControl.AddOneSkill(_Data);
                    }
                    break;
                case 4:
                    {
                        SkillData _Data = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_skill, strSkill4);
                        m_aSceneLogic.m_aSceneControl.AddOneSkill(_Data);
                    }
                    break;
            }
        }

        protected override void StartGame()
        {
            base.StartGame();
            // The first scene skill is added only when scene control exists.
            if (m_aSceneLogic.m_aSceneControl != null)
            {
                SkillData Data1 = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_skill, strSkill1);
                m_aSceneLogic.m_aSceneControl.AddOneSkill(Data1);
            }
        }

        protected override void SpawnPlayer()
        {
            // Centre of the level: a width of 10 rounds to 5 and gives x 5.5, the middle of a
            // cell.
            Vector3 pos = new Vector3(Mathf.RoundToInt(m_aSceneLogic.m_aLevelGenerator.levelWidth / 2f) + 0.5f,
                Mathf.RoundToInt(m_aSceneLogic.m_aLevelGenerator.levelHeight / 2f) + 0.5f,
                2f);
            var player = SpawnPlayerByAgs(pos);
            DesignPlayerPawnData aPlayerData = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[m_aOldPlayerControl.nSN];
            List<SkillData> mlist = new List<SkillData>();
            // Slot 0 stays empty and slot 1 holds the chosen skill, so the player has only that
            // skill.
            mlist.Add(null);
            SkillData SelfSkill = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSelfSkill1);
            mlist.Add(SelfSkill);
            player.InitOnSkill(aPlayerData.m_nSN, mlist);
            Singleton<PlayerManager>.Instance.PlayerControlCom = player;

            // Fixed values override the hero's data: attack 10, 3 HP, and max MP set to 0.
            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.BaseAttack = 10;
            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.BaseMaxHP = 3;
            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.SetTempAttributeByType(T_BaseCharacterAttribute.E_MaxMP, 0);
            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.CurHP = 3;

            m_aSceneLogic.ResetInitPlayerUI();
        }

        public override void RefreshMap()
        {
            m_aSceneLogic.CreateMap();
            // This is the same centre as in SpawnPlayer, so the player is moved back there after
            // the map is rebuilt.
            Vector3 pos = new Vector3(Mathf.RoundToInt(m_aSceneLogic.m_aLevelGenerator.levelWidth / 2f) + 0.5f,
                Mathf.RoundToInt(m_aSceneLogic.m_aLevelGenerator.levelHeight / 2f) + 0.5f, 2f);

            RefreshControllerPos(pos);
        }
    }
}
