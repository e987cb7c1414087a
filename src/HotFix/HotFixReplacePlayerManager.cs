/*
 * Lets a room run with a temporary player hero. StartGame stashes the real player, its pet and
 * every other control with listeners removed and objects hidden, then calls the SpawnPlayer hook
 * that subclasses fill in. Base enemy spawning, item drops and wave handling are switched off
 * here. Victory, defeat and OnTiaoLou all go through RestOldPlayer. It hands the temporary hero's
 * items to the real player, puts the real player where the temporary hero stood, reactivates the
 * stashed controls and destroys the temporary hero. While the room runs, SecondTick can drop gold
 * or items each second when the scene enables it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HotFix
{
    /// <summary>
    /// 替换玩家控制对象，然后做一些技能限制，比如，神剑手房间里只有火球术
    /// </summary>
    public class HotFixReplacePlayerManager : HotFixIimitedTimeSceneManagerBase
    {

        /// <summary>
        /// The real player while it is hidden. It is null when nothing is stashed, which makes
        /// RestOldPlayer do nothing.
        /// </summary>
        protected PlayerControl m_aOldPlayerControl = null;

        /// <summary>
        /// Controls hidden by SaveOldPlayer; RestOldPlayer re-adds them to PlayerManager.
        /// </summary>
        protected List<ControlBase> ltOldControl = new List<ControlBase>();
        public HotFixReplacePlayerManager(HotFixMainGameSceneLogicInterface aHost)
            :base(aHost)
        {
            
        }

        public override void OnPlayerDie(int nID)
        {
            Singleton<PlayerManager>.Instance.PlayerControlCom.Show(false);
            // Any death of the temporary hero ends the room as a defeat after a 1 second delay.
            m_aDelayTime.StartDelayFunction(1.0f, CallCopeSceneDefeated);
        }
        /// <summary>
        /// Enemy removals never advance waves here.
        /// </summary>
        public override void OnDelEnemyWave(int nID)
        {

        }

        protected override void StartGame()
        {
            base.StartGame();
            // SaveOldPlayer must run before SpawnPlayer. SpawnPlayerByAgs reads
            // m_aOldPlayerControl.nSN, and SaveOldPlayer nulls the PlayerControlCom slot that
            // SpawnPlayer fills. The camera is rebound only after the new player exists.
            SaveOldPlayer();
            SpawnPlayer();
            if (!m_aIimitedTimeCopeScene.bNotFollowPlayer) m_aSceneLogic.ReBindCameraFollow();
        }

        protected virtual void SpawnPlayer()
        {
        }


        public override void SecondTick()
        {
            if (bTimeEnd || m_bGameEnd) //这里没有&&m_bGameStart，因为boss波次无尽，关卡正式结束后，升级界面，则玩家一般会存在
                return;
            base.SecondTick();

            // One random drop per second, tagged with the current player's ID.
            if (m_aIimitedTimeCopeScene.bRefreshItem)
            {
                RefreshRandomItem(Singleton<PlayerManager>.Instance.PlayerControlCom.nID);
                
            }
        }

        protected void SaveOldPlayer()
        {
            //删除所有怪物和出怪刷新 。
            {
                m_aOldPlayerControl = Singleton<PlayerManager>.Instance.PlayerControlCom;
                // The slot is nulled so nothing acts on the hidden player until SpawnPlayer fills
                // it. The pet stays in its slot and is only deactivated.
                Singleton<PlayerManager>.Instance.PlayerControlCom = null;

                m_aOldPlayerControl.CallRemoveListener();
                m_aOldPlayerControl.gameObject.SetActive(false);
                
                if (null != Singleton<PlayerManager>.Instance.PetControlCom)
                {
                    
                    Singleton<PlayerManager>.Instance.PetControlCom.CallRemoveListener();
                    Singleton<PlayerManager>.Instance.PetControlCom.gameObject.SetActive(false);
                    
                }
            }

            // Removal goes through a copy, so RemoveControlBase is not called while
            // m_ltControlBase itself is being walked. Clear then leaves that list empty.
            List<ControlBase> tmp = new List<ControlBase>(); 
            List<ControlBase> ltController = Singleton<PlayerManager>.Instance.m_ltControlBase;
            for (int i = 0; i < ltController.Count; i++)
            {
                ltController[i].CallRemoveListener();
                ltController[i].gameObject.SetActive(false);

                ltOldControl.Add(ltController[i]);
                tmp.Add(ltController[i]);
            }
            for (int i = 0; i < tmp.Count; i++)
            {

                Singleton<PlayerManager>.Instance.RemoveControlBase(tmp[i]);
            }
            Singleton<PlayerManager>.Instance.m_ltControlBase.Clear();
        }

        protected void RestOldPlayer()
        {
            // Returns if nothing is stashed, so a second restore, for example OnTiaoLou after a
            // result, does nothing.
            if (null == m_aOldPlayerControl)
                return;

            // NewPlayer is the temporary hero; it is shown again and then replaced in the
            // PlayerManager slot.
            PlayerControl NewPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom;
            Singleton<PlayerManager>.Instance.PlayerControlCom.Show(true);
            Singleton<PlayerManager>.Instance.PlayerControlCom = m_aOldPlayerControl;
            // Items the temporary hero collected pass to the real player one entry at a time.
            if(NewPlayer.m_amapItemData.Count > 0)
            {
                foreach (var temp in NewPlayer.m_amapItemData)
                {
                    m_aOldPlayerControl.AddItemByOtherControl(temp.Key, temp.Value);
                }
            }

            if (!m_aIimitedTimeCopeScene.bNotFollowPlayer) m_aSceneLogic.ReBindCameraFollow();
            m_aOldPlayerControl.CallAddListener();
            // The real player reappears where the temporary hero stood, and the pet is moved there
            // too.
            m_aOldPlayerControl.transform.position = NewPlayer.transform.position;
            m_aOldPlayerControl.gameObject.SetActive(true);

            if (null != Singleton<PlayerManager>.Instance.PetControlCom)
            {
                Singleton<PlayerManager>.Instance.PetControlCom.CallAddListener();
                Singleton<PlayerManager>.Instance.PetControlCom.transform.position = NewPlayer.transform.position;
                Singleton<PlayerManager>.Instance.PetControlCom.gameObject.SetActive(true);
            }
            
            for (int i = 0; i < ltOldControl.Count; i++)
            {
                ltOldControl[i].CallAddListener();
                ltOldControl[i].gameObject.SetActive(true);
                Singleton<PlayerManager>.Instance.AddControlBase(ltOldControl[i]);
            }

            // The temporary hero is torn down only after everything has been read from it: it is
            // marked dead, detached, released and its object destroyed.
            NewPlayer.bDie = true;
            NewPlayer.CallRemoveListener();
            NewPlayer.Release();
            Singleton<ResouceLoadManager>.Instance.DestroyObj(NewPlayer.transform);
            NewPlayer = null;
            m_aOldPlayerControl = null;
            m_aSceneLogic.ResetInitPlayerUI();

            // The skill refresh is queued, not triggered, after the UI reset.
            Cmd_RefreshPlayerSkill cmd = new Cmd_RefreshPlayerSkill();
            Singleton<CommandManager>.Instance.VQueueCommand(cmd);
        }

        protected PlayerControl SpawnPlayerByAgs(Vector3 vPos)
        {
            
            // The new pawn uses the stashed player's hero data, so m_aOldPlayerControl must
            // already be set. The method returns null if loading fails, and the caller still has
            // to install the result as PlayerControlCom.
            DesignPlayerPawnData aPawnData = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[m_aOldPlayerControl.nSN];

            string path = aPawnData.m_astrMolude;
            GameObject obj_pawn = Singleton<ResouceLoadManager>.Instance.LoadObj(path);
            if (null == obj_pawn)
                return null;
            obj_pawn.transform.position = vPos;


            Pawn temp_pawn = obj_pawn.GetComponent<Pawn>();
            PlayerControl newPlayer = new PlayerControl();
            newPlayer.AttachPawn(temp_pawn, path);

            newPlayer.bEnemyWave = true;
           
            newPlayer.bUseAuto = false;
            newPlayer.bGuoGuanInvincible = false;
            return newPlayer;
        }

        /// <summary>
        /// Empty, so the base wave spawner creates no enemies.
        /// </summary>
        protected override void SpawnEnemy()
        {

        }

        public override void DoAfterRealSpawnEnemy(EnemyControl com)
        {
        }



        protected override void CallCopeSceneVeicty()
        {
            // Items are deleted before the restore here, but after the restore on defeat.
            MyLog.Log(" CallCopeSceneVeicty ", m_eSceneManagerType, "bDefeatedJieSuan", bDefeatedJieSuan);
            Singleton<PlayerManager>.Instance.DelAllItem();
            GameEndFun();

            RestOldPlayer();

            base.CallCopeSceneVeicty();
        }

        protected override void CallCopeSceneDefeated()
        {
            MyLog.Log(" CallCopeSceneDefeated ", m_eSceneManagerType, "bVeictyJieSuan", bVeictyJieSuan);
            // Defeat is dropped if victory is already settled; otherwise bDefeatedJieSuan marks
            // defeat as settled.
            if (bVeictyJieSuan)
            {
                return;
            }
            bDefeatedJieSuan = true;
            GameEndFun();
            // The real player is restored first, so the debuff below lands on it and not on the
            // temporary hero.
            RestOldPlayer();

            Singleton<PlayerManager>.Instance.DelAllItem();
            ClearMonster();

            BaseBuff buff = new BaseBuff(m_aDeBuff);
            Singleton<PlayerManager>.Instance.PlayerControlCom.AddBuff(buff);
           
            Singleton<UIManager>.Instance.OpenMessageBoxOne(m_aDeBuff.strDescribe, OnDefeatMessageBoxCall);
        }
        protected void OnDefeatMessageBoxCall()
        {
                // Checks the restored real player. If it is dead, the parent's defeat flow runs;
                // otherwise the run moves on to the next endless scene.
                if(Singleton<PlayerManager>.Instance.PlayerControlCom.bDie)
                {
                    m_aParentSceneManagerBase.OnDefeatedFun();
                }
                else
                {
                    m_aParentSceneManagerBase.AddEndLessIndex();
                    m_aParentSceneManagerBase.GotoNextScene();
                }
        }

        public void OnTiaoLou()
        {
            // Restores the real player and removes all monsters without settling a result.
            RestOldPlayer();
            ClearMonster();
        }

        public override void SpawnItemByEnemy(int nEnemyType, Vector3 vStartPos, int nBlengID)
        {
        }

        protected override void ShowRuleMsg()
        {
            // The rule text is a format string that receives the debuff description; StartGame
            // runs as the tip's callback.
            string s = string.Format(m_aCopeSceneData.strRuleDes, m_aDeBuff.strDescribe);
            m_aSceneLogic.m_aMainUI.OpenRandomRoomTip(m_aCopeSceneData.m_strShowCopeName, s, StartGame);
        }

       


        protected void RefreshControllerPos(Vector3 pos)
        {
            // Moves the player and every registered control to one point and resets each AI
            // component.
            Singleton<PlayerManager>.Instance.PlayerControlCom.SetPos(pos);
            List<ControlBase> ltController = Singleton<PlayerManager>.Instance.m_ltControlBase;
            for (int i = 0; i < ltController.Count; i++)
            {

                ltController[i].SetPos(pos);//这里是直接设置坐标，外部处理碰撞问题先
                AIControl aicontrol = ltController[i] as AIControl;
                if(null != aicontrol)
                {
                    aicontrol.RestAICom();
                }
              
            }
        }

        public override void Release()
        {
            // Unpauses the scene control and resets the camera before the base release.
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


        protected void RefreshRandomItem(int nBlengID)
        {
            // Drop weights are copied from scene data. Without them nothing spawns and only a log
            // line is written.
            List<float> ltScore = new List<float>();
            if (null != m_aIimitedTimeCopeScene.ltRefreshItemSkillW)
            {
                for (int i = 0; i < m_aIimitedTimeCopeScene.ltRefreshItemSkillW.Count; i++)
                {
                    ltScore.Add(m_aIimitedTimeCopeScene.ltRefreshItemSkillW[i]);
                }
            }
            else
            {
                MyLog.Log("没有配置技能掉落概率，SN ", m_aIimitedTimeCopeScene.m_nSN);
                return;
            }
            // The loop runs once. p splits evenly between a gold drop worth nRefreshItemGold and
            // one weighted item drop.
            for (int i = 0; i < 1; i++)
            {

                float p = UnityEngine.Random.Range(0f, 1f);
                Vector3 vTargetPos = MyTools.GetRandomPos(Vector3.zero, 0);

                if(p < 0.5f)
                {
                    int score = m_aIimitedTimeCopeScene.nRefreshItemGold;
                    m_aParentSceneManagerBase.DoRealSpawnGoldByEnemy(vTargetPos, nBlengID, score);
                }
                else
                {
                    m_aParentSceneManagerBase.DoRealSpawnItemByEnemy(vTargetPos, nBlengID, 1, ltScore);
                }
            }
        }
    }
}
