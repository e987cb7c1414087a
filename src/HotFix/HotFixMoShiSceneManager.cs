/*
 * Runs a magic-stone collection room. Enemy drops go to the parent's stone spawner, the player's
 * stone count is reset on entry, and Tick ends the round as soon as that count reaches the
 * configured target. Every enemy is forced to 1 HP. OnTimeEndFun shows a victory or failure
 * message that leads into the matching result path; defeat applies a debuff and still advances to
 * the next scene.
 */
using UnityEngine;

namespace HotFix
{
    public class HotFixMoShiSceneManager : HotFixIimitedTimeSceneManagerBase
    {

        public HotFixMoShiSceneManager(HotFixMainGameSceneLogicInterface aHost)
       : base(aHost)
        {
            m_eSceneManagerType = HotFixSceneManagerType.E_moshi;
        }

        /// <summary>
        /// Every enemy death drops stones instead of ordinary items, whatever the enemy type.
        /// </summary>
        public override void SpawnItemByEnemy(int nEnemyType, Vector3 vStartPos, int nBlengID)
        {
            m_aParentSceneManagerBase.DoRealSpawnMoShiByEnemy(vStartPos, nBlengID);
        }

        public override void Init(CopeSceneData aCopeSceneData)
        {
            // The defeat debuff is fetched before base initialization, so m_aDeBuff is set before
            // the round can be lost.
            GetDefeatedDeBuff();
            base.Init(aCopeSceneData);
            Singleton<PlayerManager>.Instance.PlayerControlCom.nMoShiNum = 0;
        }

        public override void Tick(float deltaTime)
        {
            if (!CanTick()) return;
            base.Tick(deltaTime);
            if (!bTimeEnd)
            {
                // Early win check. Setting bTimeEnd first keeps this from firing again on later
                // ticks.
                if (Singleton<PlayerManager>.Instance.PlayerControlCom.nMoShiNum >= m_aIimitedTimeCopeScene.nNum)
                {
                    bTimeEnd = true;
                    OnTimeEndFun();
                }
            }
        }

        protected override EnemyControl SpawnEnemyByEnemyPath(HotFixEnemyPath aEnemyPath, Vector3 vPos)
        {
            GameObject obj_pawn = Singleton<ResouceLoadManager>.Instance.LoadObj(aEnemyPath.m_aPawnData.m_astrMolude);
            if (null == obj_pawn)
                return null;
            obj_pawn.transform.position = vPos;


            Pawn temp_pawn = obj_pawn.GetComponent<Pawn>();

            EnemyControl newEnemy = new EnemyControl();

            newEnemy.AttachPawn(temp_pawn, aEnemyPath.m_aPawnData.m_astrMolude);

            newEnemy.Init(aEnemyPath.m_aPawnData.m_nSN, T_PlayerType.E_Enemy, T_Camp.E_monster);

            Singleton<PlayerManager>.Instance.AddControlBase(newEnemy);
            newEnemy.nEnemyType = aEnemyPath.nType;
            newEnemy.nWaveCount = aEnemyPath.nWaveCount;


            // Stats come from the scene's per-type lists; a type outside these three keeps its
            // default values.
            switch (aEnemyPath.nType)
            {
                case T_EnemyType.E_Ordinary:
                    SetMonsterValue(newEnemy, m_aCopeSceneData.m_ltPuTong);
                    break;
                case T_EnemyType.E_Gold:
                    SetMonsterValue(newEnemy, m_aCopeSceneData.m_ltJinyin);
                    break;
                case T_EnemyType.E_Boss:
                    SetMonsterValue(newEnemy, m_aCopeSceneData.m_ltBoss);
                    break;
            }

            // Overrides whatever HP SetMonsterValue gave, so every enemy dies in one hit.
            newEnemy.m_aPlayerData.BaseMaxHP = 1;
            newEnemy.m_aPlayerData.CurHP = 1;

            return newEnemy;
        }


        public override void DoAfterRealSpawnEnemy(EnemyControl com)
        {
        }

        protected override void OnTimeEndFun()
        {
            // Keeps a round that already ended from showing a second result box.
            if (m_bGameEnd)
            {
                return;
            }

            GameEndFun();
            ClearMonster();
            // Victory needs the target count. Otherwise the failure message leads to
            // CallCopeSceneDefeated once it is dismissed.
            if (Singleton<PlayerManager>.Instance.PlayerControlCom.nMoShiNum >= m_aIimitedTimeCopeScene.nNum)  //达成目标魔石
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne("魔石数量达成。胜利！", () => { CallCopeSceneVeicty(); });
            }
            else
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne("魔石数量未达成。失败！", () => { CallCopeSceneDefeated(); });
            }
        }

        protected override void CallCopeSceneDefeated()
        {
            // Once victory has been settled, a late defeat call is ignored.
            if (bVeictyJieSuan)
            {
                return;
            }


            bDefeatedJieSuan = true;

            GameEndFun();
            ClearMonster();

            // The debuff stays on the player. After its message closes, the endless index is
            // raised and the next scene loads, so losing still moves the run forward.
            BaseBuff buff = new BaseBuff(m_aDeBuff);
            Singleton<PlayerManager>.Instance.PlayerControlCom.AddBuff(buff);

            Singleton<UIManager>.Instance.OpenMessageBoxOne(m_aDeBuff.strDescribe, () => {
                m_aParentSceneManagerBase.AddEndLessIndex();
                m_aParentSceneManagerBase.GotoNextScene();
                });
        }
    }
}
