/*
 * Runs a mirror-hero room in which every enemy is a copy of the player hero. Init sizes each wave
 * from the parent's endless index, and GetSpawnEnemyPath turns that count into enemy paths.
 * DoRealSpawnEnemy then copies the live player's base and temporary attributes into each copy at a
 * fixed scale, registers bosses and fires a spawn command. Once a wave is gone, OnDelEnemyWave
 * pulls the next one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix
{
    public class HotFixMirrorSceneManager : HotFixIimitedTimeSceneManagerBase
    {

        /// <summary>
        /// Number of mirror copies per wave; it starts at 1 and Init raises it for deep endless
        /// runs.
        /// </summary>
        int nHeroCount = 1;

        float fScale = 0.5f;
        float fAddScale = 0.25f;
        /// <summary>
        /// Scale passed to CopyAttribute when the player's stats are copied into a mirror enemy.
        /// </summary>
        float fTotalScale = 0.5f;

        public HotFixMirrorSceneManager(HotFixMainGameSceneLogicInterface aHost)
       : base(aHost)
        {
            m_eSceneManagerType = HotFixSceneManagerType.E_mirrorhero;
        }

        public override void Init(CopeSceneData aCopeSceneData)
        {
            base.Init(aCopeSceneData);

            // From endless index 300, one extra copy is added per 20 levels. Index 300 gives 1
            // extra (2 in total); index 345 gives 45/20+1 = 3 extra (4 in total).
            if(m_aParentSceneManagerBase.nEndLessIndex >= 300)
            {
                int heroCount = (m_aParentSceneManagerBase.nEndLessIndex - 300) / 20 + 1; 
                nHeroCount += heroCount;
            }

        }


        protected override EnemyControl DoRealSpawnEnemy(HotFixEnemyPath aEnemyPath, int nIndex, Vector3 vPos)
        {
            if (null == m_aCurEnemyWave)
                return null;

            EnemyControl control = SpawnEnemyByEnemyPath(aEnemyPath, vPos);
            control.bEnemyWave = aEnemyPath.bWave;
            control.InitSkill();

            if(aEnemyPath.bMirror)
            {
                control.m_aPlayerData.CopyAttribute(Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_mapBaseAttribute,true, fTotalScale);
                control.m_aPlayerData.CopyAttribute(Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_mapTempAttribute, false, fTotalScale);
                // HP is refilled only after both attribute copies, so the copy starts at the
                // maximum that results from the copied stats.
                control.m_aPlayerData.CurHP = control.m_aPlayerData.CurMaxHP;
            }
            
            if(aEnemyPath.bWuyu)
            {
                control.SetBronInvincible();
            }

            if (aEnemyPath.nType == T_EnemyType.E_Boss)
            {
                Singleton<PlayerManager>.Instance.AddBossControl(control);
                control.bIsBoss = true;
            }
            else
            {
                control.bIsBoss = false;
            }

            Cmd_ControllSpawn cmd = new Cmd_ControllSpawn();
            cmd.SetData(true, control.bIsBoss, control ,false);
            Singleton<CommandManager>.Instance.VTriggerCommand(cmd);

            DoAfterRealSpawnEnemy(control);

            return control;
        }


        public override void DoAfterRealSpawnEnemy(EnemyControl com)
        {
        }

        protected override List<HotFixEnemyPath> GetSpawnEnemyPath()
        {
            List<HotFixEnemyPath> tmplist = new List<HotFixEnemyPath>();
            int type = 0;
            // A lone copy gets type 2, which the comment marks as boss; larger waves use type 0.
            if(nHeroCount == 1)//boss
            {
                type = 2;
            }
            for (int i = 0; i < nHeroCount; i++)
            {

                HotFixEnemyPath st = new HotFixEnemyPath();
                st.m_aPawnData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.E_EnemyPawnData, PublicConst.MirrorHeroSN);
                st.nWaveCount = 0;
                st.bWave = true;
                st.nType = (T_EnemyType)(type);
                st.bMirror = true;
                tmplist.Add(st);
            }

            return tmplist;
        }

        public override void OnDelEnemyWave(int nID)
        {

            nEnemyWaveCount--;
            // The next wave is fetched only once the counter reports no enemies left.
            if (bNoEnemyWave())
            {
                GetNextEnemyWave();
            }
        }
    }
}
