/*
 * Base for time-limited rooms. Init reads the time limit and defeat rule, fills the countdown,
 * pauses and shows the rules; StartGame refills the countdown and Tick drains it, calling
 * OnTimeEndFun once at zero. For caravan and breathing-room types, SecondTick doubles wave spawn
 * counts once half the time is gone. In endless parent rooms those types also double new enemies'
 * HP and attack. Victory and defeat block each other through bVeictyJieSuan and bDefeatedJieSuan.
 * Each one ends the game, reports to the parent scene manager and sends a statistics event.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix
{
    //商队  呼吸  力量
    public class HotFixIimitedTimeSceneManagerBase : HotFixMySceneManager
    {
        /// <summary>
        /// Set in Init by casting m_aCopeSceneData to the limited-time room data.
        /// </summary>
        protected IimitedTimeCopeScene m_aIimitedTimeCopeScene;

        protected BuffDataRealBase m_aDeBuff;

        /// <summary>
        /// Room time limit in seconds, taken from fIimiedTime in Init. At zero or below, the
        /// time-out in Tick never fires.
        /// </summary>
        protected float m_fAllIimitedTime = 60;

        /// <summary>
        /// Remaining time. It counts down from m_fAllIimitedTime and keeps falling below zero until
        /// the game ends.
        /// </summary>
        public float m_fCurTime = 0;

        /// <summary>
        /// Set once time runs out or a subclass ends the room by time. It blocks a second time-out
        /// and stops CheckNeedUp in SecondTick.
        /// </summary>
        protected bool bTimeEnd = false;

        /// <summary>
        /// When true, running out of time is a loss even if the player is alive.
        /// </summary>
        protected bool bTimeOverDefeated = false;
        /// <summary>
        /// Extra countdown used by subclasses; this class never changes it.
        /// </summary>
        public float m_fSpTime;

        /// <summary>
        /// Multiplier for wave sizes and, in endless rooms, enemy stats. It starts at 1, and
        /// CheckNeedUp raises it only while it is still 1.
        /// </summary>
        protected int nState = 1;
        protected List<int> ltStateCount = new List<int>();

        public HotFixIimitedTimeSceneManagerBase(HotFixMainGameSceneLogicInterface _MainGameSceneLogic) :
            base(_MainGameSceneLogic)
        {
            m_eSceneManagerType = HotFixSceneManagerType.E_IimitedTime;
        }

        public override void Tick(float deltaTime)
        {
            if (!CanTick())
            {
                return;
            }

            // The parent Tick runs even after the game ends; only the countdown below stops.
            base.Tick(deltaTime);

            if (m_bGameEnd)
                return;
            m_fCurTime -= deltaTime;
            if (m_fAllIimitedTime > 0 && bTimeEnd == false
                                      && m_fCurTime <= 0)
            {
                bTimeEnd = true;
                OnTimeEndFun();
            }
        }

        public override void SecondTick()
        {
            if (!bTimeEnd)
            {
                CheckNeedUp();
            }
        }

        public override void Init(CopeSceneData aCopeSceneData)
        {
            base.Init(aCopeSceneData);
            ltStateCount.Add(20);
            ltStateCount.Add(40);

            m_aIimitedTimeCopeScene = m_aCopeSceneData as IimitedTimeCopeScene;
            m_fAllIimitedTime = m_aIimitedTimeCopeScene.fIimiedTime;
            bTimeOverDefeated = m_aIimitedTimeCopeScene.bDefeated;

            // A nonzero nSceneSN replaces the global monster set that GetNextSceneDataMonester
            // reads; 0 keeps the current set.
            if (m_aIimitedTimeCopeScene.nSceneSN != 0)
            {
                PublicConst.m_nCurSceneLinkMonsterSN = m_aIimitedTimeCopeScene.nSceneSN;
            }

            m_fCurTime = m_fAllIimitedTime;
            // The room starts paused with the rules shown, and StartGame refills the countdown
            // when play actually begins.
            SetPause(true);
            ShowRuleMsg();
        }

        protected virtual void CheckNeedUp()
        {
            // Example: with a 60 s limit, the scale-up happens on the first SecondTick after
            // m_fCurTime drops to 30 or below.
            if (nState == 1 && bScaleUpByTime()) 
            {
                if (m_fCurTime <= m_fAllIimitedTime / 2)
                {
                    SetScaleUp();
                }
            }
        }

        protected void SetScaleUp()
        { 
            nState ++;
        }

        protected virtual bool bScaleUpByTime()
        {
            // Only the caravan and breathing-room types scale up over time.
            if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.E_ShangDui ||
                m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.E_BreatheRoom)
                {
                    return true;
                }
            else
                return false;
        }

        protected virtual void ClearTime()
        {
            m_fCurTime = m_fAllIimitedTime;
        }

        protected override void StartGame()
        {
            base.StartGame();
            ClearTime();

            if (bScaleUpByTime())
            {
                // The start sound plays only for the room types that scale up over time.
                Singleton<AudioManager>.Instance.PlaySound("Assets/Art/pgbundle/Prefer/Sound/Sound_battle/package_sound_battle_randomroom/mdjifeng.prefab");
            }
        }

        protected override int GetSpawnCountOnTick()
        {
            // Returns a fixed 5 for every wave.
            return 5;
        }

        public override void OnDelEnemyWave(int nID)
        {
            // This only lowers the live count; waves are not advanced here, unlike the overrides
            // in HotFixTwoBossSceneManager and HotFixSiShenSceneManager.
            nEnemyWaveCount--;
        }

        protected override void SpawnEnemy()
        {
            if (m_bGameEnd) return;
            // New paths are appended after any that have not spawned yet, and reading restarts at
            // index 0.
            ltPrePath.AddRange(GetSpawnEnemyPath());
            nPrePathIndex = 0;
            if (m_aSceneData.bEnemyWaweByTime)
            {
                // Past the last wave, the index is clamped to the last wave before
                // GetNextEnemyWave. For example, with 3 waves an index of 5 becomes 2.
                if (!(m_aSceneData.ltEnemyWave.Count > nEnemyWaveIndex))
                {
                    nEnemyWaveIndex = m_aSceneData.ltEnemyWave.Count - 1;
                }

                GetNextEnemyWave();
            }
        }

        protected override List<HotFixEnemyPath> GetSpawnEnemyPath()
        {
            List<HotFixEnemyPath> ltEnemyPath = new List<HotFixEnemyPath>();


            int nMin = m_aCurEnemyWave.nMinCount;
            int nMax = m_aCurEnemyWave.nMaxCount;
            if (bScaleUpByTime())
            {
                if (nState > 1)
                {
                    // Example: a wave of 3–6 enemies at nState 2 becomes 6–12.
                    nMin = nMin * nState;
                    nMax = nMax * nState;
                }
            }

            ltEnemyPath.AddRange(GetWaveEnemyPath(0,
                nMin,
                nMax));
            // Any positive bHasBoss adds exactly one boss path.
            if (m_aCurEnemyWave.bHasBoss > 0)
            {
                ltEnemyPath.Add(GetOneMonsterPath(arrBossPath
                    , (int) T_EMonsterType.E_BuildBoss
                    , 0
                    , true));
            }

            return ltEnemyPath;
        }

        protected override void GetNextSceneDataMonester()
        {
            // Picks one random normal monster, plus one elite and one boss when those lists are
            // non-empty, from the set named by PublicConst.m_nCurSceneLinkMonsterSN. Each path
            // list is rebuilt, so earlier picks do not carry over.
            aSceneLinkMonster =
                Singleton<GameRunTimeData>.Instance.GetSceneLinkMonsterBySN(PublicConst.m_nCurSceneLinkMonsterSN);


            if (aSceneLinkMonster == null)
            {
                MyLog.LogError("没有这个SN的SceneLinkMonster数据 " + PublicConst.m_nCurSceneLinkMonsterSN);
                // When the data is missing, the path lists keep their previous contents.
                return;
            }

            int nSpawnPuTongIndex = UnityEngine.Random.Range(0, aSceneLinkMonster.ltPuTong.Count);
            arrPuTongPath = new List<int>();
            arrPuTongPath.Add(aSceneLinkMonster.ltPuTong[nSpawnPuTongIndex]);

            arrJinyingPath = new List<int>();
            if (aSceneLinkMonster.ltJingYin != null && aSceneLinkMonster.ltJingYin.Count > 0)
            {
                nSpawnPuTongIndex = UnityEngine.Random.Range(0, aSceneLinkMonster.ltJingYin.Count);
                arrJinyingPath.Add(aSceneLinkMonster.ltJingYin[nSpawnPuTongIndex]);
            }

            arrBossPath = new List<int>();
            if (aSceneLinkMonster.ltBoss != null && aSceneLinkMonster.ltBoss.Count > 0)
            {
                nSpawnPuTongIndex = UnityEngine.Random.Range(0, aSceneLinkMonster.ltBoss.Count);
                arrBossPath.Add(aSceneLinkMonster.ltBoss[nSpawnPuTongIndex]);
            }
        }

        protected virtual void OnTimeEndFun()
        {
            // A time-out is a loss if the room says so or the player is dead; otherwise surviving
            // to the end is a win.
            if (bTimeOverDefeated)
            {
                CallCopeSceneDefeated();
            }
            else
            {
                if (Singleton<PlayerManager>.Instance.PlayerControlCom.bDie)
                {
                    CallCopeSceneDefeated();
                }
                else
                {
                    CallCopeSceneVeicty();
                }
            }
        }

        protected virtual void TalkToChangeScene()
        {
            CallCopeSceneVeicty();
        }

        protected virtual void CallCopeSceneVeicty()
        {
            MyLog.Log("IimitedTimeSceneManagerBase CallCopeSceneVeicty", PublicConst.m_eCurSubSceneType,
                "bDefeatedJieSuan", bDefeatedJieSuan);
            // A defeat already settled blocks a later victory, and CallCopeSceneDefeated does the
            // same in reverse, so only one result is reported.
            if (bDefeatedJieSuan)
                return;

            bVeictyJieSuan = true;
            GameEndFun();
            // Victory also clears pending spawns, other controls and bullets; the defeat path does
            // not call ClearMonster.
            ClearMonster();

            m_aParentSceneManagerBase.OnCopeSceneVeicty();
            Dictionary<string, object> eventValues = new Dictionary<string, object>();
            eventValues.Add("SpecialRoomSn", m_aIimitedTimeCopeScene.m_nSN);
            eventValues.Add("SpecialRoomName", Singleton<GameRunTimeData>.Instance.GetLanguageData(m_aIimitedTimeCopeScene.nShowNameID));
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_SpecialRoomWin", eventValues);
        }

        protected virtual void CallCopeSceneDefeated()
        {
            if (bVeictyJieSuan)
                return;

            bDefeatedJieSuan = true;
            GameEndFun();
            m_aParentSceneManagerBase.OnCopeSceneDefeated();
            Dictionary<string, object> eventValues = new Dictionary<string, object>();
            eventValues.Add("SpecialRoomSn", m_aIimitedTimeCopeScene.m_nSN);
            eventValues.Add("SpecialRoomName", Singleton<GameRunTimeData>.Instance.GetLanguageData(m_aIimitedTimeCopeScene.nShowNameID));
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_SpecialRoomLose", eventValues);
        }

        protected void ClearMonster()
        {
            // Setting bSceneDataOver and emptying both pending lists keeps further spawns from
            // being queued.
            bSceneDataOver = true;
            ltPrePath.Clear();
            ltDoSpawnEnemyAgs.Clear();
            Singleton<PlayerManager>.Instance.DelOtherControl();
            Singleton<PlayerManager>.Instance.DelBullet();
        }

        public override void OnVicetyFun()
        {
            // With an active challenge, the parent flow handles victory. Otherwise this ends the
            // game, rolls a skill reward and shows the reward UI.
            if (Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData != null)
            {
                base.OnVicetyFun();
                return;
            }
            GameEndFun();
            RandomSkill();
            ShowRewardUI(null);
        }

        public override bool OnDefeatedFun()
        {
            GameEndFun();
            // Pauses before handing over to the base defeat handling, whose result is returned.
            SetPause(true);
            return base.OnDefeatedFun();
        }

        public override void DoAfterRealSpawnEnemy(EnemyControl com)
        {
            // The check uses the parent scene's room type, not this room's. Example: at nState 2,
            // an enemy with 100 HP and 10 attack after the endless adjustments ends with 200 max
            // and current HP and 20 attack.
            if (m_aParentSceneManagerBase.m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.E_WujinRoom)
            {
                m_aParentSceneManagerBase.RealWuJinDoAfterRealSpawnEnemy(com);
                if (bScaleUpByTime())
                {
                    if (nState > 1)
                    { 
                        com.m_aPlayerData.BaseMaxHP = com.m_aPlayerData.BaseMaxHP * nState;
                        com.m_aPlayerData.CurHP = com.m_aPlayerData.BaseMaxHP;
                         com.m_aPlayerData.BaseAttack = com.m_aPlayerData.BaseAttack * nState;
                    }
                }
            }
            else
            {
                base.DoAfterRealSpawnEnemy(com);
            }

        }

        public void GetDefeatedDeBuff()
        {
            // Picks one debuff at random from the endless debuff list; the int Range excludes its
            // upper bound.
            int nRandom = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.ltRealWuJinDeBuff.Count);

            m_aDeBuff = Singleton<GameRunTimeData>.Instance.ltRealWuJinDeBuff[nRandom];
        }
    }
}
