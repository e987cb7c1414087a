/*
 * Runs one combat scene: it takes enemy waves from SceneData, spawns their enemies a few at a
 * time, counts the wave enemies still alive or pending, and when the last wave or boss is gone it
 * runs the victory chain. That chain goes through a portal, item pickup and a random buff offer,
 * then on to the next layer or the final reward. After Init and GetNextSceneData, Tick must be
 * called every frame. It waits out each wave's WaitTime, fills ltPrePath through SpawnEnemy, and
 * SpawnTick moves entries from ltPrePath to ltDoSpawnEnemyAgs and from there to live EnemyControl
 * objects. Enemy deaths come back through OnDelEnemyWave, which may roll reinforcements and, once
 * nothing is alive or pending, moves to the next wave; running out of waves calls OnBossDie. The
 * bVeictyJieSuan and bDefeatedJieSuan flags keep victory and defeat from both running, and results
 * are either saved locally or sent to the server as protobuf messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotFix
{
    public partial class HotFixMySceneManager
    {
        /// <summary>
        /// Owning scene manager. It supplies the endless layer index, the current level data, item
        /// spawning, monster scale-up and the final victory or defeat calls, so it must be set
        /// before any wave spawns.
        /// </summary>
        public HotFixParentSceneManagerBase m_aParentSceneManagerBase = null;
        /// <summary>
        /// Timer that runs delayed callbacks such as DelayCreatePortal and DelayDoBossDieAction. It
        /// only advances inside Tick, so pausing the scene also freezes these callbacks.
        /// </summary>
        protected DelayTime m_aDelayTime = new DelayTime();
        /// <summary>
        /// Scene logic that created this manager. It provides scene control, map generation, UI and
        /// the bPuse flag that the skill and buff offers set.
        /// </summary>
        protected HotFixMainGameSceneLogicInterface m_aSceneLogic;
        /// <summary>
        /// Logs every change, so the moment the game-end state flips shows up in the log.
        /// </summary>
        public bool m_bGameEnd
        {
            get
            {
                return _bGameEnd;
            }

            set
            {
                _bGameEnd = value;
                MyLog.Log("_bGameEnd " + _bGameEnd);
            }
        }

        public HotFixSceneManagerType m_eSceneManagerType = HotFixSceneManagerType.E_Normal;
        public SceneData m_aSceneData;
        /// <summary>
        /// Index of the next entry in m_aSceneData.ltEnemyWave. GetNextEnemyWave reads it and then
        /// increments it, so after the first wave is taken it is 1.
        /// </summary>
        protected int nEnemyWaveIndex = 0;
        /// <summary>
        /// Seconds spent waiting on the current wave. It is compared against the wave's WaitTime
        /// and reset to 0 whenever a new wave is taken.
        /// </summary>
        protected float fEnemyWaveWaitTime = 0;
        /// <summary>
        /// Set once the current wave's enemies have been queued, so Tick calls SpawnEnemy only once
        /// per wave.
        /// </summary>
        protected bool bEnemyWaveSpawn = false;
        protected CopeSceneData m_aCopeSceneData;
        protected EnemyWave m_aCurEnemyWave;
        /// <summary>
        /// Enemies chosen for spawning but not yet placed. SpawnTick takes them from the front, a
        /// few per 0.2 seconds.
        /// </summary>
        protected List<HotFixEnemyPath> ltPrePath = new List<HotFixEnemyPath>();
        /// <summary>
        /// Enemies whose position and spawn effect are already set. Each waits for its fTime
        /// countdown to reach zero before DoRealSpawnEnemy creates it.
        /// </summary>
        protected List<HotFixDoSpawnEnemyAgs> ltDoSpawnEnemyAgs = new List<HotFixDoSpawnEnemyAgs>();
        /// <summary>
        /// Scratch list of finished entries. Entries are removed after the loop over
        /// ltDoSpawnEnemyAgs so that the list is not changed while it is being walked.
        /// </summary>
        private List<HotFixDoSpawnEnemyAgs> ltdel = new List<HotFixDoSpawnEnemyAgs>();
        /// <summary>
        /// Running index given to each pre-spawned enemy. SpawnEnemy resets it to 0 for every new
        /// wave.
        /// </summary>
        protected int nPrePathIndex = 0;
        protected int nEnemyWaveCount = 0;
        /// <summary>
        /// Countdown to the next batch of pre-spawns. It keeps going negative while the queue is
        /// empty, so the first entries of a new wave are handled on the next tick.
        /// </summary>
        protected float fInvTime = 0;
        /// <summary>
        /// True once the scene is won. SpawnTick and OnMonsterDieSpaw then do nothing, so no more
        /// enemies appear after victory.
        /// </summary>
        protected bool bSceneDataOver = false;

        /// <summary>
        /// Unlocked normal (0), elite (1) and boss (2) pawn SNs for the current SceneLinkMonster.
        /// They stay null until GetNextSceneDataMonester finds the data.
        /// </summary>
        protected List<int> arrPuTongPath;
        protected List<int> arrJinyingPath;
        protected List<int> arrBossPath;

        protected bool m_bPause = false;

        private string strSpeiceEnemyTips = "";

        /// <summary>
        /// Inner and outer radius for random spawn positions around the player. Init overwrites the
        /// defaults 5 and 15 from config.
        /// </summary>
        protected int nStartSpawnR = 5;
        protected int nEndSpawnR = 15;
        /// <summary>
        /// SceneLinkMonster found by GetNextSceneDataMonester. SetMonsterValue reads it to multiply
        /// the attributes of non-boss enemies.
        /// </summary>
        protected SceneLinkMonster aSceneLinkMonster;

        /// <summary>
        /// Counts normal buff offers made through GetRandomBuff. The skill-offer methods reset it
        /// to 0.
        /// </summary>
        private int nNormalSkillCount = 0;
        /// <summary>
        /// Fixed spawn points for the current map. GotoNextScene fills them and DoPreSpawnEnemy
        /// chooses among them at random.
        /// </summary>
        private List<Vector2> ltSpawnFixPos = new List<Vector2>();


        /// <summary>
        /// Stores the scene logic and marks the manager as the normal type. The wave and monster
        /// data only arrive later through Init and GetNextSceneData.
        /// </summary>
        public HotFixMySceneManager(HotFixMainGameSceneLogicInterface _MainGameSceneLogic)
        {
            m_aSceneLogic = _MainGameSceneLogic;
            m_eSceneManagerType = HotFixSceneManagerType.E_Normal;
        }

        /// <summary>
        /// Must run before GetNextSceneData and Tick. It keeps the cope scene data, subscribes to
        /// the spawn and talk-button commands, and loads the spawn radii from config.
        /// </summary>
        public virtual void Init(CopeSceneData aCopeSceneData)
        {
            m_aCopeSceneData = aCopeSceneData;

            AddListener();

            nStartSpawnR = Singleton<GameRunTimeData>.Instance.m_aConfigData.nStartSpawnR;
            nEndSpawnR = Singleton<GameRunTimeData>.Instance.m_aConfigData.nEndSpawnR;
            MyLog.Log("Enter Scene ", m_eSceneManagerType, PublicConst.m_eCurSceneType, PublicConst.m_eCurSubSceneType);
        }

        /// <summary>
        /// Registers OnHandleSpawnSceneEnemy and OnPlayerTalkBtnClick. RemoveListener undoes
        /// exactly these two, so a subclass that overrides one should override the other too.
        /// </summary>
        protected virtual void AddListener()
        {
            Singleton<CommandManager>.Instance.VAddListener(OnHandleSpawnSceneEnemy, CommandType.E_SpawnSceneEnemy);
            Singleton<CommandManager>.Instance.VAddListener(OnPlayerTalkBtnClick, CommandType.E_PlayerTalkBtnClick);
        }

        protected virtual void RemoveListener()
        {
            Singleton<CommandManager>.Instance.VRemoveListener(OnHandleSpawnSceneEnemy, CommandType.E_SpawnSceneEnemy);
            Singleton<CommandManager>.Instance.VRemoveListener(OnPlayerTalkBtnClick, CommandType.E_PlayerTalkBtnClick);
        }

        /// <summary>
        /// Unsubscribes first so that no command arrives after the data is nulled. It then resets
        /// the wave state and destroys a portal that is still standing.
        /// </summary>
        public virtual void Release()
        {
            RemoveListener();
            m_aCopeSceneData = null;
            m_aSceneData = null;
            nEnemyWaveIndex = 0;
            fEnemyWaveWaitTime = 0;
            bEnemyWaveSpawn = false;
            m_aCurEnemyWave = null;
            nEnemyWaveCount = 0;
            if (null != m_aPortal)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_aPortal.transform);
                m_aPortal = null;
            }
        }

        protected bool CanTick()
        {
            if (m_bPause) return false;
            return true;
        }

        /// <summary>
        /// Order of work in each frame: count down the wait before the current wave, queue its
        /// enemies once, push the spawn queues forward, then run the delayed callbacks. While
        /// paused, none of this runs.
        /// </summary>
        public virtual void Tick(float deltaTime)
        {
            if (!CanTick()) return;

            // With WaitTime 2 and 60 frames per second, the wave spawns on the frame where the
            // summed deltaTime first reaches 2, roughly frame 120.
            if (null != m_aCurEnemyWave && !bEnemyWaveSpawn)
            {
                fEnemyWaveWaitTime += deltaTime;
                if (fEnemyWaveWaitTime >= m_aCurEnemyWave.WaitTime)
                {
                    bEnemyWaveSpawn = true;
                    SpawnEnemy();
                }
            }
            SpawnTick(deltaTime);

            if (null != m_aDelayTime)
            {
                m_aDelayTime.Tick(deltaTime);
            }
        }


        public virtual void SecondTick()
        {

        }

        /// <summary>
        /// Number of queued enemies pre-spawned per 0.2-second batch. With the base value 1, a
        /// queue of 10 takes about two seconds to empty.
        /// </summary>
        protected virtual int GetSpawnCountOnTick()
        {
            return 1;
        }

        /// <summary>
        /// Moves queued enemies through two steps. First they are taken from ltPrePath, given a
        /// position and a spawn effect, and added to ltDoSpawnEnemyAgs. Then each pending entry
        /// counts down its fTime and is turned into a live enemy when the count reaches zero.
        /// </summary>
        private void SpawnTick(float deltaTime)
        {
            if (bSceneDataOver) return;

            fInvTime -= deltaTime;
            var nCount = GetSpawnCountOnTick();
            if (ltPrePath.Count > 0 && fInvTime <= 0)
            {
                fInvTime = 0.2f;
                for (var i = 0; i < nCount; i++)
                {
                    // The queue can run out partway through a batch when fewer than nCount enemies
                    // are left.
                    if (ltPrePath.Count <= 0)
                    {
                        break;
                    }
                    var aEnemyPath = ltPrePath[0];
                    ltPrePath.Remove(aEnemyPath);
                    DoPreSpawnEnemy(aEnemyPath, nPrePathIndex);
                    nPrePathIndex++;
                }
            }

            // Entries are collected in ltdel and removed after the loop, because removing them
            // inside the indexed loop would skip elements.
            ltdel.Clear();
            for (int i = 0, nMax = ltDoSpawnEnemyAgs.Count; i < nMax; i++)
            {
                var aEnemyPathAgs = ltDoSpawnEnemyAgs[i];
                aEnemyPathAgs.fTime -= deltaTime;
                if (aEnemyPathAgs.fTime <= 0)
                {
                    DoRealSpawnEnemy(aEnemyPathAgs.aEnemyPath, aEnemyPathAgs.nIndex, aEnemyPathAgs.vPos);
                    ltdel.Add(aEnemyPathAgs);
                }
            }
            for (int i = 0, nMax = ltdel.Count; i < nMax; i++)
            {
                ltDoSpawnEnemyAgs.Remove(ltdel[i]);
            }
        }



        /// <summary>
        /// Chooses where an enemy will appear and plays the spawn effect there, then stores the
        /// choice so SpawnTick can create the enemy later. In Challenge and JustPLay scenes with a
        /// Fixd spawn type, a random fixed point is used; if there are no fixed points, or the
        /// spawn type is not Fixd, the position stays at zero.
        /// </summary>
        protected virtual void DoPreSpawnEnemy(HotFixEnemyPath a, int n)
        {
            var aEnemyPathAgs = new HotFixDoSpawnEnemyAgs();
            var vPos = Vector3.zero;
            if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.Challenge || m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.JustPLay)
            {
                // This local lookup hides the aSceneLinkMonster field, so the spawn type is read
                // fresh from the current SceneLinkMonster SN.
                var aSceneLinkMonster = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SceneLinkMonster>(T_DesignData.SceneLinkMonster, PublicConst.m_nCurSceneLinkMonsterSN);
                if (aSceneLinkMonster != null
                    && aSceneLinkMonster.m_eSpawnType != T_SpawnType.None
                    && aSceneLinkMonster.m_aSpawnTypeData != null)
                {
                    switch (aSceneLinkMonster.m_eSpawnType)
                    {
                        case T_SpawnType.Fixd:
                            {
                                if (ltSpawnFixPos.Count > 0)
                                {
                                    var ind = UnityEngine.Random.Range(0, ltSpawnFixPos.Count);
                                    vPos = ltSpawnFixPos[ind];
                                }
                                break;
                            }
                    }
                }
                else
                {
                    // Without spawn-type data, a random position around the player is taken using
                    // both the inner and the outer radius.
                    vPos = MyTools.GetRandomPosExcept(Singleton<PlayerManager>.Instance.PlayerControlCom.GetPos(), nStartSpawnR, nEndSpawnR);
                }
            }
            else
            {
                // Other scene types pass only the inner radius to the random position helper.
                vPos = MyTools.GetRandomPosExcept(Singleton<PlayerManager>.Instance.PlayerControlCom.GetPos(), nStartSpawnR);
            }
            aEnemyPathAgs.aEnemyPath = a;
            aEnemyPathAgs.nIndex = n;
            aEnemyPathAgs.vPos = vPos;
            DoPlaySpawnEffect(vPos);
            ltDoSpawnEnemyAgs.Add(aEnemyPathAgs);
        }

        /// <summary>
        /// Moves to the next wave in m_aSceneData. When every wave has been used, it clears the
        /// wave state and calls OnBossDie with no real boss, which starts the victory flow without
        /// a portal.
        /// </summary>
        public virtual void GetNextEnemyWave()
        {
            MyLog.Log("SceneManager GetNextEnemyWave", PublicConst.m_eCurSceneType, PublicConst.m_eCurSubSceneType);
            if (m_aSceneData.ltEnemyWave.Count <= nEnemyWaveIndex)
            {
                nEnemyWaveCount = 0;
                m_aCurEnemyWave = null;
                fEnemyWaveWaitTime = 0;
                bEnemyWaveSpawn = false;
                OnBossDie(false, Vector2.zero);
            }
            else
            {
                nEnemyWaveCount = 0;
                m_aCurEnemyWave = m_aSceneData.ltEnemyWave[nEnemyWaveIndex];
                fEnemyWaveWaitTime = 0;
                bEnemyWaveSpawn = false;
                nEnemyWaveIndex++;
            }
        }

        /// <summary>
        /// Puts the wave index back to 0 and empties both spawn queues. GetNextSceneData relies on
        /// this so that the first wave of new scene data starts at index 0.
        /// </summary>
        private void ClearEnemyWavaData()
        {
            nEnemyWaveCount = 0;
            m_aCurEnemyWave = null;
            fEnemyWaveWaitTime = 0;
            bEnemyWaveSpawn = false;
            nEnemyWaveIndex = 0;
            ltPrePath.Clear();
            ltDoSpawnEnemyAgs.Clear();
            nPrePathIndex = 0;
        }

        /// <summary>
        /// Starts a new SceneData. The order matters: game end and both result flags are cleared,
        /// invincibility is turned off explicitly (the flag setters only ever switch it on), the
        /// waves are reset, the first wave is loaded, and the monster pools are rebuilt.
        /// </summary>
        public void GetNextSceneData(SceneData aSceneData)
        {
            m_aSceneData = aSceneData;
            if (m_aSceneLogic.m_aSceneControl != null)
            {
                m_aSceneLogic.m_aSceneControl.SetGameEndFun(false);
            }
            bSceneDataOver = false;
            bVeictyJieSuan = false;
            bDefeatedJieSuan = false;
            SetPlayerInvincible(false);
            ClearEnemyWavaData();
            GetNextEnemyWave();
            GetNextSceneDataMonester();
        }

        protected void SetPlayerInvincible(bool bFlag)
        {
            if (Singleton<PlayerManager>.Instance.PlayerControlCom != null)
            {
                Singleton<PlayerManager>.Instance.PlayerControlCom.SetGuoGuanInvincible(bFlag);
            }
        }

        /// <summary>
        /// Rebuilds the three monster pools from the SceneLinkMonster of the current SN, keeping
        /// only monsters the player has unlocked. If the SN is missing, an error is logged and the
        /// previous pools are kept.
        /// </summary>
        protected virtual void GetNextSceneDataMonester()
        {
            aSceneLinkMonster = Singleton<GameRunTimeData>.Instance.GetSceneLinkMonsterBySN(PublicConst.m_nCurSceneLinkMonsterSN);
            if (aSceneLinkMonster == null)
            {
                MyLog.LogError("没有这个SN的SceneLinkMonster数据 " + PublicConst.m_nCurSceneLinkMonsterSN);
                return;
            }
            arrPuTongPath = GetUnLockMonster(aSceneLinkMonster.ltPuTong);
            arrJinyingPath = GetUnLockMonster(aSceneLinkMonster.ltJingYin);
            arrBossPath = GetUnLockMonster(aSceneLinkMonster.ltBoss);
        }

        /// <summary>
        /// Filters by the unlock check and keeps the input order. An empty input gives an empty
        /// list.
        /// </summary>
        protected List<int> GetUnLockMonster(List<int> lt)
        {
            List<int> ltReault = new List<int>();
            for (int i = 0; i < lt.Count; i++)
            {
                if (Singleton<GameRunTimeData>.Instance.HasUnLockMonstet(lt[i]))
                {
                    ltReault.Add(lt[i]);
                }
            }
            return ltReault;
        }

        /// <summary>
        /// Builds one enemy entry from a random pawn SN in arrPath. nType is cast to T_EnemyType (0
        /// normal, 1 elite, 2 boss in this class), nWave becomes the entry's wave depth, and a null
        /// list gives null.
        /// </summary>
        protected HotFixEnemyPath GetOneMonsterPath(List<int> arrPath, int nType, int nWave, bool bWave)
        {
            if (arrPath == null) return null;
            var ind = UnityEngine.Random.Range(0, arrPath.Count);
            var aEnemyPath = new HotFixEnemyPath();
            aEnemyPath.m_aPawnData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.DesignEnemyPawnData, arrPath[ind]);
            aEnemyPath.nType = (T_EnemyType)nType;
            aEnemyPath.nWaveCount = nWave;
            aEnemyPath.bWave = bWave;
            return aEnemyPath;
        }

        /// <summary>
        /// Reinforcement roll when a wave enemy dies. The chance is fStartRandomEnemy - (nWave - 1)
        /// * fStepSubW. For example, with a start of 0.5 and a step of 0.1, an enemy of depth 1
        /// gives 0.5, depth 3 gives 0.3, and depth 6 or more gives 0 or less, so chains of
        /// reinforcements die out.
        /// </summary>
        protected void OnMonsterDieSpaw(int nWave)
        {
            if (bSceneDataOver) return;
            var f = Singleton<GameRunTimeData>.Instance.m_aConfigData.fStartRandomEnemy - (nWave - 1) * Singleton<GameRunTimeData>.Instance.m_aConfigData.fStepSubW;
            var a = UnityEngine.Random.Range(0, 1f);
            if (a <= f)
            {
                // Reinforcements are created with nWave, which GetWaveEnemyPath raises by one.
                // Each generation therefore rolls against a lower chance than the one before.
                var ltEnemyPath = GetWaveEnemyPath(nWave, m_aCurEnemyWave.nRandomMin, m_aCurEnemyWave.nRandomMax);
                if (ltEnemyPath != null)
                {
                    ltPrePath.AddRange(ltEnemyPath);
                }
            }
        }

        /// <summary>
        /// Builds exactly nCount entries, each from a random pawn SN in arrPath, so repeats are
        /// possible. Zero or a negative count gives an empty list.
        /// </summary>
        protected List<HotFixEnemyPath> GetMonsterPath(int nCount, List<int> arrPath, int nType=0)
        {
            var ltEnemyPath = new List<HotFixEnemyPath>();

            if (nCount > 0)
            {
                while (ltEnemyPath.Count < nCount)
                {
                    var ind = UnityEngine.Random.Range(0, arrPath.Count);
                    var aEnemyPath = new HotFixEnemyPath();
                    aEnemyPath.m_aPawnData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.DesignEnemyPawnData, arrPath[ind]);
                    aEnemyPath.nType =(T_EnemyType)nType;
                    ltEnemyPath.Add(aEnemyPath);
                }
                return ltEnemyPath;
            }
            return ltEnemyPath;
        }

        /// <summary>
        /// Builds the enemy list for the current wave: a random count of normal and elite wave
        /// enemies, one extra normal and one extra elite when the designed map lists them, and a
        /// boss when the rules below call for one.
        /// </summary>
        protected virtual List<HotFixEnemyPath> GetSpawnEnemyPath()
        {
            List<HotFixEnemyPath> arrPath = new List<HotFixEnemyPath>();

            arrPath.AddRange(GetWaveEnemyPath(0, m_aCurEnemyWave.nMinCount, m_aCurEnemyWave.nMaxCount));

            if (null != PublicConst.m_CurDesigneSceneMapData)
            {
                if (PublicConst.m_CurDesigneSceneMapData.ltPuTong != null)
                {
                    HotFixEnemyPath aEnemyPath = GetOneMonsterPath(PublicConst.m_CurDesigneSceneMapData.ltPuTong, 0, 0, true);
                    arrPath.Add(aEnemyPath);
                }
                if (null != PublicConst.m_CurDesigneSceneMapData.ltJingYin)
                {
                    HotFixEnemyPath aEnemyPath = GetOneMonsterPath(PublicConst.m_CurDesigneSceneMapData.ltJingYin, 1, 0, true);
                    arrPath.Add(aEnemyPath);
                }
            }

            // Boss layer test. With BossLayer equal to 5, endless index 4 gives (4 + 1) % 5 == 0,
            // so a boss appears; reaching the level's last layer (nLayer) also forces a boss.
            var bBossLayer = (m_aParentSceneManagerBase.nEndLessIndex + 1) % PublicConst.BossLayer == 0;
            if (m_aParentSceneManagerBase.nEndLessIndex + 1 >= m_aParentSceneManagerBase.m_aCurChuangguanLvData.nLayer)
            {
                bBossLayer = true;
            }

            // Endless scenes use the layer test above, while other scenes use only the wave's own
            // bHasBoss setting.
            if (m_aCopeSceneData.bEndless)
            {
                if (bBossLayer)
                {
                    HotFixEnemyPath aEnemyPath = AddBossEnemy();
                    arrPath.Add(aEnemyPath);
                }
            }
            else
            {
                if (m_aCurEnemyWave.bHasBoss > 0)
                {
                    HotFixEnemyPath aEnemyPath = AddBossEnemy();
                    arrPath.Add(aEnemyPath);
                }
            }
            return arrPath;
        }

        /// <summary>
        /// Picks a random unlocked boss and shows the boss tip before the boss is added to the
        /// queue.
        /// </summary>
        protected HotFixEnemyPath AddBossEnemy()
        {
            HotFixEnemyPath aEnemyPath = GetOneMonsterPath(arrBossPath, 2, 0, true);
            ShowBossTips(aEnemyPath.strPath);
            return aEnemyPath;
        }

        /// <summary>
        /// Random.Range with int arguments leaves out the maximum, so nMin 3 and nMax 6 yields 3, 4
        /// or 5 enemies. If nMin equals nMax, exactly nMin enemies are made, and a result of 0 or
        /// less gives an empty list.
        /// </summary>
        protected List<HotFixEnemyPath> GetWaveEnemyPath(int nWave, int nMin, int nMax)
        {            
            var nNum = UnityEngine.Random.Range(nMin, nMax);
            if (nNum <= 0) return new List<HotFixEnemyPath>();

            List<HotFixEnemyPath> arrPath = new List<HotFixEnemyPath>();
            // The caller's depth is raised by one, so a starting wave (0) produces enemies of
            // depth 1 for OnMonsterDieSpaw.
            nWave += 1;

            for (int i = 0; i < nNum; i++)
            {
                // A weighted roll over the cope scene's normal and elite weights. A result of 0
                // picks from the normal pool and any other result picks from the elite pool.
                var nMonesterType = MyTools.RandomFun(m_aCopeSceneData.m_ltPuTongJingYinW);
                if (nMonesterType == 0)
                {
                    HotFixEnemyPath aEnemyPath = GetOneMonsterPath(arrPuTongPath, 0, nWave, true);
                    arrPath.Add(aEnemyPath);
                }
                else
                {
                    HotFixEnemyPath aEnemyPath = GetOneMonsterPath(arrJinyingPath, 1, nWave, true);
                    arrPath.Add(aEnemyPath);
                }
            }

            return arrPath;
        }

        /// <summary>
        /// Builds one wave enemy of type nType for each SN in arrPath, in order, so duplicates in
        /// the input are kept.
        /// </summary>
        protected List<HotFixEnemyPath> GetMonsterPath(List<int> arrPath, int nType=0)
        {
            var ltEnemyPath = new List<HotFixEnemyPath>();
            for (int i = 0; i < arrPath.Count; i++)
            {
                var aEnemyPath = new HotFixEnemyPath();
                aEnemyPath.nType = (T_EnemyType)nType;
                aEnemyPath.bWave = true;
                aEnemyPath.m_aPawnData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.DesignEnemyPawnData, arrPath[i]);
                ltEnemyPath.Add(aEnemyPath);
            }
            return ltEnemyPath;
        }

        private void ShowSpeiceEnemyTips()
        {
            Cmd_MidTips cmd = new Cmd_MidTips();
            cmd.str = strSpeiceEnemyTips;
            Singleton<CommandManager>.Instance.VQueueCommand(cmd);
        }

        /// <summary>
        /// Replaces anything still queued with the enemies of the current wave and resets the
        /// pre-spawn index. SpawnSpeiceEnemy runs after the wave list is in place.
        /// </summary>
        protected virtual void SpawnEnemy()
        {
            ltPrePath.Clear();
            ltDoSpawnEnemyAgs.Clear();
            ltPrePath.AddRange(GetSpawnEnemyPath());
            SpawnSpeiceEnemy();
            nPrePathIndex = 0;
        }

        /// <summary>
        /// Creates the enemy and announces it. If no wave is active, it returns null, which drops
        /// enemies asked for between waves. Bosses are also registered with PlayerManager, and the
        /// spawn command is triggered rather than queued, with its second argument marking a boss.
        /// </summary>
        protected virtual EnemyControl DoRealSpawnEnemy(HotFixEnemyPath aEnemyPath, int nIndex, Vector3 vPos)
        {
            if (m_aCurEnemyWave == null)
            {
                return null;
            }
            EnemyControl aEnemyControl = SpawnEnemyByEnemyPath(aEnemyPath, vPos);
            aEnemyControl.bEnemyWave = aEnemyPath.bWave;
            aEnemyControl.InitSkill();

            // Enemies marked bWuyu start with spawn invincibility.
            if (aEnemyPath.bWuyu)
            {
                aEnemyControl.SetBronInvincible();
            }

            if (aEnemyPath.nType == T_EnemyType.BOSS)
            {
                aEnemyControl.bIsBoss = true;
                Singleton<PlayerManager>.Instance.AddBossControl(aEnemyControl);
                var cmd = new Cmd_ControllSpawn();
                cmd.SetData(true, true, aEnemyControl, false);
                Singleton<CommandManager>.Instance.VTriggerCommand(cmd);
            }
            else
            {
                var cmd = new Cmd_ControllSpawn();
                cmd.SetData(true, false, aEnemyControl, false);
                Singleton<CommandManager>.Instance.VTriggerCommand(cmd);
            }
            DoAfterRealSpawnEnemy(aEnemyControl);
            return aEnemyControl;
        }

        /// <summary>
        /// Writes the new enemy's data using the current endless layer index; subclasses can
        /// override this to add more setup after a spawn.
        /// </summary>
        public virtual void DoAfterRealSpawnEnemy(EnemyControl com)
        {
            MyTools.WriteEnemyData(com, m_aParentSceneManagerBase.nEndLessIndex);
        }

        /// <summary>
        /// Loads the pawn prefab, places it, attaches a control class chosen by the design data's
        /// control type, and registers the enemy as a computer-controlled enemy. Stats are then set
        /// in order: cope-scene base values by enemy type, SceneLinkMonster multipliers, then the
        /// parent's scale-up.
        /// </summary>
        protected virtual EnemyControl SpawnEnemyByEnemyPath(HotFixEnemyPath aEnemyPath, Vector3 vPos)
        {
            GameObject aGameObject = Singleton<ResouceLoadManager>.Instance.LoadObj(aEnemyPath.m_aPawnData.m_astrMolude);
            if (null == aGameObject) return null;

            var aPawn = aGameObject.GetComponent<Pawn>();

            aGameObject.transform.position = vPos;
            ControlBase aControlBase = MyTools.GetEnemyControlClassByType(aEnemyPath.m_aPawnData.controltype);
            EnemyControl aEnemyControl = aControlBase as EnemyControl;
            aEnemyControl.AttachPawn(aPawn, aEnemyPath.m_aPawnData.m_astrMolude);
            aEnemyControl.Init(aEnemyPath.m_aPawnData.m_nSN, T_PlayerType.E_Computer, T_Camp.E_Enemy);
            Singleton<PlayerManager>.Instance.AddControlBase(aEnemyControl);
            aEnemyControl.nEnemyType = aEnemyPath.nType;
            aEnemyControl.nWaveCount = aEnemyPath.nWaveCount;
            switch ((int)aEnemyPath.nType)
            {
                case 0:
                    SetMonsterValue(aEnemyControl, m_aCopeSceneData.m_ltPuTong);
                    break;
                case 1:
                    SetMonsterValue(aEnemyControl, m_aCopeSceneData.m_ltJinyin);
                    break;
                case 2:
                    SetMonsterValue(aEnemyControl, m_aCopeSceneData.m_ltBoss);
                    break;
            }
            m_aParentSceneManagerBase.SetScaleUpMonsterValue(aEnemyControl, (int)aEnemyPath.nType);

            // Only wave enemies count toward nEnemyWaveCount. OnDelEnemyWave lowers the count
            // again when one is removed.
            if (aEnemyPath.bWave)
            {
                nEnemyWaveCount++;
                aEnemyControl.bEnemyWave = true;
            }
            return aEnemyControl;
        }



        /// <summary>
        /// Marks the game as ended and passes the state to the scene control. GetNextSceneData sets
        /// the scene control back to false for the next scene.
        /// </summary>
        public virtual void GameEndFun()
        {
            m_bGameEnd = true;
            m_aSceneLogic.m_aSceneControl.SetGameEndFun(true);
        }

        /// <summary>
        /// Victory flag. Setting it to true also makes the player invincible, so nothing can kill
        /// the player during the victory sequence; setting it to false leaves invincibility
        /// unchanged.
        /// </summary>
        public bool bVeictyJieSuan
        {
            get
            {
                return _bVeictyJieSuan;
            }

            set
            {
                _bVeictyJieSuan = value;
                if (_bVeictyJieSuan)
                {
                    SetPlayerInvincible(true);
                }
            }
        }

        /// <summary>
        /// Defeat flag. Like the victory flag, setting it to true turns on player invincibility,
        /// and setting it to false does not turn it off.
        /// </summary>
        public bool bDefeatedJieSuan
        {
            get
            {
                return _bDefeatedJieSuan;
            }

            set
            {
                _bDefeatedJieSuan = value;
                if (_bDefeatedJieSuan)
                {
                    SetPlayerInvincible(true);
                }
            }
        }

        /// <summary>
        /// When the victory flow has already started, a player death is only logged. Otherwise the
        /// defeat flag is set, the game is ended and paused, and the parent is told the cope scene
        /// was lost.
        /// </summary>
        public virtual void OnPlayerDie(int nID)
        {
            MyLog.Log("SceneManager OnPlayerDie ", PublicConst.m_eCurSceneType, " SubSceneType = ", PublicConst.m_eCurSubSceneType, "  bVeictyJieSuan = ", bVeictyJieSuan, " bDefeatedJieSuan = ", bDefeatedJieSuan);
            if (bVeictyJieSuan)
            {
                MyLog.LogAlways("在走胜利流程了。出现了玩家死亡");
            }
            else
            {
                bDefeatedJieSuan = true;
                GameEndFun();
                SetPause(true);
                m_aParentSceneManagerBase.OnCopeSceneDefeated();
            }
        }

        bool _bGameEnd = false;
        public bool _bVeictyJieSuan = false;
        public bool _bDefeatedJieSuan = false;

        /// <summary>
        /// First copies each listed base attribute onto the enemy. Then, for non-bosses, each
        /// SceneLinkMonster attribute is multiplied by its factor. For example, a max HP of 100
        /// with a factor of 1.5 becomes 150, and current HP is set to 150 as well so the enemy
        /// starts at full health.
        /// </summary>
        public void SetMonsterValue(EnemyControl aEnemyControl, List<EnemyAttribute> lt)
        {
            if (aEnemyControl != null && lt != null)
            {
                for (var i = 0; i < lt.Count; i++)
                {
                    aEnemyControl.m_aPlayerData.m_mapBaseAttribute[lt[i].m_eType] = lt[i].fValue;
                }
            }
            if (aEnemyControl.nEnemyType != T_EnemyType.BOSS) //boss不进行以下计算
            {
                if (aSceneLinkMonster != null && aSceneLinkMonster.m_ltEnemyAttribute != null)
                {
                    var ltEnemyAttribute = aSceneLinkMonster.m_ltEnemyAttribute;
                    for (var i = 0; i < ltEnemyAttribute.Count; i++)
                    {
                        aEnemyControl.m_aPlayerData.m_mapBaseAttribute[ltEnemyAttribute[i].m_eType] = aEnemyControl.m_aPlayerData.m_mapBaseAttribute[ltEnemyAttribute[i].m_eType] *
                                ltEnemyAttribute[i].fValue;
                        if (ltEnemyAttribute[i].m_eType == T_BaseCharacterAttribute.E_BaseMaxHp)
                        {
                            aEnemyControl.m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.E_Hp] = aEnemyControl.m_aPlayerData.m_mapBaseAttribute[ltEnemyAttribute[i].m_eType];
                        }
                    }
                }
            }
        }

        public void SetMonserValueByConfig(EnemyControl aEnemyControl, List<EnemyAttribute> lt)
        {
        }

        /// <summary>
        /// Starts the victory sequence. It does nothing if the player is dead or the scene type is
        /// Level, Strong or Guide, and stops after clearing the queue if defeat has already begun.
        /// A real boss leads to a portal at the boss position after 0.5 seconds; otherwise items
        /// become active after 1 second, or at once when there are no items.
        /// </summary>
        public virtual void OnBossDie(bool bRealBoss, Vector2 vBossPos)
        {
            if (Singleton<PlayerManager>.Instance.PlayerControlCom.bDie)
            {
                return;
            }

            if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.Level || m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.Strong ||
                m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.Guide)
                return;

            MyLog.Log("SceneManager OnBossDie ", PublicConst.m_eCurSceneType, " SubSceneType = ", PublicConst.m_eCurSubSceneType, "  bVeictyJieSuan = ", bVeictyJieSuan, " bDefeatedJieSuan = ", bDefeatedJieSuan);
            ltPrePath.Clear();
            if (bDefeatedJieSuan) return;
            bVeictyJieSuan = true;
            // Stops all further spawning, including reinforcement rolls, until GetNextSceneData
            // clears this flag.
            bSceneDataOver = true;
            SetPlayerInvincible(true);
            Singleton<PlayerManager>.Instance.DelBullet();
            if (bRealBoss)
            {
                m_vBossPos = vBossPos;
                m_aDelayTime.StartDelayFunction(0.5f, DelayCreatePortal);
            }
            else
            {
                if (Singleton<PlayerManager>.Instance.m_amapItemBase.Count > 0)
                {
                    float f = 1;
                    m_aDelayTime.StartDelayFunction(f, DelaySetItemBaseActive);
                }
                else
                {
                    DelaySetItemBaseActive();
                }
            }
        }

        Vector3 m_vBossPos = Vector3.zero;

        /// <summary>
        /// Runs 0.5 seconds after a real boss dies. It removes the other controls and bullets, then
        /// places the portal where the boss fell.
        /// </summary>
        private void DelayCreatePortal()
        {
            Singleton<PlayerManager>.Instance.DelOtherControl();
            Singleton<PlayerManager>.Instance.DelBullet();
            CreatePortal(m_vBossPos);
        }

        protected GameObject m_aPortal = null;
        /// <summary>
        /// Loads the portal at the boss position with z set to 5. Its trigger box shows the talk
        /// button when entered and hides it when left; without a trigger box, only a log is
        /// written.
        /// </summary>
        private void CreatePortal(Vector2 vPos)
        {

            m_aPortal = Singleton<ResouceLoadManager>.Instance.LoadObj(PublicConst.PortalPath);
            m_aPortal.transform.position = new Vector3(vPos.x, vPos.y, 5);
            var aCenterBox = m_aPortal.GetComponent<TriggerBoxBase>();
            if (null == aCenterBox)
            {
                MyLog.LogAlways("这个场景没有夺旗的区域 " + m_aSceneData.m_nSN);
                return;
            }
            aCenterBox.OnTriggerExitEvent = OnCenterBoxExitEvent;
            aCenterBox.OnTriggerEnterEvent = OnCenterBoxEnterEvent;
        }

        private void OnCenterBoxEnterEvent(Transform obj)
        {
            Cmd_ShowPlayerTalkBtn aCmd_ShowPlayerTalkBtn = new Cmd_ShowPlayerTalkBtn();
            aCmd_ShowPlayerTalkBtn.bShow = true;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowPlayerTalkBtn);
        }

        private void OnCenterBoxExitEvent(Transform obj)
        {
            Cmd_ShowPlayerTalkBtn aCmd_ShowPlayerTalkBtn = new Cmd_ShowPlayerTalkBtn();
            aCmd_ShowPlayerTalkBtn.bShow = false;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowPlayerTalkBtn);
        }

        private bool bClickPlayerTalkBtn = false;
        /// <summary>
        /// The talk button removes the portal. If items are on the ground, they are activated and
        /// the layer ends one second later; otherwise the layer ends at once.
        /// </summary>
        protected virtual void OnPlayerTalkBtnClick(IEngineCommandData cmd)
        {
            if (null != m_aPortal)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_aPortal.transform);
                m_aPortal = null;
            }
            if (Singleton<PlayerManager>.Instance.m_amapItemBase.Count > 0)
            {
                DelaySetItemBaseActive();
            }
            else
            {
                DelayDoBossDieAction();
            }
        }

        /// <summary>
        /// Activates the dropped items, then waits one second before DelayDoBossDieAction. The
        /// portal path and the path with no real boss both end up here.
        /// </summary>
        protected virtual void DelaySetItemBaseActive()
        {
            Singleton<PlayerManager>.Instance.SetItemBaseActive();
            m_aDelayTime.StartDelayFunction(1.0f, DelayDoBossDieAction);
        }

        /// <summary>
        /// Finishes a layer. It clears enemies and bullets and notifies the player. In endless mode
        /// it raises the layer index and either ends the run (JustPLay at 60, Challenge at the
        /// level's nLayer) or offers a random buff using the cope scene's weights. In other modes
        /// it offers a buff while scene data remains, and declares victory when none does.
        /// </summary>
        protected virtual void DelayDoBossDieAction()
        {
            Singleton<PlayerManager>.Instance.DelOtherControl();
            Singleton<PlayerManager>.Instance.DelBullet();
            if (Singleton<PlayerManager>.Instance.PlayerControlCom != null)
            {
                Singleton<PlayerManager>.Instance.PlayerControlCom.OnExiteLayer(m_aParentSceneManagerBase.nEndLessIndex);
            }
            if (m_aCopeSceneData.bEndless)
            {
                m_aParentSceneManagerBase.AddEndLessIndex();
                if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.JustPLay)
                {
                    // A finished JustPLay run first banks the player's collected items through
                    // RandomSkill and saves, and only then queues the victory command.
                    if (m_aParentSceneManagerBase.nEndLessIndex >= 60)
                    {
                        RandomSkill();
                        Singleton<GameData>.Instance.SavePlayerData(true);
                        var cmd = new Cmd_PlayerVictory();
                        cmd.nGoldNum = nGoldNum;
                        Singleton<CommandManager>.Instance.VQueueCommand(cmd);
                        return;
                    }
                }
                else if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.Challenge)
                {
                    if (m_aParentSceneManagerBase.nEndLessIndex >= m_aParentSceneManagerBase.m_aCurChuangguanLvData.nLayer)
                    {
                        m_aParentSceneManagerBase.OnCopeSceneVeicty();
                        return;
                    }
                }
                if (m_aParentSceneManagerBase.nSceneDataIndex >= m_aCopeSceneData.ltSceneDataObj.Count)
                {
                    m_aParentSceneManagerBase.nSceneDataIndex = 5;
                }
                // The four weights are passed in a fixed order to GetRandomBuff, which uses them
                // to weight its random buff choice.
                List<int> ltWeight = new List<int>();
                ltWeight.Add(m_aCopeSceneData.nRandombuffWeight1);
                ltWeight.Add(m_aCopeSceneData.nRandombuffWeight2);
                ltWeight.Add(m_aCopeSceneData.nRandombuffWeight3);
                ltWeight.Add(m_aCopeSceneData.nRandombuffWeight4);
                GetRandomBuff(ltWeight, m_aParentSceneManagerBase.nEndLessIndex);
                m_aSceneLogic.m_aSceneControl.SetAttack(m_aParentSceneManagerBase.nEndLessIndex);
            }
            else
            {
                // nSceneDataIndex is compared with the number of scene data entries. When it has
                // reached that number, there is no next scene and the cope scene is won.
                if (m_aParentSceneManagerBase.nSceneDataIndex < m_aCopeSceneData.ltSceneDataObj.Count)
                {
                    MyLog.Log("DelayDoBossDieAction3333333333333333333");
                    List<int> ltWeight = new List<int>();
                    ltWeight.Add(m_aSceneData.nRandombuffWeight1);
                    ltWeight.Add(m_aSceneData.nRandombuffWeight2);
                    ltWeight.Add(m_aSceneData.nRandombuffWeight3);
                    ltWeight.Add(m_aSceneData.nRandombuffWeight4);
                    GetRandomBuff(ltWeight, m_aParentSceneManagerBase.nSceneDataIndex);
                    m_aSceneLogic.m_aSceneControl.SetAttack(m_aParentSceneManagerBase.nSceneDataIndex);
                }
                else
                {
                    m_aParentSceneManagerBase.OnCopeSceneVeicty();
                }
            }
        }

        /// <summary>
        /// Both paths through the reward logic end in ShowRewardUI, which saves and queues the
        /// result command.
        /// </summary>
        public void CalculateRewardNew(int nIndex)
        {
            List<KeyValue> ltReward = new List<KeyValue>();
            int nRewardSkillCount = 0;
            if (nIndex >= 15)
            {
                nRewardSkillCount = 1;
            }
            if (nIndex >= 30)
            {
                nRewardSkillCount = 3;
            }
            if (nIndex >= 45)
            {
                nRewardSkillCount = 6;
            }

            nRewardSkillCount = 0;

            if (nRewardSkillCount == 0)
            {
                ShowRewardUI(null);
                return;
            }

            int nCount = nRewardSkillCount + 1;
            List<int> ltCanUseSkillSn = MyTools.GetUnLockSkill();
            int fanpaicount = 0;
            while (ltReward.Count < nCount)
            {
                int wNum = MyTools.RandomFun(Singleton<GameRunTimeData>.Instance.m_aConfigData.ltFanPaiW);
                if (fanpaicount == 0) wNum = 0;
                fanpaicount++;
                switch (wNum)
                {
                    case 0:
                        if (ltCanUseSkillSn.Count > 0)
                        {
                            int sindex = UnityEngine.Random.Range(0, ltCanUseSkillSn.Count);
                            KeyValue aKeyValue0 = new KeyValue();
                            aKeyValue0.m_nKey = ltCanUseSkillSn[sindex];
                            aKeyValue0.m_nValue = 1;
                            ltReward.Add(aKeyValue0);
                            ltCanUseSkillSn.Remove(aKeyValue0.m_nKey);
                        }
                        else
                        {
                            KeyValue aKeyValue0 = new KeyValue();
                            aKeyValue0.m_nKey = ItemBase.GoldSN;
                            int gindex = UnityEngine.Random.Range(0, arrGold.Length);
                            aKeyValue0.m_nValue = arrGold[gindex];
                            ltReward.Add(aKeyValue0);
                        }
                        break;
                    case 1:
                        int ndebragsCount = MyTools.GetRandomHeroDebrisCount(1, 1);
                        if (ndebragsCount > 0)
                        {
                            KeyValue aKeyValue1 = new KeyValue();
                            aKeyValue1.m_nKey = 2;
                            aKeyValue1.m_nValue = 1;
                            ltReward.Add(aKeyValue1);
                        }
                        else
                        {
                            KeyValue aKeyValue0 = new KeyValue();
                            aKeyValue0.m_nKey = ItemBase.GoldSN;
                            int gindex = UnityEngine.Random.Range(0, arrGold.Length);
                            aKeyValue0.m_nValue = arrGold[gindex];
                            ltReward.Add(aKeyValue0);
                        }
                        break;
                }
            }

            m_aSceneLogic.OpenGetRewardSkillUI(ltReward, nRewardSkillCount);
        }

        private void CalculateReward(int nIndex)
        {
            var ltSkillSN = MyTools.GetUnLockSkill();
            int nRewardSkillCount = 0;
            if (nIndex >= 20)
            {
                nRewardSkillCount = 1;
            }
            if (nIndex >= 40)
            {
                nRewardSkillCount = 3;
            }
            if (nIndex >= 60)
            {
                nRewardSkillCount = 6;
            }

            var nCount = nRewardSkillCount + 1;
            if (ltSkillSN.Count > 0)
            {
                var ltReawrdSkill = new List<int>();
                if (ltSkillSN.Count <= nCount)
                {
                    for (var i = 0; i < ltSkillSN.Count; i++)
                    {
                        ltReawrdSkill.Add(ltSkillSN[i]);
                    }
                    while (ltReawrdSkill.Count < nCount)
                    {
                        ltReawrdSkill.Add(ltSkillSN[0]);
                    }
                }
                else
                {
                    while (ltReawrdSkill.Count < nCount)
                    {
                        var ind = UnityEngine.Random.Range(0, ltSkillSN.Count);
                        ltReawrdSkill.Add(ltSkillSN[ind]);
                        ltSkillSN.RemoveAt(ind);
                    }
                }
            }
            else
            {
                ShowRewardUI(null);
            }
        }
        /// <summary>
        /// Applies a reward list and shows the result. In Challenge mode the layer reached is
        /// recorded as open. SNs at or above SkillSNStart unlock skills and lower SNs are added as
        /// items, and the data is saved before the defeat or victory command is queued.
        /// </summary>
        public void ShowRewardUI(List<KeyValue> lt)
        {
            if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.Challenge)
            {
                Singleton<GameData>.Instance.SetOpenNormalLayer(m_aParentSceneManagerBase.nEndLessIndex);
            }
            if (lt != null)
            {
                for (int i = 0; i < lt.Count; i++)
                {
                    int gsn = lt[i].m_nKey;
                    if (gsn >= PublicConst.SkillSNStart)
                    {
                        Singleton<GameData>.Instance.AddUnLockSkill(gsn);
                    }
                    else
                    {
                        Singleton<GameData>.Instance.AddItem(gsn, (int)lt[i].m_nValue);
                    }
                }
            }
            Singleton<GameData>.Instance.SavePlayerData(true);
            if (PublicConst.bCopeDefeated)
            {
                var cmd = new Cmd_ShowPlayerDefeat();
                Singleton<CommandManager>.Instance.VQueueCommand(cmd);
            }
            else
            {
                var cmd = new Cmd_PlayerVictory();
                cmd.nGoldNum = nGoldNum;
                Singleton<CommandManager>.Instance.VQueueCommand(cmd);
            }
        }
        public virtual void GetDaluandouRandomSkill()
        {
        }
        public virtual void GetTaFangRandomHero()
        {
        }
        public virtual void GetTaFangRandomBuff()
        {
        }



        /// <summary>
        /// Returns a random skill of the given type that is not already in ltSN, or 0 when every
        /// candidate is excluded. Callers use 0 as the cue to fall back to the Normal type.
        /// </summary>
        public int GetRandomSkillByType(T_Random_SkillType eType, List<int> ltSN)
        {
            int nReturn = 0;
            var arrPath = m_aSceneLogic.GetRandomSkillByType(eType);
            List<int> ltReawrdSkill = new List<int>();
            for (var i = 0; i < arrPath.Count; i++)
            {
                if (!ltSN.Contains(arrPath[i]))
                {
                    ltReawrdSkill.Add(arrPath[i]);
                }
            }
            if (ltReawrdSkill.Count > 0)
            {
                var ind = UnityEngine.Random.Range(0, ltReawrdSkill.Count);
                nReturn= ltReawrdSkill[ind];
            }
            return nReturn;
        }

        /// <summary>
        /// Number of skills offered: 3 while fewer than 20 skill levels are unlocked, and 4 from
        /// then on.
        /// </summary>
        public int GetRandomSkillCount()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.ltUnLoackSkillLv.Count < 20)
            {
                return 3;
            }
            else if (Singleton<GameData>.Instance.m_aSaveData.ltUnLoackSkillLv.Count < 40)
            {
                return 4;
            }
            else if (Singleton<GameData>.Instance.m_aSaveData.ltUnLoackSkillLv.Count < 60)
            {
                return 4;
            }
            else
            {
                return 4;
            }
        }

        protected List<int> ltRandomSkill = new List<int>();
        /// <summary>
        /// Builds a skill-choice offer and pauses the scene logic while it is open. ltGetSkillSN
        /// starts with the skills the player owns and grows with each pick, so no skill is offered
        /// twice or re-offered when already owned. ltPlayerUsedSkillSN keeps a 0 for each empty
        /// slot so slot positions stay aligned.
        /// </summary>
        public virtual void GetNoramlkillNew(int nIndex)
        {
            nNormalSkillCount = 0;
            var cmd = new Cmd_ShowDaLuanDouSelectSkill();
            List<int> ltReawrdSkill = new List<int>();
            if (PublicConst.RandomSkillSN != 0)
            {
                ltReawrdSkill.Add(PublicConst.RandomSkillSN);
            }
            List<int> ltGetSkillSN = new List<int>();
            List<int> ltPlayerUsedSkillSN = new List<int>();//玩家技能组合,根据下标修改顺序
            for (var i = 0; i < Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData.Count; i++)
            {
                if (Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData[i] != null)
                {
                    var nSN = Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData[i].m_nSN;
                    ltPlayerUsedSkillSN.Add(nSN);
                    ltGetSkillSN.Add(nSN);
                }
                else
                {
                    ltPlayerUsedSkillSN.Add(0);
                }
            }

            List<int> ltNormalSN = m_aSceneLogic.GetRandomNormalSkill();

            var nShowSkillCount = GetRandomSkillCount();

            // For index 0 the offer uses distinct random types from Attack up to but not including
            // Normal, falling back to Normal when a type has nothing left. Here the preset
            // RandomSkillSN counts toward the total; in the other branch nShowSkillCount skills
            // are added on top of it.
            if (nIndex == 0)
            {
                var ltTemSN = new List<int>();
                while (ltReawrdSkill.Count < nShowSkillCount)
                {
                    var ns = UnityEngine.Random.Range((int)T_Random_SkillType.Attack, (int)T_Random_SkillType.Normal);
                    if (ltTemSN.Contains(ns))
                    {
                        continue;
                    }
                    ltTemSN.Add(ns);
                    var nNewSN = GetRandomSkillByType((T_Random_SkillType)ns, ltGetSkillSN);
                    if (nNewSN == 0)
                    {
                        nNewSN = GetRandomSkillByType(T_Random_SkillType.Normal, ltGetSkillSN);
                    }
                    ltReawrdSkill.Add(nNewSN);
                    ltGetSkillSN.Add(nNewSN);
                }
            }
            else
            {
                for (var i = 0; i < nShowSkillCount; i++)
                {
                    // Fixed slot roles: slot 0 uses the current PublicConst skill type, slot 1
                    // uses Fireball, and slots 2 to 4 use Normal. Each falls back to Normal or
                    // takes 0 when nothing is left.
                    switch (i)
                    {
                        case 0:
                            var nNewSN = GetRandomSkillByType(PublicConst.eRandomSkillType, ltGetSkillSN);
                            if (nNewSN == 0)
                            {
                                nNewSN = GetRandomSkillByType(T_Random_SkillType.Normal, ltGetSkillSN);
                            }
                            ltReawrdSkill.Add(nNewSN);
                            ltGetSkillSN.Add(nNewSN);
                            break;
                        case 1:
                            var nNewSN2 = GetRandomSkillByType(T_Random_SkillType.Fireball, ltGetSkillSN);
                            if (nNewSN2==0)
                            {    
                                nNewSN2 = GetRandomSkillByType(T_Random_SkillType.Normal, ltGetSkillSN);
                            }
                            ltReawrdSkill.Add(nNewSN2);
                            ltGetSkillSN.Add(nNewSN2);
                            break;
                        case 2:
                        case 3:
                        case 4:
                            var nNewSN3 = GetRandomSkillByType(T_Random_SkillType.Normal, ltGetSkillSN);
                            ltReawrdSkill.Add(nNewSN3);
                            ltGetSkillSN.Add(nNewSN3);
                            break;
                    }
                }
            }

            cmd.ltCurSkillData = ltPlayerUsedSkillSN;

            cmd.ltSkillData = ltReawrdSkill;
            cmd.bKill = false;
            cmd.bGodSkill = false;
            cmd.bNormalSkill = true;
            cmd.nIndex = nIndex;
            
            Singleton<CommandManager>.Instance.VQueueCommand(cmd);
            m_aSceneLogic.bPuse = true;
        }

        /// <summary>
        /// Offers three distinct normal skills the player does not hold, with any preset
        /// RandomSkillSN counted among the three. Slot 0 is skipped when the owned skills are
        /// collected.
        /// </summary>
        public virtual void GetNoramlkill(int nIndex)
        {
            nNormalSkillCount = 0;
            var cmd = new Cmd_ShowDaLuanDouSelectSkill();
            List<int> ltReawrdSkill = new List<int>();
            if (PublicConst.RandomSkillSN != 0)
            {
                ltReawrdSkill.Add(PublicConst.RandomSkillSN);
            }
            List<int> ltCurSkillSN = new List<int>();
            for (var i = 1; i < Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData.Count; i++)
            {
                if (Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData[i] != null)
                {
                    ltCurSkillSN.Add(Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData[i].m_nSN);
                }
                else
                {
                    ltCurSkillSN.Add(0);
                }
            }

            var ltNormalSN = m_aSceneLogic.GetRandomNormalSkill();

            while (ltReawrdSkill.Count < 3)
            {
                var ind = UnityEngine.Random.Range(0, ltNormalSN.Count);
                if (!ltReawrdSkill.Contains(ltNormalSN[ind]) && !ltCurSkillSN.Contains(ltNormalSN[ind]))
                {
                    ltReawrdSkill.Add(ltNormalSN[ind]);
                }
            }

            cmd.ltCurSkillData = ltCurSkillSN;

            cmd.ltSkillData = ltReawrdSkill;
            cmd.bKill = false;
            cmd.bGodSkill = false;
            cmd.bNormalSkill = true;
            cmd.nIndex = nIndex;
            Singleton<CommandManager>.Instance.VQueueCommand(cmd);
            m_aSceneLogic.bPuse = true;
        }

        /// <summary>
        /// Offers three distinct god skills picked at random from the runtime list. Unlike the
        /// normal offer, skills the player already holds are not filtered out.
        /// </summary>
        public virtual void GetGodSkill(int nIndex)
        {
            var cmd = new Cmd_ShowDaLuanDouSelectSkill();
            List<int> ltReawrdSkill = new List<int>();

            List<int> ltCurSkillSN = new List<int>();
            for (var i = 1; i < Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData.Count; i++)
            {
                if (Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData[i] != null)
                {
                    ltCurSkillSN.Add(Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData[i].m_nSN);
                }
                else
                {
                    ltCurSkillSN.Add(0);
                }
            }
            while (ltReawrdSkill.Count < 3)
            {
                var ind = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.RandomGodSkill.Count);
                if (!ltReawrdSkill.Contains(Singleton<GameRunTimeData>.Instance.RandomGodSkill[ind].m_nSN))
                {
                    ltReawrdSkill.Add(Singleton<GameRunTimeData>.Instance.RandomGodSkill[ind].m_nSN);
                }
            }
            cmd.ltCurSkillData = ltCurSkillSN;

            cmd.ltSkillData = ltReawrdSkill;
            cmd.bKill = false;
            cmd.bGodSkill = true;
            cmd.bNormalSkill = false;
            cmd.nIndex = nIndex;
            Singleton<CommandManager>.Instance.VQueueCommand(cmd);
            m_aSceneLogic.bPuse = true;
        }


        /// <summary>
        /// Below 0.3, about a 30% chance, the special-buff offer runs instead and this method
        /// returns. Otherwise a normal buff list weighted by ltWeight is shown with nType 4, and
        /// the scene logic pauses until the player chooses.
        /// </summary>
        public virtual void GetRandomBuff(List<int> ltWeight, int nIndex)
        {
            float k = UnityEngine.Random.Range(0, 1f);
            if (k < 0.3f)
            {
                GetSpBuff(nIndex);
                return;
            }
            nNormalSkillCount++;
            var ltTalentData = Singleton<RandomBuffManager>.Instance.GetRandomBuff(ltWeight,nIndex);

            Cmd_ShowGoToNextScene aCmd_ShowDaLuanDouSelectSkill = new Cmd_ShowGoToNextScene();
            aCmd_ShowDaLuanDouSelectSkill.ltBuffDataBase = null;
            aCmd_ShowDaLuanDouSelectSkill.nType = 4;
            aCmd_ShowDaLuanDouSelectSkill.ltCurRandomBuffData = ltTalentData;
            aCmd_ShowDaLuanDouSelectSkill.nIndex = nIndex;
            aCmd_ShowDaLuanDouSelectSkill.t_CopeSceneType = m_aCopeSceneData.m_eCopeSceneType;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowDaLuanDouSelectSkill);
            m_aSceneLogic.bPuse = true;
        }

        /// <summary>
        /// Picks up to three distinct special buffs, with the preset NeedBuffSN buff first when it
        /// exists. Each pass chooses one of the two groups by weight, keeps the buffs the player is
        /// eligible for (switching to the other group if none are), and tries up to five random
        /// picks to find one not yet chosen. The loop stops after about 1000 passes.
        /// </summary>
        public List<BuffDataRealBase> DoGetSpBuff(int nIndex)
        {
            var ltReawrdSkill = new List<BuffDataRealBase>();
            if (PublicConst.NeedBuffSN != 0)
            {
                var backifData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<BuffDataRealBase>(T_DesignData.E_BuffDataRealBase, PublicConst.NeedBuffSN);
                if (backifData != null)
                    ltReawrdSkill.Add(backifData);
            }
            var ltWeight = Singleton<GameRunTimeData>.Instance.m_aConfigData.ltSpBuffWeight;
            var aPlayerControlCom = Singleton<PlayerManager>.Instance.PlayerControlCom;
            var fall = 0;
            while (ltReawrdSkill.Count < 3)
            {
                if (fall > 1000)
                {
                    break;
                }
                var nType = MyTools.RandomFun(ltWeight);
                ++fall;
                var ltREalSpData = nType == 0 ? Singleton<GameRunTimeData>.Instance.m_ltSpeciaBuffData1 : Singleton<GameRunTimeData>.Instance.m_ltSpeciaBuffData2;
                var ltTempSpData = new List<SpecialBuffData>();
                for (var i = 0; i < ltREalSpData.Count; i++)
                {
                    if (aPlayerControlCom.CheckNeedSpBuff(ltREalSpData[i]))
                    {
                        ltTempSpData.Add(ltREalSpData[i]);
                    }
                }
                if (ltTempSpData.Count == 0)
                {
                    ltREalSpData = nType == 1 ? Singleton<GameRunTimeData>.Instance.m_ltSpeciaBuffData1 : Singleton<GameRunTimeData>.Instance.m_ltSpeciaBuffData2;
                    for (var i = 0; i < ltREalSpData.Count; i++)
                    {
                        if (aPlayerControlCom.CheckNeedSpBuff(ltREalSpData[i]))
                        {
                            ltTempSpData.Add(ltREalSpData[i]);
                        }
                    }
                }
                for (int i = 0; i < 5 && ltTempSpData.Count > 0; i++)
                {
                    var j = UnityEngine.Random.Range(0, ltTempSpData.Count);
                    SpecialBuffData aData = ltTempSpData[j];
                    if (!ltReawrdSkill.Contains(aData))
                    {
                        ltReawrdSkill.Add(aData);
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            MyLog.Log("GetSpBuff ltSN = ", ltReawrdSkill.Count);
            // No buff at all gives null, so GetSpBuff shows nothing. One or two buffs are padded
            // with copies of the first, so a single eligible buff A becomes [A, A, A].
            if (ltReawrdSkill.Count == 0)
            {
                return null;
            }
            while (ltReawrdSkill.Count < 3)
            {
                ltReawrdSkill.Add(ltReawrdSkill[0]);
            }
            return ltReawrdSkill;
        }

        /// <summary>
        /// Queues the special-buff choice with nType 3 and pauses the scene logic. It returns
        /// false, and shows nothing, when no buff could be picked.
        /// </summary>
        public bool GetSpBuff(int nIndex)
        {
            var ltReawrdSkill = DoGetSpBuff(nIndex);
            if (ltReawrdSkill == null) return false;
            Cmd_ShowGoToNextScene aCmd_ShowDaLuanDouSelectSkill = new Cmd_ShowGoToNextScene();
            aCmd_ShowDaLuanDouSelectSkill.ltBuffDataBase = ltReawrdSkill;
            aCmd_ShowDaLuanDouSelectSkill.nIndex = nIndex;
            aCmd_ShowDaLuanDouSelectSkill.nType = 3;
            aCmd_ShowDaLuanDouSelectSkill.ltCurRandomBuffData = null;
            aCmd_ShowDaLuanDouSelectSkill.t_CopeSceneType = m_aCopeSceneData.m_eCopeSceneType;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowDaLuanDouSelectSkill);
            m_aSceneLogic.bPuse = true;
            return true;
        }

        public virtual bool OnSpReward(int nID)
        {
            return false;
        }

        /// <summary>
        /// Called when a wave enemy goes away. It lowers the live count, lets an enemy still found
        /// by ID roll for reinforcements, and loads the next wave once bNoEnemyWave reports that
        /// nothing is alive or waiting.
        /// </summary>
        public virtual void OnDelEnemyWave(int nID)
        {
            nEnemyWaveCount--;
            var aControlBase = Singleton<PlayerManager>.Instance.GetControlBaseByID(nID);
            if (aControlBase != null)
            {
                var aControl = aControlBase as EnemyControl;
                if (null != aControl && aControl.bEnemyWave) OnMonsterDieSpaw(aControl.nWaveCount);
            }

            if (bNoEnemyWave())
            {
                GetNextEnemyWave();
            }
        }

        /// <summary>
        /// Counts queued entries flagged as wave enemies. Only these keep the current wave open.
        /// </summary>
        protected int GetPreEnemyWaveCount()
        {
            if (ltPrePath == null) return 0;
            int nCount = 0;
            for (var i = 0; i < ltPrePath.Count; i++)
            {
                if (ltPrePath[i].bWave)
                {
                    nCount++;
                }
            }
            MyLog.Log("GetPreEnemyWaveCount " + nCount);
            return nCount;
        }
        protected int GetDoSpawnEnemyAgsCount()
        {
            if (ltDoSpawnEnemyAgs == null) return 0;
            int nCount = 0;
            for (var i = 0; i < ltDoSpawnEnemyAgs.Count; i++)
            {
                if (ltDoSpawnEnemyAgs[i].aEnemyPath.bWave)
                {
                    nCount++;
                }
            }
            MyLog.Log("GetDoSpawnEnemyAgsCount " + nCount);
            return nCount;
        }

        /// <summary>
        /// A wave is finished only when no wave enemy is alive, queued or pending. The queues are
        /// then cleared so that leftover entries that are not wave enemies do not spill into the
        /// next wave.
        /// </summary>
        public bool bNoEnemyWave()
        {
            if (Singleton<PlayerManager>.Instance.GetEnemyWaveCount() <= 0 &&
                GetPreEnemyWaveCount() == 0 &&
                GetDoSpawnEnemyAgsCount() == 0)
            {
                ltPrePath.Clear();
                ltDoSpawnEnemyAgs.Clear();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Spawns one wave enemy at once at the position in the command, skipping the pre-spawn
        /// delay. The pawn data is the first design entry whose module path matches strPath, or
        /// null when none matches.
        /// </summary>
        protected void OnHandleSpawnSceneEnemy(IEngineCommandData cmd)
        {
            var aSpawnSceneEnemy = cmd as Cmd_SpawnSceneEnemy;

            var aEnemyPath = new HotFixEnemyPath();
            aEnemyPath.bWave = true;
            aEnemyPath.nWaveCount = aSpawnSceneEnemy.nWaveCount;
            aEnemyPath.nType = (T_EnemyType)aSpawnSceneEnemy.nType;
            aEnemyPath.strPath = aSpawnSceneEnemy.strPath;
            aEnemyPath.m_aPawnData = Singleton<GameRunTimeData>.Instance.GetLtDesignDataBaseByType(T_DesignData.DesignEnemyPawnData).Values.OfType<DesignEnemyPawnData>().FirstOrDefault(a => a.m_astrMolude == aSpawnSceneEnemy.strPath);
            aEnemyPath.bWuyu = aSpawnSceneEnemy.bWuyu;

            DoRealSpawnEnemy(aEnemyPath, 0, aSpawnSceneEnemy.vPos);
        }

        public virtual void SpawnItemByEnemy(int nEnemyType, Vector3 vStartPos, int nBlengID)
        {
            m_aParentSceneManagerBase.SpawnItemByEnemy(nEnemyType, vStartPos, nBlengID);
        }

        protected int nGoldNum = 0;

        /// <summary>
        /// Gold amounts for reward slots. An index is picked uniformly, so each listed amount is
        /// equally likely.
        /// </summary>
        private int[] arrGold = { 1, 2, 6, 7, 8, 9, 11, 16, 18, 22, 55, 57, 66, 68, 88, 98, 99, 100, 101, 110, 112, 119, 120, 121, 123, 128,
        168, 188, 198, 222, 233, 201, 213, 298, 333, 345, 369, 423, 520, 521, 648, 818, 888, 1314, 10000};

        /// <summary>
        /// Moves to the next layer. It rebuilds the map, empties the spawn queues, lets the parent
        /// load the next scene data, then fills the fixed spawn points for the new map. If the
        /// player is already dead at the end, the cope scene is reported as lost before the map
        /// state is saved.
        /// </summary>
        public void GotoNextScene()
        {
            ltSpawnFixPos.Clear();
            RefreshMap();
            ltPrePath.Clear();
            ltDoSpawnEnemyAgs.Clear();
            m_aParentSceneManagerBase.GetNextSceneData();
            if (m_aSceneLogic != null)
            {
                m_aSceneLogic.GetSceneControlRandomSkill(m_aSceneData, m_aParentSceneManagerBase.m_aCurChuangguanLvData);
            }

            var aSceneLinkMonster = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SceneLinkMonster>(T_DesignData.SceneLinkMonster, PublicConst.m_nCurSceneLinkMonsterSN);
            if (null != PublicConst.m_CurDesigneSceneMapData)
            {
                if (aSceneLinkMonster.m_eSpawnType != T_SpawnType.None
                    && aSceneLinkMonster.m_aSpawnTypeData != null)
                {
                    switch (aSceneLinkMonster.m_eSpawnType)
                    {
                        case T_SpawnType.Fixd:
                            {
                                // On designed maps, fixed spawn points come from objects tagged
                                // SceneSpawnPos, each moved 0.7 units down.
                                var allPawn = GameObject.FindGameObjectsWithTag("SceneSpawnPos");
                                if (allPawn == null || allPawn.Length == 0)
                                {
                                    MyLog.LogError("固定点刷怪的固定场景没有怪物刷新点");
                                }
                                else
                                {
                                    for (var i = 0; i < allPawn.Length; i++)
                                    {
                                        var aPos = allPawn[i].transform.position -
                                                                      new Vector3(0, 0.7f, 0);
                                        ltSpawnFixPos.Add(aPos);
                                    }
                                }
                                break;
                            }
                    }
                }
            }
            else
            {
                if (aSceneLinkMonster != null)
                {
                    if (aSceneLinkMonster.nMaxFourFloorCount > 0)
                    {
                        // Random.Range with int arguments leaves out the maximum, so a configured
                        // count n gives n or n + 1 decorations.
                        int nFourFloorCount = UnityEngine.Random.Range(aSceneLinkMonster.nMaxFourFloorCount, aSceneLinkMonster.nMaxFourFloorCount + 2);
                        if (nFourFloorCount > 0)
                        {
                            var ltTemPos = new List<Vector2>();
                            m_aSceneLogic.m_aLevelGenerator.CreateFourFloor(nFourFloorCount, ltTemPos, aSceneLinkMonster.ltFourFloorDecorate);
                        }
                    }
                    if (aSceneLinkMonster.nMaxTwoCount > 0)
                    {
                        var nTWoCount = UnityEngine.Random.Range(aSceneLinkMonster.nMaxTwoCount, aSceneLinkMonster.nMaxTwoCount + 2);
                        if (nTWoCount > 0)
                        {
                            var ltTemPos = new List<Vector2>();
                            m_aSceneLogic.m_aLevelGenerator.CreateTwoDecorate(nTWoCount, ltTemPos, aSceneLinkMonster.ltTwoDecorate);
                        }
                    }
                    if (aSceneLinkMonster.nMaxFourCount > 0)
                    {
                        int nFourCount = UnityEngine.Random.Range(aSceneLinkMonster.nMaxFourCount, aSceneLinkMonster.nMaxFourCount + 2);
                        if (nFourCount > 0)
                        {
                            var ltTemPos = new List<Vector2>();
                            m_aSceneLogic.m_aLevelGenerator.CreateFourDecorate(nFourCount, ltTemPos, aSceneLinkMonster.ltFourDecorate);
                        }
                    }
                    //九个点
                    if (aSceneLinkMonster.m_eSpawnType != T_SpawnType.None
                         && aSceneLinkMonster.m_aSpawnTypeData != null)
                    {
                        switch (aSceneLinkMonster.m_eSpawnType)
                        {
                            case T_SpawnType.Fixd:
                                {
                                    var ncount = UnityEngine.Random.Range(aSceneLinkMonster.m_aSpawnTypeData.nCount, aSceneLinkMonster.m_aSpawnTypeData.nCount + 2);
                                    var ltFixPosPath = new List<string>();
                                    ltFixPosPath.Add(aSceneLinkMonster.m_aSpawnTypeData.FixPosPath);
                                    m_aSceneLogic.m_aLevelGenerator.CreateNineDecorate(ncount, ltSpawnFixPos, ltFixPosPath);
                                    for (var i = 0; i < ltSpawnFixPos.Count; i++)
                                    {
                                        // Subtracting (-1.5, 0.7) moves each point 1.5 right and
                                        // 0.7 down, so a generated point at (10, 10) becomes
                                        // (11.5, 9.3).
                                        ltSpawnFixPos[i] = ltSpawnFixPos[i] - new Vector2(-1.5f, 0.7f);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            if (null != Singleton<PlayerManager>.Instance.PlayerControlCom && Singleton<PlayerManager>.Instance.PlayerControlCom.bDie)
            {
                m_aParentSceneManagerBase.OnCopeSceneDefeated();
            }
            Singleton<MapManager>.Instance.SaveSDF();
        }

        /// <summary>
        /// Clears bullets, then rebuilds the map unless the scene is a Guide scene. The player, the
        /// pet and every registered control are moved to the centre of the map. For a 30 by 20
        /// level the centre is (15.5, 10.5, 2). A spawn command is queued for each control so
        /// listeners re-register it.
        /// </summary>
        public virtual void RefreshMap()
        {
            Singleton<PlayerManager>.Instance.DelBullet();
            if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.Guide) return;
            m_aSceneLogic.CreateMap();

            Vector3 newPos =
new Vector3(
   Mathf.RoundToInt(m_aSceneLogic.m_aLevelGenerator.levelWidth / 2f) + 0.5f,
   Mathf.RoundToInt(m_aSceneLogic.m_aLevelGenerator.levelHeight / 2f) + 0.5f, 2);

            Singleton<PlayerManager>.Instance.PlayerControlCom.SetPos(newPos);
            if (Singleton<PlayerManager>.Instance.PetControlCom != null)
            {
                Singleton<PlayerManager>.Instance.PetControlCom.SetPos(newPos);
                Singleton<PlayerManager>.Instance.PetControlCom.RestAICom();
            }
            var allConntrolBase = Singleton<PlayerManager>.Instance.m_ltControlBase;

            for (var i = 0; i < allConntrolBase.Count; i++)
            {
                allConntrolBase[i].SetPos(newPos);
                var currentAIControl = allConntrolBase[i] as AIControl;
                if (currentAIControl != null)
                {
                    currentAIControl.RestAICom();
                }
                var cmd = new Cmd_ControllSpawn();
                cmd.bBoss = false;
                cmd.bSpawn = true;
                cmd.nID = allConntrolBase[i].nID;
                Singleton<CommandManager>.Instance.VQueueCommand(cmd);
            }
        }

        /// <summary>
        /// Adds every item the player collected in this run to the saved game data.
        /// </summary>
        public void RandomSkill()
        {
            AddReawardData(Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData);
        }

        protected void AddReawardData(Dictionary<int, int> _mapItemData)
        {
            foreach (var skillsn in _mapItemData.Keys)
            {
                var addnum = _mapItemData[skillsn];
                Singleton<GameData>.Instance.AddItem(skillsn, addnum);
            }
        }

        /// <summary>
        /// Ends the game and gives the player every dropped item still on the ground except gold,
        /// then clears the ground items. Offline, it banks rewards, updates tasks, and grants
        /// Challenge or DLC rewards; online, it sends the result to the server.
        /// </summary>
        public virtual void OnVicetyFun()
        {
            GameEndFun();
            foreach (var itemObjList in Singleton<PlayerManager>.Instance.m_amapItemBase.Values)
            {
                var i = 0;
                while (i < itemObjList.Count)
                {
                    if (itemObjList[i].m_eItemType == T_GameItemType.Gold)
                    {//金币不给了
                    }
                    else Singleton<PlayerManager>.Instance.PlayerControlCom.AddItem(itemObjList[i].m_aItemData, itemObjList[i].nItemNum);
                    i++;
                }
            }
            Singleton<PlayerManager>.Instance.m_amapItemBase.Clear();
            if (!PublicConst.bUseNet)
            {
                RandomSkill();

                Singleton<TaskManager>.Instance.CheckCopyWin();

                Singleton<TaskManager>.Instance.CheckLeiJiCopyWin();

                if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.Challenge)
                {
                    Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiChuangGuanVictory++;
                    Singleton<ChengJiuManager>.Instance.CheckLeijiChuangGuanVictory();
                    CalculateRewardNew(m_aParentSceneManagerBase.nEndLessIndex);
                }
                else if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.DLC)
                {
                    DLCCopeSceneData aDLCCopeSceneData = m_aCopeSceneData as DLCCopeSceneData;
                    Singleton<GameData>.Instance.SetNewUnLockDLC(aDLCCopeSceneData.m_nSN);
                    Singleton<ChengJiuManager>.Instance.CheckLeijiDlcVictory(aDLCCopeSceneData.m_nSN);
                    if (aDLCCopeSceneData.aCopeUnLockDataObj != null)
                    {
                        var ltSN = aDLCCopeSceneData.aCopeUnLockDataObj.ltSkillSN;
                        for (var i = 0; i < ltSN.Count; i++)
                        {
                            // The entry is created at 0 before being increased, so each DLC skill
                            // raises the player's item count by exactly one whether or not it was
                            // already present.
                            if (!Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData.ContainsKey(ltSN[i]))
                            {
                                Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData.Add(ltSN[i], 0);
                            }
                            Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData[ltSN[i]] += 1;
                            Singleton<GameData>.Instance.AddUnLockSkill(ltSN[i]);
                        }
                    }
                    var cmd = new Cmd_OpenUnLockSceneDataUI();
                    cmd.nSN = m_aCopeSceneData.m_nSN;
                    cmd.bLock = false;
                    cmd.bFinish = true;
                    Singleton<CommandManager>.Instance.VQueueCommand(cmd);
                }
            }
            else
            {
                ChallengeORNot(true);
            }
        }

        /// <summary>
        /// Sends a challenge result when a challenge is active, and the general fight result
        /// otherwise.
        /// </summary>
        public virtual void ChallengeORNot(bool bVic)
        {
            if (Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData != null)
            {
                SendChallengeRewardMsg(bVic);
            }
            else
            {
                SendFightUploadRewardMsg(bVic);
            }
        }
        private void SendChallengeRewardMsg(bool bVic)
        {
            var aMessage = new Proto.HotFix.ChallengeBattleEnd_C2S();
            aMessage.Id = Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData.nID;
            aMessage.ResultVO = new Proto.HotFix.FightResultVO();
            aMessage.ResultVO.Victory = bVic;
            SetFightResultVO(aMessage.ResultVO, true);

            // The challenge is reported as finished only on a victory when the runtime data marks
            // it as finished.
            var bFinish = false;
            if (bVic)
            {
                if (Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData.bRunTimeFinish)
                {
                    bFinish = true;
                }
            }

            aMessage.Finish = bFinish;

            var byte_msg = HotFixTools.NetMessageToBytes(aMessage);
            NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.ChallengeBattleEndC2S, byte_msg);
        }

        /// <summary>
        /// Fills the result with the player's collected items, skills used and kills. Hero debris
        /// is left out. Skills are sent as type 2, gold as type 1 and other items as type 0 under
        /// their item SN. When bGoldScale is set, gold is multiplied by the drop scale and cast to
        /// int, which drops any fraction.
        /// </summary>
        protected void SetFightResultVO(Proto.HotFix.FightResultVO aFightResultVO, bool bGoldScale)
        {
            foreach (var v in Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData)
            {
                var nKeySN = v.Key;
                var nKeyValue = v.Value;
                DesignDropItemData data = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignDropItemData>(T_DesignData.E_DropItem, nKeySN);
                if (data != null)
                {
                    if (data.eGameItemType == T_GameItemType.HeroDebris)
                        continue;
                }
                var data2 = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_SkillSystemData, nKeySN);
                if (data2 != null)
                {
                    var rewardVO = new Proto.HotFix.RewardVO();
                    rewardVO.Sn = nKeySN;
                    rewardVO.Num = nKeyValue;
                    rewardVO.Type = 2;//技能
                    aFightResultVO.RewardVO.Add(rewardVO);
                }
                else
                {
                    var rewardVO = new Proto.HotFix.RewardVO();
                    var aItemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignDropItemData>(T_DesignData.E_DropItem, nKeySN);
                    rewardVO.Sn = aItemData.nItemSN;
                    rewardVO.Num = nKeyValue;
                    if (nKeySN == ItemBase.GoldSN)
                    {//金币
                        if (bGoldScale)
                            rewardVO.Num = (int)(rewardVO.Num * m_aParentSceneManagerBase.m_aDesignItemDrop.m_ngoldscale);
                        rewardVO.Type = 1;//金币
                    }
                    else
                    {//道具
                        rewardVO.Type = 0;
                    }
                    aFightResultVO.RewardVO.Add(rewardVO);
                }
            }

            foreach (var v in Singleton<PlayerManager>.Instance.PlayerControlCom.m_aMapUseSkill)
            {
                var aIntKeyValueVO = new Proto.HotFix.IntKeyValueVO();
                aIntKeyValueVO.Key = v.Key;
                aIntKeyValueVO.Value = v.Value;
                aFightResultVO.SkillUse.Add(aIntKeyValueVO);
            }

            foreach (var v in Singleton<PlayerManager>.Instance.PlayerControlCom.m_mapKillEnemy)
            {
                var aIntKeyValueVO = new Proto.HotFix.IntKeyValueVO();
                aIntKeyValueVO.Key = v.Key;
                aIntKeyValueVO.Value = v.Value;
                aFightResultVO.KillMonster.Add(aIntKeyValueVO);
            }

        }

        /// <summary>
        /// Records the first-fight guide step if it is still open. bLoopNormal picks the JustPlay
        /// or the Challenge end message, and the same flag picks the command ID, so the message and
        /// its ID always match.
        /// </summary>
        public void SendFightUploadRewardMsg(bool bVic)
        {
            if (MyTools.bGuideFirstFight() && !HotFixSingleton<HotFixGameData>.Instance.HavGuideStep(T_GuideStep.Fight))
            {
                HotFixSingleton<HotFixGameData>.Instance.AddGuideStep(T_GuideStep.Fight);
            }
            Google.Protobuf.IMessage aMessage = null;
            Proto.HotFix.FightResultVO aFightResultVO = null;
            if (PublicConst.bLoopNormal)
            {
                var aChuangGuanJustPlayEnd_C2S = new Proto.HotFix.ChuangGuanJustPlayEnd_C2S();
                aChuangGuanJustPlayEnd_C2S.ResultVO = new Proto.HotFix.FightResultVO();
                aFightResultVO = aChuangGuanJustPlayEnd_C2S.ResultVO;
                aMessage = aChuangGuanJustPlayEnd_C2S;
            }
            else
            {
                var aChuangGuanChallengeEnd_C2S = new Proto.HotFix.ChuangGuanChallengeEnd_C2S();
                aChuangGuanChallengeEnd_C2S.ResultVO = new Proto.HotFix.FightResultVO();
                aFightResultVO = aChuangGuanChallengeEnd_C2S.ResultVO;
                aMessage = aChuangGuanChallengeEnd_C2S;
            }
            aFightResultVO.Victory = bVic;
            SetFightResultVO(aFightResultVO, true);
            MyLog.Log("SendFightUploadRewardMsg ", aFightResultVO.ToString());
            if (PublicConst.bLoopNormal)
            {
                NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.ChuangGuanJustPlayEndC2S, aMessage);
            }
            else
            {
                NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.ChuangGuanChallengeEndC2S, aMessage);
            }
        }

        public virtual bool OnDefeatedFun()
        {
            return false;
        }

        /// <summary>
        /// Does nothing if the state is already bFlag. Otherwise it stores the flag, which stops or
        /// resumes Tick, and passes it to the scene control when there is one.
        /// </summary>
        public virtual void SetPause(bool bFlag)
        {
            if (m_bPause == bFlag) return;
            if (bFlag)
            {
                m_bPause = true;
                if (m_aSceneLogic.m_aSceneControl != null)
                {
                    m_aSceneLogic.m_aSceneControl.SetPause(true);
                }
            }
            else
            {
                m_bPause = false;
                if (m_aSceneLogic.m_aSceneControl != null)
                {
                    m_aSceneLogic.m_aSceneControl.SetPause(false);
                }
            }
        }

        /// <summary>
        /// Shows the rule popup with StartGame as its callback, so the scene stays paused until the
        /// player closes the popup.
        /// </summary>
        protected virtual void ShowRuleMsg()
        {
            m_aSceneLogic.m_aMainUI.OpenRandomRoomTip(m_aCopeSceneData.m_strShowCopeName, m_aCopeSceneData.strRuleDes, StartGame);
        }

        protected virtual void StartGame()
        {
            SetPause(false);
        }

        public virtual void GetCurCopeSceneData()
        {
        }

        public virtual void OnTiaoLou()
        {
        }
    }
}
