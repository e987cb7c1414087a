/*
 * Runs a room where the player and every enemy fight with one randomly chosen skill line and 1 HP.
 * Init picks a base skill SN and derives four switch times from the time limit. Tick advances
 * through stages 2 to 5 as time falls, and ChangeState swaps slot 0 of every control, plus the
 * player's skill, for the stage's skill. Enemies are split by wave index into a left group in the
 * player's camp and a right group of monsters. Losing the whole left group, player included, is a
 * defeat; killing the whole right group is a victory. The camera is fixed and the scene control
 * paused for the room.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HotFix
{
    public class HotFixShenjianshouSceneManager : HotFixReplacePlayerManager
    {




        /// <summary>
        /// SNs of the five stage skills: consecutive numbers starting at a random base.
        /// </summary>
        int strSkill1 = 0;
        int strSkill2 = 0;
        int strSkill3 = 0;
        int strSkill4 = 0;
        int strSkill5 = 0;

        /// <summary>
        /// Left counts include the player, so 5 left means the player plus 4 enemies. nLeftCount
        /// and nRightCount count down as units die.
        /// </summary>
        int nAllLeftCount = 5;
        int nAllRightCount = 5;
        int nLeftCount = 5;
        int nRightCount = 5;

        /// <summary>
        /// Enemy pawn SNs for the left and right groups.
        /// </summary>
        int LeftMonsterPath = 620002;
        int RightMonsterPath = 620003;

        /// <summary>
        /// Defaults only; Init overwrites all four from the scene's time data.
        /// </summary>
        float ChangetoSkill2Time = 110.0f;
        float ChangetoSkill3Time = 100.0f;
        float ChangetoSkill4Time = 90.0f;
        float ChangetoSkill5Time = 80.0f;

        /// <summary>
        /// Spawn point for the player, and the point RefreshMap and SecondTick move units back to.
        /// </summary>
        Vector3 vStartPos = new Vector3(3, 8, 2);
        public HotFixShenjianshouSceneManager(HotFixMainGameSceneLogicInterface aHost)
       : base(aHost)
        {
            m_eSceneManagerType = HotFixSceneManagerType.E_shenjianshou;
        }

        public override void Init(CopeSceneData aCopeSceneData)
        {
            GetDefeatedDeBuff();
            base.Init(aCopeSceneData);

            // Picks a random entry from the configured skill list; stages 2 to 5 use the next four
            // SNs.
            int r = Random.Range(0, Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltShenJianShouSkill.Count);
            int randomSkillBaseSN = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltShenJianShouSkill[r];

            strSkill1 = randomSkillBaseSN;
            strSkill2 = randomSkillBaseSN + 1;
            strSkill3 = randomSkillBaseSN + 2;
            strSkill4 = randomSkillBaseSN + 3;
            strSkill5 = randomSkillBaseSN + 4;

            // Each threshold is one interval below the last. A 120 limit with a 10 interval gives
            // 110, 100, 90 and 80.
            ChangetoSkill2Time = m_aIimitedTimeCopeScene.fIimiedTime - m_aIimitedTimeCopeScene.fSceneSkillIntervalTime;
            ChangetoSkill3Time = ChangetoSkill2Time - m_aIimitedTimeCopeScene.fSceneSkillIntervalTime;
            ChangetoSkill4Time = ChangetoSkill3Time - m_aIimitedTimeCopeScene.fSceneSkillIntervalTime;
            ChangetoSkill5Time = ChangetoSkill4Time - m_aIimitedTimeCopeScene.fSceneSkillIntervalTime;
        }
        public override void OnPlayerDie(int nID)
        {
            // The player counts as a left-side unit; it is hidden but not respawned.
            nLeftCount--;
            Singleton<PlayerManager>.Instance.PlayerControlCom.Show(false);
            if (nLeftCount <= 0)
            {
                m_aDelayTime.StartDelayFunction(1.0f, CallCopeSceneDefeated);
            }
        }

        public override void SecondTick()
        {
            // Runs the base tick first. Then, if the player is off the path grid or on a wall
            // node, it is put back at vStartPos.
            base.SecondTick();
            if (null == Singleton<PlayerManager>.Instance.PlayerControlCom)
                return;
            NodeItem nodeitem = Singleton<AStartFindPath>.Instance.getItem(Singleton<PlayerManager>.Instance.PlayerControlCom.GetPos());
            if (null == nodeitem || nodeitem.bWall)
            {
                MyLog.LogAlways("神剑手房间玩家在阻挡里 ", Singleton<PlayerManager>.Instance.PlayerControlCom.GetPos());
                Singleton<PlayerManager>.Instance.PlayerControlCom.SetPos(vStartPos);
            }
        }

        public override void Tick(float deltaTime)
        {
            base.Tick(deltaTime);
            if (m_bGameEnd)
                return;

            // Each branch needs the previous state. So at most one stage advances per tick, and
            // stages go in order 2 to 5 as m_fCurTime drops below each threshold.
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
            else if (m_fCurTime < ChangetoSkill5Time && nState == 4)
            {
                ChangeState(5);
            }
        }



        void ChangeState(int n)
        {
            nState = n;
            // skilldata stays null for n outside 2 to 5; Tick only passes 2 to 5.
            SkillData skilldata = null;
            if (n == 2)
            {
                skilldata = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_SkillBase, strSkill2);
            }
            else if (n == 3)
            {
                skilldata = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_SkillBase, strSkill3);
            }
            else if (n == 4)
            {
                skilldata = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_SkillBase, strSkill4);
            }
            else if (n == 5)
            {
                skilldata = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_SkillBase, strSkill5);
            }
            List<ControlBase> ltController = Singleton<PlayerManager>.Instance.m_ltControlBase;
            for (int i = 0; i < ltController.Count; i++)
            {
                BaseSkill skillCom2 = new BaseSkill();
                skillCom2.Init(skilldata, ltController[i], 1);
                // Slot 0 gets the new skill but keeps the old m_nSkillId, so each control must
                // already have a skill at index 0.
                BaseSkill skillCom1 = ltController[i].m_ltSkill[0];
                skillCom2.m_nSkillId = skillCom1.m_nSkillId;
                ltController[i].m_ltSkill[0] = skillCom2;
            }

            // A dead player keeps its old skill.
            if (!Singleton<PlayerManager>.Instance.PlayerControlCom.bDie)
            {
                BaseSkill skillCom = new BaseSkill();
                skillCom.Init(skilldata, Singleton<PlayerManager>.Instance.PlayerControlCom, 1);
                Singleton<PlayerManager>.Instance.PlayerControlCom.ChangeOneSkill(skillCom);
            }

         }

        public override void OnDelEnemyWave(int nID)
        {
            //判断是哪一波敌人，然后做出相应处理

            if (m_bGameEnd)
                return;


            nEnemyWaveCount--;
            ControlBase DieControl = Singleton<PlayerManager>.Instance.GetControlBaseByID(nID);
            if (null != DieControl)
            {
                EnemyControl enemycontrol = DieControl as EnemyControl;
                // The wave index tells the side: 0 to 3 (below nAllLeftCount - 1) are left, 4 to 8
                // are right. Four left deaths plus the player's death, or five right deaths,
                // settle the room after 1 second.
                if (enemycontrol.nWaveCount < nAllLeftCount - 1)
                {
                    nLeftCount--;
                    if( nLeftCount <= 0)
                    {
                        m_aDelayTime.StartDelayFunction(1.0f, CallCopeSceneDefeated);
                    }
                }
                else
                {
                    nRightCount--;
                    if(nRightCount <= 0)
                    {
                        m_aDelayTime.StartDelayFunction(1.0f, CallCopeSceneVeicty);
                    }
                }
            }
        }


        public override void SpawnItemByEnemy(int nEnemyType, Vector3 vStartPos, int nBlengID)
        {
        }

        protected override void ShowRuleMsg()
        {
          
            string s = string.Format(m_aCopeSceneData.strRuleDes, m_aDeBuff.strDescribe);
            m_aSceneLogic.m_aMainUI.OpenRandomRoomTip(m_aCopeSceneData.m_strShowCopeName, s, StartGame);
        }

        protected override void StartGame()
        {
            base.StartGame();

            // A fixed camera replaces player follow, and the scene control stays paused until
            // Release.
            m_aSceneLogic.SetFixCamera(new Vector3(17.5f, 9.5f, -5), 10.5f);
            if(null != m_aSceneLogic.m_aSceneControl)
            {
                m_aSceneLogic.m_aSceneControl.SetPause(true);
            }
        }

        protected override void SpawnPlayer()
        {
            Vector3 startpos = vStartPos;
            PlayerControl control = SpawnPlayerByAgs(startpos);
            DesignPlayerPawnData data = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[m_aOldPlayerControl.nSN];
            List<SkillData> ltSkillData = new List<SkillData>();
                // Slot 0 stays empty and strSkill1 goes in slot 1.
                ltSkillData.Add(null);
            SkillData fb = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_SkillBase, strSkill1);
            ltSkillData.Add(fb);
            control.InitOnSkill(data.m_nSN, ltSkillData);//1 is common skill;
            // Installed before its data is set. Attack 10, 1 HP and no fire duration match the
            // enemies' one-hit setup.
            Singleton<PlayerManager>.Instance.PlayerControlCom = control;
            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.BaseAttack = 10;
            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.BaseMaxHP = 1;
            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.SetTempAttributeByType(T_BaseCharacterAttribute.E_FireDurationTime, 0);
            Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.CurHP = 1;
            m_aSceneLogic.ResetInitPlayerUI();
        }

        public override void RefreshMap()
        {
            // After the map is rebuilt, the player, pet and every control are put on vStartPos and
            // their AI is reset.
            m_aSceneLogic.CreateMap();

            Vector3 startpos = vStartPos;
            Singleton<PlayerManager>.Instance.PlayerControlCom.SetPos(startpos);

            if (null != Singleton<PlayerManager>.Instance.PetControlCom)
            {
                Singleton<PlayerManager>.Instance.PetControlCom.SetPos(startpos);//这里是直接设置坐标，外部处理碰撞问题先
                Singleton<PlayerManager>.Instance.PetControlCom.RestAICom();
            }
            List<ControlBase> ltController = Singleton<PlayerManager>.Instance.m_ltControlBase;
            for (int i = 0; i < ltController.Count; i++)
            {

                ltController[i].SetPos(startpos);//这里是直接设置坐标，外部处理碰撞问题先
                AIControl aicontrol = ltController[i] as AIControl;
                if (null != aicontrol)
                {
                    aicontrol.RestAICom();
                }

            }
        }
        protected override void SpawnEnemy()
        {
            if (m_bGameEnd)
                return;
            // Paths are only queued here, and nPrePathIndex restarts at the first one.
            ltPrePath.AddRange(GetSpawnEnemyPath());
            nPrePathIndex = 0;
        }





        protected override List<HotFixEnemyPath> GetSpawnEnemyPath()
        {
            List<HotFixEnemyPath> tmplist = new List<HotFixEnemyPath>();
            // One path per enemy. With 5 and 5 this is 9, because the player takes the missing
            // left slot. The first nAllLeftCount - 1 use the left pawn and the rest the right;
            // nWaveCount = i records the side.
            int allcount = nLeftCount + nRightCount - 1;
            for (int i = 0; i < allcount; i++)
            {
                HotFixEnemyPath st = new HotFixEnemyPath();

                st.bWave = true;

                if (i < nAllLeftCount - 1)
                {
                    st.m_aPawnData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.E_EnemyPawnData, LeftMonsterPath);
                }
                else
                {
                    st.m_aPawnData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.E_EnemyPawnData, RightMonsterPath);
                }

                st.nWaveCount = i;
                tmplist.Add(st);
            }

            return tmplist;
        }

        protected override EnemyControl SpawnEnemyByEnemyPath(HotFixEnemyPath aEnemyPath, Vector3 vPos)
        {

            GameObject obj_pawn = Singleton<ResouceLoadManager>.Instance.LoadObj(aEnemyPath.m_aPawnData.m_astrMolude);
            if (null == obj_pawn)
                return null;
            obj_pawn.transform.position = vPos;


            Pawn temp_pawn = obj_pawn.GetComponent<Pawn>();

            // The control class comes from the pawn data's controltype and is used as an
            // EnemyControl.
            ControlBase tempcontrol = MyTools.GetEnemyControlClassByType(aEnemyPath.m_aPawnData.controltype);
            EnemyControl newEnemy = tempcontrol as EnemyControl;

            newEnemy.AttachPawn(temp_pawn, aEnemyPath.m_aPawnData.m_astrMolude);

            newEnemy.Init(aEnemyPath.m_aPawnData.m_nSN, T_PlayerType.E_Enemy, T_Camp.E_monster);

            newEnemy.ltSkillData = new List<SkillData>();
            // Enemies start with only the stage 1 skill.
            SkillData skillBase = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_SkillBase, strSkill1);
            newEnemy.ltSkillData.Add(skillBase);

            Singleton<PlayerManager>.Instance.AddControlBase(newEnemy);
            newEnemy.nEnemyType = aEnemyPath.nType;
            newEnemy.nWaveCount = aEnemyPath.nWaveCount;

            // 1 HP and attack 10, so every hit kills.
            newEnemy.m_aPlayerData.BaseMaxHP = 1;
            newEnemy.m_aPlayerData.CurHP = 1;

            newEnemy.m_aPlayerData.BaseAttack = 10;
            AIShenjianshouCom aishenjianshou = newEnemy.m_aAICom as AIShenjianshouCom;

            // Left enemies join the player's camp and right ones stay monsters. In both cases the
            // AI picks the actual start position, overriding vPos.
            if (newEnemy.nWaveCount < nAllLeftCount - 1)   //左边的怪，到达右边之后会变成另一伙的；
            {
                aishenjianshou.bLeft = true;
                newEnemy.m_eCamp = T_Camp.E_PlayerTeam;
                obj_pawn.transform.position = aishenjianshou.GetRandomPos();
            }
            else
            {
                aishenjianshou.bLeft = false;
                newEnemy.m_eCamp = T_Camp.E_monster;
                obj_pawn.transform.position = aishenjianshou.GetRandomPos();
            }
            // The temporary pickup size is zeroed and the base value set to 1.
            newEnemy.m_aPlayerData.SetTempAttributeByType(T_BaseCharacterAttribute.E_AutoPickupSize, 0);//设置吸附距离
            newEnemy.m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.E_AutoPickupSize] = 1;//设置吸附距离
           
            return newEnemy;
        }


        public override void DoAfterRealSpawnEnemy(EnemyControl com)
        {
        }

        public override void Release()
        {
            // Undoes the pause and the fixed camera set in StartGame.
            if (null != m_aSceneLogic.m_aSceneControl)
            {
                m_aSceneLogic.m_aSceneControl.SetPause(false);
            }
            if (null != m_aSceneLogic)
            {
                m_aSceneLogic.ResetCamera();
            }

            base.Release();
        }
    }
}
