/*
 * Scene helpers for a wave: a warning effect at a spawn point that is removed after the spawn
 * delay, a boss announcement that posts a centre tip and opens the boss tip panel, and a
 * chance-based spawn of at most one special elite enemy with its tip. They share the partial
 * class's boss and elite path lists, spawn radii, delay timer and main UI.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix
{
    public partial class HotFixMySceneManager
    {
        // 出怪点的预警特效，怪出来时去掉
        private const string strSpawnEffectPath = "Assets/Data/Battle/SpawnEffect.prefab";

        /// <summary>
        /// 在出怪点放一个预警特效，到出怪的时间（HotFixDoSpawnEnemyAgs.fTime）后去掉
        /// </summary>
        protected void DoPlaySpawnEffect(Vector3 vPos)
        {
            GameObject aEffect = Singleton<ResouceLoadManager>.Instance.LoadObj(strSpawnEffectPath);
            if (null == aEffect)
            {
                return;
            }
            aEffect.transform.position = vPos;
            // The delay is the fTime of a freshly built HotFixDoSpawnEnemyAgs, so it is that
            // type's default; the lambda captures this effect instance to destroy it later.
            m_aDelayTime.StartDelayFunction(new HotFixDoSpawnEnemyAgs().fTime, () => Singleton<ResouceLoadManager>.Instance.DestroyObj(aEffect.transform));
        }

        /// <summary>
        /// Boss要出来了：中间提示，并打开Boss提示界面（这一层的Boss）
        /// </summary>
        protected void ShowBossTips(string strPath)
        {
            DesignEnemyPawnData aBoss = arrBossPath != null && arrBossPath.Count > 0 ? Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.DesignEnemyPawnData, arrBossPath[0]) : null;
            // With no boss data, the name falls back to strPath's file name without extension, and
            // a null path gives an empty name.
            string strName = aBoss != null ? aBoss.m_strItemName : System.IO.Path.GetFileNameWithoutExtension(strPath ?? "");
            Cmd_MidTips cmd = new Cmd_MidTips();
            cmd.str = string.Format("第{0}层 BOSS {1}来袭", m_aParentSceneManagerBase.nEndLessIndex + 1, strName);
            Singleton<CommandManager>.Instance.VQueueCommand(cmd);
            m_aSceneLogic.m_aMainUI.OpenBossTip(strName, cmd.str, aBoss != null ? aBoss.strUIAni : strPath);
        }

        /// <summary>
        /// 这一波按几率混进特殊敌人（精英外形，打死按自己的掉落权重掉东西），并提示
        /// </summary>
        protected void SpawnSpeiceEnemy()
        {
            if (arrJinyingPath == null || arrJinyingPath.Count == 0)
            {
                return;
            }
            List<ItemRandomWeight> ltSpeice = Singleton<GameRunTimeData>.Instance.m_aConfigData.ltSpeiceWeight;
            for (int i = 0; i < ltSpeice.Count; i++)
            {
                // Each entry rolls on its own and fires when the roll is below its fSpawnWeight:
                // with weights 0.1 and 0.3 and rolls 0.25 then 0.2, the first is skipped and the
                // second spawns with nSpeiceType 2.
                if (UnityEngine.Random.Range(0f, 1f) >= ltSpeice[i].fSpawnWeight)
                {
                    continue;
                }
                HotFixEnemyPath aEnemyPath = GetOneMonsterPath(arrJinyingPath, (int)T_EnemyType.JingYing, 0, false);
                Vector3 vPos = MyTools.GetRandomPosExcept(Singleton<PlayerManager>.Instance.PlayerControlCom.GetPos(), nStartSpawnR, nEndSpawnR);
                EnemyControl aEnemy = DoRealSpawnEnemy(aEnemyPath, 0, vPos);
                if (aEnemy != null)
                {
                    aEnemy.nSpeiceType = i + 1;
                    strSpeiceEnemyTips = ltSpeice[i].strTips;
                    ShowSpeiceEnemyTips();
                }
                // Returns after the first entry that fires, whether or not the spawn worked, so
                // one call spawns at most one enemy.
                return;
            }
        }
    }
}
