/*
 * Runs the capture-the-flag room. The player wins by standing inside the scene object named
 * CenterBox until a hold timer, m_fSpTime, runs down from fSpIimiedTime. Each Tick compares the
 * player's 2D distance to the box centre with the box's CircleCollider2D radius to set bInBox. The
 * timer only drains while the player is inside, and leaving does not refill it. Reaching zero
 * calls the victory path and skips the base Tick for that frame; otherwise the base Tick runs the
 * ordinary room countdown. GetTriggerBoxBase offers a second way to set bInBox, through the box's
 * enter and exit callbacks.
 */
using UnityEngine;

namespace HotFix
{
    // 夺旗模式                                     
    public class HotFixIimitedTimeDouqiSceneManager : HotFixIimitedTimeSceneManagerBase
    {
        /// <summary>
        /// Trigger component on CenterBox; only GetTriggerBoxBase sets it.
        /// </summary>
        protected TriggerBoxBase m_aSpBox;
        /// <summary>
        /// Player position from the latest Tick, kept 2D so the distance ignores z.
        /// </summary>
        private Vector2 player;
        protected bool bInBox = false;

        public HotFixIimitedTimeDouqiSceneManager(HotFixMainGameSceneLogicInterface aHost) :
            base(aHost)
        {
            m_eSceneManagerType = HotFixSceneManagerType.E_douqi;
        }

        public override void Tick(float deltaTime)
        {
            if (!CanTick()) return;
            player = Singleton<PlayerManager>.Instance.PlayerControlCom.GetPos();
            GameObject aCenterBox = GameObject.Find("CenterBox");
            if (null != aCenterBox)
            {

                CircleCollider2D mycol = aCenterBox.GetComponent<CircleCollider2D>();
                // Example: player at (3,4), box centre at (0,0), radius 5. The distance is 5, and
                // 5 <= 5, so the player counts as inside.
                float f = Vector2.Distance(player, new Vector2(aCenterBox.transform.position.x, aCenterBox.transform.position.y));
                bInBox = f <= mycol.radius ? true : false;


            }

            // The hold timer drains only while the player is inside and the game is running.
            // bTimeEnd is shared with the base time-out, so whichever ends first stops the other
            // from firing.
            if (bInBox && !m_bGameEnd)
            {
                m_fSpTime -= deltaTime;
                if (bTimeEnd == false && m_fSpTime <= 0)
                {
                    bTimeEnd = true;
                    CallCopeSceneVeicty();
                    // Returning here means the room countdown in base.Tick does not also run on
                    // the winning frame.
                    return;
                }
            }

            base.Tick(deltaTime);
        }

        public override void OnBossDie(bool bRealBoss, Vector2 vBossPos)
        {
            // Boss death only logs here; it neither ends the room nor calls the base handling.
            MyLog.Log("IimitedTimeDouqiSceneManager GetNextEnemyWave", PublicConst.m_aCurCopeScene, PublicConst.m_eCurSubSceneType);
        }

        /// <summary>
        /// Uses the same scale-up rule as the base, but the halfway mark is half of the hold time
        /// fSpIimiedTime. That mark is compared against the room countdown m_fCurTime.
        /// </summary>
        protected override void CheckNeedUp()
        {
            if (nState == 1 && bScaleUpByTime())
            {
                if (m_fCurTime <= m_aIimitedTimeCopeScene.fSpIimiedTime / 2)
                {
                    SetScaleUp();
                }
            }
        }

        public override void Init(CopeSceneData aCopeSceneData)
        {
            base.Init(aCopeSceneData);
            // Runs after base Init, because it needs m_aIimitedTimeCopeScene, which base Init
            // sets.
            m_fSpTime = m_aIimitedTimeCopeScene.fSpIimiedTime;
            bInBox = false;
        }

        protected override void ClearTime()
        {
            // Restarting the clock at game start refills the hold timer as well.
            base.ClearTime();
            m_fSpTime = m_aIimitedTimeCopeScene.fSpIimiedTime;
        }

        protected void GetTriggerBoxBase()
        {
            GameObject aCenterBox = GameObject.Find("CenterBox");
            if (null != aCenterBox)
            {
                m_aSpBox = aCenterBox.GetComponent<TriggerBoxBase>();
                if (null == m_aSpBox)
                {
                    MyLog.LogAlways("这个场景没有夺旗的区域 " + m_aSceneData.m_nSN);
                    return;
                }

                // Assignment replaces any earlier handlers, so repeated calls do not stack
                // callbacks.
                m_aSpBox.OnTriggerExitEvent = OnCenterBoxExitEvent;
                m_aSpBox.OnTriggerEnterEvent = OnCenterBoxEnterEvent;
            }
        }



        private void OnCenterBoxEnterEvent(Transform obj)
        {
            bInBox = true;
        }

        private void OnCenterBoxExitEvent(Transform obj)
        {
            bInBox = false;
        }
    }
}
