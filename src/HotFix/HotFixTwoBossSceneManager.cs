/*
 * Runs the two-boss room on the time-limited base. The boss list comes from the global
 * m_ltTwoBossPath instead of the base's random pick, and each wave adds nBossCount boss paths to
 * its normal enemies without time-based scaling. Every enemy spawned here gets bIsBoss cleared.
 * The next wave is requested as soon as bNoEnemyWave reports the current one cleared.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix
{
    //两个boss
    public class HotFixTwoBossSceneManager : HotFixIimitedTimeSceneManagerBase
    {
        /// <summary>
        /// Boss paths added per wave; GetOneMonsterPath picks each one from arrBossPath.
        /// </summary>
        int nBossCount = 1;

        public HotFixTwoBossSceneManager(HotFixMainGameSceneLogicInterface aHost) :
            base(aHost)
        {
            m_eSceneManagerType = HotFixSceneManagerType.E_TwoBoss;
        }

        public override void Init(CopeSceneData aCopeSceneData)
        {
            base.Init(aCopeSceneData);
        }

        protected override void GetNextSceneDataMonester()
        {
            base.GetNextSceneDataMonester();
            // Overrides the base's single random boss with the shared list, after the normal and
            // elite picks.
            arrBossPath = Singleton<GameRunTimeData>.Instance.m_ltTwoBossPath;
        }

        protected override EnemyControl DoRealSpawnEnemy(HotFixEnemyPath aEnemyPath, int nIndex, UnityEngine.Vector3 vPos)
        {
            // Without a current wave nothing spawns, and the method returns null.
            if (m_aCurEnemyWave == null)
            {
                return null;
            }

            EnemyControl aEnemy = SpawnEnemyByEnemyPath(aEnemyPath, vPos);
            aEnemy.bEnemyWave = aEnemyPath.bWave;
            aEnemy.InitSkill();
            if (aEnemyPath.bWuyu)
            {
                aEnemy.SetBronInvincible();
            }

            // Every spawn, bosses included, is marked as not a boss.
            aEnemy.bIsBoss = false;
            Cmd_ControllSpawn aCmdCom = new Cmd_ControllSpawn();
            aCmdCom.SetData(true, false, aEnemy, false);
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmdCom);
            // Runs last so the limited-time adjustments apply to the fully set-up enemy.
            DoAfterRealSpawnEnemy(aEnemy);
            return aEnemy;
        }

        protected override List<HotFixEnemyPath> GetSpawnEnemyPath()
        {
            List<HotFixEnemyPath> ltEnemyPath = new List<HotFixEnemyPath>();
            // Wave counts are used as they are, with no nState multiplier.
            ltEnemyPath.AddRange(GetWaveEnemyPath(0,
                m_aCurEnemyWave.nMinCount,
                m_aCurEnemyWave.nMaxCount));
            for (int i = 0; i < nBossCount; i++)
            {
                ltEnemyPath.Add(GetOneMonsterPath(arrBossPath
                    , (int)T_EMonsterType.E_BuildBoss
                    , 0
                    , true));
            }

            return ltEnemyPath;
        }

        public override void OnDelEnemyWave(int nID)
        {
            nEnemyWaveCount--;
            ControlBase aControlBase = Singleton<PlayerManager>.Instance.GetControlBaseByID(nID);

            // Unlike the base, clearing the live count immediately pulls the next wave.
            if (bNoEnemyWave())
            {
                GetNextEnemyWave();
            }
        }
    }
}
