/*
 * Endless-mode scene manager, run in sequence after a boss dies and the delayed action fires. It
 * removes other-control player effects and player bullets. In endless scenes it then advances the
 * endless index held by the parent scene manager, keeps the scene data index in range, and draws a
 * weighted random buff. It also scales enemy attack to the new endless index. Post-spawn handling
 * of each enemy is handed to the parent manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace HotFix
{
    /// <summary>
    /// 生成怪物管理
    /// </summary>
    public class HotFixRealWujinSceneManager : HotFixMySceneManager
    {
        public HotFixRealWujinSceneManager(HotFixMainGameSceneLogicInterface aHost)
            : base(aHost)
        {
            m_eSceneManagerType = HotFixSceneManagerType.E_RealWujin;
        }

        protected override void DelayDoBossDieAction()
        {
            Singleton<PlayerManager>.Instance.DelOtherControl();
            //删除所有玩家子弹
            Singleton<PlayerManager>.Instance.DelBullet();

            //最后只有要是无尽则提升场景数据
            if (m_aCopeSceneData.bEndless)
            {
                m_aParentSceneManagerBase.AddEndLessIndex();

                if (m_aParentSceneManagerBase.nSceneDataIndex >= m_aCopeSceneData.ltSceneDataObj.Count)
                {
                    // Past the last scene data entry the index restarts at 5, not 0; for example,
                    // with 8 entries an index of 8 becomes 5.
                    m_aParentSceneManagerBase.nSceneDataIndex = 5;
                }

                // The four configured weights are passed in fixed order 1 to 4, with the already
                // advanced endless index.
                List<int> aBuff=new List<int>();
                aBuff.Add(m_aCopeSceneData.nRandombuffWeight1);
                aBuff.Add(m_aCopeSceneData.nRandombuffWeight2);
                aBuff.Add(m_aCopeSceneData.nRandombuffWeight3);
                aBuff.Add(m_aCopeSceneData.nRandombuffWeight4);
                GetRandomBuff(aBuff,m_aParentSceneManagerBase.nEndLessIndex);

                m_aSceneLogic.m_aSceneControl.SetAttack(m_aParentSceneManagerBase.nEndLessIndex);
            }
        }

        public override void DoAfterRealSpawnEnemy(EnemyControl com)
        {
            m_aParentSceneManagerBase.RealWuJinDoAfterRealSpawnEnemy(com);
        }
    }
}
