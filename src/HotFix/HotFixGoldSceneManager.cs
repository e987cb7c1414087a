/*
 * Runs the gold room. Every spawned enemy is cut to one hit point and zero attack, and every kill
 * drops gold through the parent scene manager. The drop amount is the room's gold scale, or in
 * loop-type rooms a value rolled from the parent's endless index, the gold scale and the
 * configured random-gold factor. Spawning, timing and the win or loss flow come from the
 * limited-time base class. DoAfterRealSpawnEnemy is left empty, so the base version's endless-room
 * stat scaling is skipped here.
 */
namespace HotFix
{
    //金币
    public class HotFixGoldSceneManager : HotFixIimitedTimeSceneManagerBase
    {
        public HotFixGoldSceneManager(HotFixMainGameSceneLogicInterface aHost) :
            base(aHost)
        {
            m_eSceneManagerType = HotFixSceneManagerType.E_gold;
        }

        public override void SpawnItemByEnemy(int nEnemyType, UnityEngine.Vector3 vStartPos, int nBlengID)
        {
            // Default payout is the room's gold scale cast to int, used whenever the parent room
            // is not a loop type.
            int value = (int)m_aIimitedTimeCopeScene.nGoldScale;
            if (MyTools.IsLoopCopeData(m_aParentSceneManagerBase.m_aCopeSceneData.m_eCopeSceneType))
            {
                // nEndLessIndex counts from zero, so the first endless floor passes level 1.
                int nLv = m_aParentSceneManagerBase.nEndLessIndex + 1;
                value = MyTools.GetRandomGold(nLv, m_aIimitedTimeCopeScene.nGoldScale,
                    Singleton<GameRunTimeData>.Instance.m_aConfigData.fRandomGold);
            }

            // Gold is created by the parent scene manager, so drops share its spawn handling.
            m_aParentSceneManagerBase.DoRealSpawnGoldByEnemy(vStartPos, nBlengID, value, false);
        }

        protected override EnemyControl SpawnEnemyByEnemyPath(HotFixEnemyPath aEnemyPath, UnityEngine.Vector3 vPos)
        {
            // Loads the pawn prefab, positions it, wraps its Pawn in the control class for the
            // pawn's control type, and registers it with PlayerManager. Returns null only when the
            // prefab fails to load.
            UnityEngine.GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(aEnemyPath.m_aPawnData.m_astrMolude, null);
            if (null == aObj) return null;

            aObj.transform.position = vPos;

            Pawn pawn = aObj.GetComponent<Pawn>();

            ControlBase aControl = MyTools.GetEnemyControlClassByType(aEnemyPath.m_aPawnData.controltype);
            EnemyControl aEnemyControl = aControl as EnemyControl;
            aEnemyControl.AttachPawn(pawn, aEnemyPath.m_aPawnData.m_astrMolude);
            aEnemyControl.Init(aEnemyPath.m_aPawnData.m_nSN, T_PlayerType.E_Enemy, T_Camp.E_Enemy);

            Singleton<PlayerManager>.Instance.AddControlBase(aEnemyControl);
            aEnemyControl.nEnemyType = aEnemyPath.nType;
            aEnemyControl.nWaveCount = aEnemyPath.nWaveCount;
            // Per-tier stats from the room data are applied first, but the lines after the switch
            // replace HP and attack whatever SetMonsterValue set for them.
            switch (aEnemyPath.nType)
            {
                case (int)T_EMonsterType.E_PuTong:
                    SetMonsterValue(aEnemyControl, m_aCopeSceneData.m_ltPuTong);
                    break;
                case (T_EnemyType)T_EMonsterType.E_JingYin:
                    SetMonsterValue(aEnemyControl, m_aCopeSceneData.m_ltJinyin);
                    break;
                case (T_EnemyType)T_EMonsterType.E_BuildBoss:
                    SetMonsterValue(aEnemyControl, m_aCopeSceneData.m_ltBoss);
                    break;
            }

            // One HP means any hit kills. Base and temporary attack are both zeroed so neither map
            // carries damage.
            aEnemyControl.m_aPlayerData.BaseMaxHP = 1;
            aEnemyControl.m_aPlayerData.CurHP = 1;
            aEnemyControl.m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.E_Attack] = 0;
            aEnemyControl.m_aPlayerData.m_mapTempAttribute[T_BaseCharacterAttribute.E_Attack] = 0;

            return aEnemyControl;
        }

        public override void DoAfterRealSpawnEnemy(EnemyControl com)
        {
        }
    }
}
