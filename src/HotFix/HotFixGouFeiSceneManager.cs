/*
 * Runs one match of the GouFei scene mode: it picks a scene and config at load, brings dead wave
 * units back after a fixed delay, spawns pickup items at tagged map points on a per-second timer,
 * offers random buff or talent picks, and ranks the player by kill count when the match ends. Free
 * spawn points live in a queue; an item takes one out and records it under the item's ID, and a
 * ControllSpawn command with bSpawn false puts it back. GetCurCopeSceneData must run before
 * SecondTick or GetRandomBuff, since both read the config and SN pool it fills. The end result
 * goes to the server as GouFeiEnd_C2S, and message 1004 carries back the rewards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotFix {

    /// <summary>
    /// 狗肥场景管理器
    /// </summary>
    public class HotFixGouFeiSceneManager : HotFixMySceneManager {

        /// <summary>
        /// Scene record picked at random from all GouFei scene records in GetCurCopeSceneData;
        /// supplies the map prefab and scene skills.
        /// </summary>
        private DesignGouFeiSceneData m_aDesignGouFeiSceneData;

        /// <summary>
        /// First GouFei config record, set in GetCurCopeSceneData; SecondTick and both item refresh
        /// methods read it, so it must be loaded first.
        /// </summary>
        private DesignGouFeiConfig m_aDesignGouFeiConfig = null;

        /// <summary>
        /// 每个怪物的击杀数
        /// </summary>
        public Dictionary<int, int> mapKillNum = new Dictionary<int, int>();

        /// <summary>
        /// Wave units waiting to respawn, one entry per ID, each with the seconds since death; Tick
        /// advances and drains it.
        /// </summary>
        public List<HotFixDieTime> m_ltDieTime = new List<HotFixDieTime>();

        //所有重生时间
        public float fAllResurgence = 2f;

        /// <summary>
        /// Scratch list rebuilt every Tick so that finished entries are removed from m_ltDieTime
        /// after the loop over it, not during it.
        /// </summary>
        private List<HotFixDieTime> ltResurgence = new List<HotFixDieTime>();

        //随机Item刷新时间
        private int nRefreshItemSecend = 0;

        // 随机buff用buff和天赋的sn
        private List<int> ltAllSN = new List<int>();

        // 获得随机buff次数
        private int nGetRandomBuffCount = 0;

        /// <summary>
        /// Player's final place. It stays 5 until OnHandle_GouFeiOver recomputes it, and Show and
        /// OnVicetyFun send whatever value it holds.
        /// </summary>
        private int nRank = 5;

        /// <summary>
        /// 游戏是否结束
        /// </summary>
        private bool bOver = false;

        /// <summary>
        /// Free item spawn points, used first in first out; RefreshMap fills it and released items
        /// add their point back.
        /// </summary>
        private Queue<Vector2> ltSpawnItemPos = new Queue<Vector2>();

        /// <summary>
        /// Spawn point of each live item, keyed by the item's control ID, so the point can be
        /// queued again when the item goes away.
        /// </summary>
        private Dictionary<int, Vector2> map_usePos = new Dictionary<int, Vector2>();

        public HotFixGouFeiSceneManager(HotFixMainGameSceneLogicInterface _MainGameSceneLogic) : base(
            _MainGameSceneLogic) {
            // Marks this manager as the GouFei type for code that checks m_eSceneManagerType.
            m_eSceneManagerType = HotFixSceneManagerType.E_goufei;
        }

        public override void Init(CopeSceneData aCopeSceneData) {
            base.Init(aCopeSceneData);
        }

        public override void Release() {
            base.Release();
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        protected override void AddListener() {
            // Each command and message handler added here has a matching removal in
            // RemoveListener; both lists must change together.
            base.AddListener();

            Singleton<CommandManager>.Instance.VAddListener(OnHandle_GouFeiOver, CommandType.RobberyOver);
            Singleton<CommandManager>.Instance.VAddListener(OnHandle_DieEnemyWave, CommandType.DieEnemyWave);
            Singleton<CommandManager>.Instance.VAddListener(OnHandle_GouFeiSelectBuff, CommandType.SelectGouFeiBuff);
            Singleton<CommandManager>.Instance.VAddListener(OnHandle_ControllSpawn, CommandType.ControllSpawn);

            // Message 1004 is the server's GouFei end reply, handled by OnHandleGouFeiEndS2C.
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage(1004,
                OnHandleGouFeiEndS2C);
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        protected override void RemoveListener() {
            base.RemoveListener();

            Singleton<CommandManager>.Instance.VRemoveListener(OnHandle_GouFeiOver, CommandType.RobberyOver);
            Singleton<CommandManager>.Instance.VRemoveListener(OnHandle_DieEnemyWave, CommandType.DieEnemyWave);
            Singleton<CommandManager>.Instance.VRemoveListener(OnHandle_GouFeiSelectBuff,
                CommandType.SelectGouFeiBuff);
            Singleton<CommandManager>.Instance.VRemoveListener(OnHandle_ControllSpawn, CommandType.ControllSpawn);

            // Removes the same delegate that AddListener registered for message 1004.
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage(1004,
                OnHandleGouFeiEndS2C);
        }

        private void OnHandleGouFeiEndS2C(NetEngine.MSGProtoBuf obj) {
            // Turns the server's end reply into the victory screen: rewards are copied one by one
            // into client reward objects, sorted, shown with the server's victory flag, and the
            // server's rank is queued as a player victory command.
            Proto.HotFix.GouFeiEnd_S2C GouFeiEnd_S2C_msg = Proto.HotFix.GouFeiEnd_S2C.Parser.ParseFrom(obj.Bytes);

            List<RewardVO_Client> ltRewardVO_Client = new List<RewardVO_Client>();
            for (int i = 0; i < GouFeiEnd_S2C_msg.Reward.Count; i++) {
                RewardVO_Client aRewardVO_Client = new RewardVO_Client();
                aRewardVO_Client.aCommonItemClass = new CommonItemClass();
                aRewardVO_Client.aCommonItemClass.sn = GouFeiEnd_S2C_msg.Reward[i].Sn;
                aRewardVO_Client.aCommonItemClass.lv = GouFeiEnd_S2C_msg.Reward[i].Lv;
                aRewardVO_Client.aCommonItemClass.num = GouFeiEnd_S2C_msg.Reward[i].Num;
                // The protocol carries the item type as a number; it is cast straight to
                // T_ItemType.
                aRewardVO_Client.aCommonItemClass.type = (T_ItemType) GouFeiEnd_S2C_msg.Reward[i].Type;
                aRewardVO_Client.is_high = GouFeiEnd_S2C_msg.Reward[i].IsHigh;
                aRewardVO_Client.is_New = GouFeiEnd_S2C_msg.Reward[i].IsNew;
                ltRewardVO_Client.Add(aRewardVO_Client);
            }
            // Sorting happens after all rewards are built, so the UI gets them in
            // HotFixTools.SortRewardVO order, not in the order the server sent them.
            ltRewardVO_Client.Sort(HotFixTools.SortRewardVO);
            m_aSceneLogic.m_aMainUI.SetShowVictoryLogicUIData(GouFeiEnd_S2C_msg.Victory, 0, ltRewardVO_Client,
                ShengJiangOrEqual.SHOW_DATA);

            Cmd_PlayerVictory aCmd_PlayerVictory = new Cmd_PlayerVictory();
            aCmd_PlayerVictory.nPaiming = GouFeiEnd_S2C_msg.NRank;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_PlayerVictory);
        }

        /// <summary>
        /// 控制控制器的创建
        /// </summary>
        /// <param name="cmd"></param>
        private void OnHandle_ControllSpawn(IEngineCommandData cmd) {
            Cmd_ControllSpawn msg = cmd as Cmd_ControllSpawn;
            // Only despawn notices matter here; a spawn notice (bSpawn true) leaves the pool
            // alone.
            if (msg.bSpawn) return;
            // Units that were never given an item point (such as wave enemies) have no entry and
            // are ignored; for items, the point goes back to the end of the queue and the entry is
            // dropped so it cannot be returned twice.
            if (map_usePos.ContainsKey(msg.nID)) {
                ltSpawnItemPos.Enqueue(map_usePos[msg.nID]);
                map_usePos.Remove(msg.nID);
            }
        }

        /// <summary>
        /// 选择狗肥场景buff
        /// </summary>
        /// <param name="cmd"></param>
        private void OnHandle_GouFeiSelectBuff(IEngineCommandData cmd) {
            // Builds the four weights from the scene data and passes them with index 0; the GouFei
            // override of GetRandomBuff draws uniformly from ltAllSN and does not read them.
            List<int> ltWeight = new List<int>();
            ltWeight.Add(m_aCopeSceneData.nRandombuffWeight1);
            ltWeight.Add(m_aCopeSceneData.nRandombuffWeight2);
            ltWeight.Add(m_aCopeSceneData.nRandombuffWeight3);
            ltWeight.Add(m_aCopeSceneData.nRandombuffWeight4);
            this.GetRandomBuff(ltWeight, 0);
        }

        public override void Tick(float deltaTime) {
            // Emptied before base.Tick so each frame only collects its own finished timers.
            ltResurgence.Clear();
            base.Tick(deltaTime);
            for (int i = 0; i < m_ltDieTime.Count; i++) {
                m_ltDieTime[i].fTime += deltaTime;
                // Example: with fAllResurgence 2 and deltaTime 0.5, fTime reaches 2.0 on the
                // fourth frame, which is not greater than 2, so the unit revives on the fifth
                // frame at 2.5.
                if (m_ltDieTime[i].fTime > fAllResurgence) {
                    ltResurgence.Add(m_ltDieTime[i]);
                }
            }

            for (int i = 0; i < ltResurgence.Count; i++) {
                // Revives first, then removes the timer; an ID with no control left is still
                // removed, so it is not retried.
                ResurgenceControl(ltResurgence[i].nId);
                m_ltDieTime.Remove(ltResurgence[i]);
            }
        }

        public override void SecondTick() {
            // After the match ends neither the base second logic nor item refresh runs.
            if (bOver) return;
            base.SecondTick();
            nRefreshItemSecend++;
            // Example: with a configured interval of 10, an item spawn is tried on the 10th, 20th,
            // 30th call and so on; an interval of 1 or less tries on every call.
            if (nRefreshItemSecend >= m_aDesignGouFeiConfig.nRefreshItemSecend) {
                nRefreshItemSecend = 0;
                RefreshRandomSceneItem(0);
            }
        }

        /// <summary>
        /// 狗肥弹出随机buff选择窗口
        /// </summary>
        /// <param name="ltWeight"></param>
        public override void GetRandomBuff(List<int> ltWeight, int nIndex) {
            List<int> ltRadom = new List<int>();
            // Each outer pass makes up to three random draws and keeps the first SN not yet
            // chosen; passes repeat until four distinct SNs are held, and a pass that only hits
            // SNs already chosen adds nothing.
            while (ltRadom.Count < 4) {
                for (int j = 0; j < 3; j++) {
                    int nIndexRandom = UnityEngine.Random.Range(0, ltAllSN.Count);
                    int nSN = ltAllSN[nIndexRandom];
                    if (!ltRadom.Contains(nSN)) {
                        ltRadom.Add(nSN);
                        break;
                    }
                }
            }

            Cmd_ShowGoToNextScene aCmd_ShowGoToNextScene = new Cmd_ShowGoToNextScene();
            aCmd_ShowGoToNextScene.ltBuffDataBase = null;
            aCmd_ShowGoToNextScene.ltCurRandomBuffData = new List<CurTalentBuffData>();
            // Each SN is looked up as a buff first and, only if that fails, as a talent; a talent
            // entry also gets the fixed GouFei skill SN. An SN that matches neither still leaves
            // an empty entry in the list.
            for (int i = 0; i < ltRadom.Count; i++) {
                CurTalentBuffData aCurTalentBuffData = new CurTalentBuffData();
                aCmd_ShowGoToNextScene.ltCurRandomBuffData.Add(aCurTalentBuffData);
                int nSN = ltRadom[i];
                BuffDataRealBase aBuffDataRealBase = GetBuffDataRealBaseBySN(nSN);
                if (aBuffDataRealBase != null) {
                    aCurTalentBuffData.m_aBuffDataRealBase = aBuffDataRealBase;
                }
                else {
                    DesignTalentData aDesignTalentData = GetDesignTalentDataBySN(nSN);
                    if (aDesignTalentData != null) {
                        aCurTalentBuffData.m_aDesignTalentData = aDesignTalentData;
                        aCurTalentBuffData.nSkillSN = PublicConst.GouFeiSkillSN;
                    }
                }
            }

            // Uses the count before the increment below, so picks are numbered 0, 1, 2 and so on.
            aCmd_ShowGoToNextScene.nIndex = nGetRandomBuffCount;
            aCmd_ShowGoToNextScene.t_CopeSceneType = m_aCopeSceneData.m_eCopeSceneType;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowGoToNextScene);
            // Pauses the scene logic while the pick window is open.
            m_aSceneLogic.bPuse = true;
            nGetRandomBuffCount++;
        }

        /// <summary>
        /// 通过sn获取天赋数据
        /// </summary>
        /// <param name="nSN"></param>
        /// <returns></returns>
        private DesignTalentData GetDesignTalentDataBySN(int nSN) {
            // Returns the talent record for the SN, or null when the lookup finds none.
            DesignTalentData aDesignTalentData =
                Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(
                    T_DesignData.E_DESIGNDATA_TALENTDATA, nSN);
            if (aDesignTalentData != null) return aDesignTalentData;
            return null;
        }

        /// <summary>
        /// 通过sn获取buff数据
        /// </summary>
        /// <param name="nSN"></param>
        /// <returns></returns>
        private BuffDataRealBase GetBuffDataRealBaseBySN(int nSN) {
            // The buff record is cast explicitly, so a record that exists but is not a
            // BuffDataRealBase throws InvalidCastException instead of returning null.
            BuffDataBase aBuffDataBase =
                Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<BuffDataBase>(T_DesignData.E_DESIGNDATA_BUFF,
                    nSN);
            if (aBuffDataBase != null) return (BuffDataRealBase) aBuffDataBase;
            return null;
        }

        /// <summary>
        /// 怪物死亡
        /// </summary>
        /// <param name="cmd"></param>
        private void OnHandle_DieEnemyWave(IEngineCommandData cmd) {
            Cmd_DieEnemyWave msg = cmd as Cmd_DieEnemyWave;
            // A unit already waiting to respawn is ignored, so a second death notice does not
            // restart its timer.
            for (int i = 0; i < m_ltDieTime.Count; i++) {
                if (m_ltDieTime[i].nId == msg.nID) return;
            }

            // Temporary buffs and bound bullets are cleared at death, so they do not carry over
            // when ResurgenceControl brings the unit back.
            ControlBase com = Singleton<PlayerManager>.Instance.GetControlBaseByID(msg.nID);
            if (com != null) {
                com.RemoveTempBuff();
                com.RemoveAllBindBullet();
            }

            HotFixDieTime hotFixDieTime = new HotFixDieTime();
            hotFixDieTime.nId = msg.nID;
            hotFixDieTime.fTime = 0;
            m_ltDieTime.Add(hotFixDieTime);
        }


        /// <summary>
        /// 狗肥结束
        /// </summary>
        /// <param name="cmd"></param>
        private void OnHandle_GouFeiOver(IEngineCommandData cmd) {
            // Guards against a second end command: only the first one computes the rank and opens
            // the score box.
            if (bOver) return;
            bOver = true;
            GameEndFun();
            Cmd_GouFeiOver msg = cmd as Cmd_GouFeiOver;
            int nOwnKillNum = Singleton<PlayerManager>.Instance.PlayerControlCom.nKillNum;
            string str = "";
            bool bFind = false;
            // Rank starts at 1 and grows by one for each wave unit with strictly more kills, so
            // ties do not push the player down. Example: own 5 kills against units with 7, 5 and 3
            // gives rank 2.
            nRank = 1;

            for (int i = 0; i < Singleton<PlayerManager>.Instance.m_ltControlBase.Count; i++) {
                // Only units flagged as wave enemies count for rank and appear on the scoreboard.
                if (!Singleton<PlayerManager>.Instance.m_ltControlBase[i].bEnemyWave) continue;
                if (nOwnKillNum < Singleton<PlayerManager>.Instance.m_ltControlBase[i].nKillNum) nRank++;
                // The player's line goes in front of the first listed unit with kills less than or
                // equal to the player's. With 7, 5, 3 in list order and 5 own kills, the text
                // reads unit 7, you 5, unit 5, unit 3.
                if (!bFind && nOwnKillNum >= Singleton<PlayerManager>.Instance.m_ltControlBase[i].nKillNum) {
                    bFind = true;
                    str = str + "你:" + nOwnKillNum.ToString() + "\n";
                }

                str = str + Singleton<PlayerManager>.Instance.m_ltControlBase[i].strName + ":" +
                      Singleton<PlayerManager>.Instance.m_ltControlBase[i].nKillNum.ToString() + "\n";
            }

            // If every listed unit has more kills, or there are none, the player's line is added
            // last.
            if (!bFind) {
                str = str + "你:" + nOwnKillNum.ToString();
            }

            // AI units are frozen while the score box is shown; other controls are paused later in
            // Show.
            for (int i = 0; i < Singleton<PlayerManager>.Instance.m_ltControlBase.Count; i++) {
                ControlBase com = Singleton<PlayerManager>.Instance.m_ltControlBase[i];
                AIControl aIControl = com as AIControl;
                if (aIControl != null) {
                    aIControl.SetPause(true);
                }
            }

            // Show runs as the box's callback, so the result is reported only after the box is
            // closed; the pause command below holds the game until then.
            Singleton<UIManager>.Instance.OpenMessageBoxOne(str, Show);
            Cmd_PauseGame cmdPause = new Cmd_PauseGame();
            cmdPause.nPause = 1;
            Singleton<CommandManager>.Instance.VTriggerCommand(cmdPause);
        }

        protected void Show() {
            // Sends the resume value that matches the pause sent in OnHandle_GouFeiOver, then ends
            // and pauses the scene for the result screen.
            Cmd_PauseGame cmdPause = new Cmd_PauseGame();
            cmdPause.nPause = -1;
            Singleton<CommandManager>.Instance.VTriggerCommand(cmdPause);
            GameEndFun();
            SetPause(true);
            //进入胜利画面 领取胜利物品
            Singleton<PlayerManager>.Instance.PauseAllControl(true);

            bool bVictory = true;
            // Places 1 to 3 count as victory; rank 4 or worse is reported as a loss.
            if (nRank > 3) {
                bVictory = false;
            }

            Proto.HotFix.GouFeiEnd_C2S GouFeiEnd_C2S_msg = new Proto.HotFix.GouFeiEnd_C2S();
            GouFeiEnd_C2S_msg.ResultVO = new Proto.HotFix.FightResultVO();
            GouFeiEnd_C2S_msg.ResultVO.Victory = bVictory;
            // The result VO gets its victory flag before SetFightResultVO fills in the rest, and
            // the rank goes beside it in the same message.
            SetFightResultVO(GouFeiEnd_C2S_msg.ResultVO, false);
            GouFeiEnd_C2S_msg.NRank = nRank;
            NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.GouFeiEndC2S, GouFeiEnd_C2S_msg);


            Dictionary<string, object> MapDataBoby = new Dictionary<string, object>();
            MapDataBoby.Add("killnum", PlayerManager.Instance.PlayerControlCom.nKillNum);
            MapDataBoby.Add("dienum", PlayerManager.Instance.PlayerControlCom.nDieNum);
            MapDataBoby.Add("nRank", nRank);
            // The analytics event name follows the same victory flag that is sent to the server.
            if (bVictory) {
                StatisticsManager.Instance.TrackEvent("Key_GouFeiVictory", MapDataBoby);
            }
            else {
                StatisticsManager.Instance.TrackEvent("Key_GouFeifail", MapDataBoby);
            }
        }

        /// <summary>
        /// Ends the match at once without the score box: sets bOver, pauses every control, logs the
        /// event, and reports a loss.
        /// </summary>
        public override void OnTiaoLou() {
            bOver = true;
            Cmd_PauseGame cmdPause = new Cmd_PauseGame();
            cmdPause.nPause = -1;
            Singleton<CommandManager>.Instance.VTriggerCommand(cmdPause);
            Singleton<PlayerManager>.Instance.PauseAllControl(true);
            GameEndFun();
            SetPause(true);

            Dictionary<string, object> MapDataBoby = new Dictionary<string, object>();
            MapDataBoby.Add("killnum", PlayerManager.Instance.PlayerControlCom.nKillNum);
            MapDataBoby.Add("dienum", PlayerManager.Instance.PlayerControlCom.nDieNum);
            StatisticsManager.Instance.TrackEvent("Key_GouFeiTiaolou", MapDataBoby);

            // A local value, so the rank sent here is always 5 and the nRank field is not changed.
            int nRank = 5;
            bool bVictory = false;
            Proto.HotFix.GouFeiEnd_C2S GouFeiEnd_C2S_msg = new Proto.HotFix.GouFeiEnd_C2S();
            GouFeiEnd_C2S_msg.ResultVO = new Proto.HotFix.FightResultVO();
            GouFeiEnd_C2S_msg.ResultVO.Victory = bVictory;
            SetFightResultVO(GouFeiEnd_C2S_msg.ResultVO, false);
            GouFeiEnd_C2S_msg.NRank = nRank;
            NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.GouFeiEndC2S, GouFeiEnd_C2S_msg);
        }

        /// <summary>
        /// Brings a dead unit back with full HP and MP at a position from MyTools.GetRandomPos
        /// around the origin, clears its death and GouFei flags, and queues a resurgence command
        /// for other listeners; an ID with no control does nothing.
        /// </summary>
        protected void ResurgenceControl(int nID) {
            ControlBase com = Singleton<PlayerManager>.Instance.GetControlBaseByID(nID);
            if (com != null) {
                com.m_aPlayerData.CurHP = com.m_aPlayerData.CurMaxHP;
                com.m_aPlayerData.CurMP = com.m_aPlayerData.CurMaxMP;
                Vector3 aPos = MyTools.GetRandomPos(Vector3.zero);
                com.SetPos(aPos);
                com.gameObject.SetActive(true);
                com.Show(true);
                com.bDie = false;
                com.bGouFei = false;
                Cmd_ResurgenceEnemyWave msg = new Cmd_ResurgenceEnemyWave();
                msg.nID = nID;
                Singleton<CommandManager>.Instance.VQueueCommand(msg);

                // Only AI units get the spawn effect, placed at the position just set.
                if (com.m_PlayerType == T_PlayerType.AI) {
                    var _effect =
                        Singleton<ResouceLoadManager>.Instance.LoadObj(
                            "Assets/Art/pgbundle/Prefer/Effect/Effect_zhandou/Effect_tongyong/package_effect_tongyong/effect_rougou_chusheng.prefab");
                    _effect.transform.position = com.transform.position;
                }
            }
        }

        /// <summary>
        /// Does nothing; wave deaths in this mode are tracked through OnHandle_DieEnemyWave and
        /// Tick.
        /// </summary>
        public override void OnDelEnemyWave(int nID) {
        }

        /// <summary>
        /// 获取要用怪物波次数据
        /// </summary>
        /// <returns></returns>
        protected override List<HotFixEnemyPath> GetSpawnEnemyPath() {
            // Copies the configured GouFei paths, then drops one entry by the index the scene
            // logic holds; entries after it move down one place, and an index outside the list
            // throws ArgumentOutOfRangeException.
            List<HotFixEnemyPath> ltPath = new List<HotFixEnemyPath>();
            ltPath.AddRange(GetMonsterPath(Singleton<GameRunTimeData>.Instance.arrGouFeiPath));
            //删除大乱斗怪物
            ltPath.RemoveAt(m_aSceneLogic.nDaluandouIndex);
            return ltPath;
        }

        protected override void SpawnEnemy() {
            // Clears the base class spawn queues before refilling them, so paths from an earlier
            // call are not kept.
            ltPrePath.Clear();
            ltDoSpawnEnemyAgs.Clear();
            ltPrePath.AddRange(GetSpawnEnemyPath());
            //本局只生成一次
            nPrePathIndex = 0;

            // Queues a resurgence command for the player's own control ID as the match starts.
            Cmd_ResurgenceEnemyWave aCmd_ResurgenceEnemyWave = new Cmd_ResurgenceEnemyWave();
            aCmd_ResurgenceEnemyWave.nID = PlayerManager.Instance.PlayerControlCom.nID;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ResurgenceEnemyWave);
        }

        protected override EnemyControl DoRealSpawnEnemy(HotFixEnemyPath aEnemyPath, int nIndex, Vector3 vPos) {
            EnemyControl enemy = SpawnEnemyByEnemyPath(aEnemyPath, vPos);
            // The camp is offset from GOUFEIENEMY_1 by the spawn index, so index 2 gets
            // GOUFEIENEMY_1 + 2 and each spawned enemy falls in its own camp.
            enemy.m_eCamp = T_Camp.GOUFEIENEMY_1 + nIndex;
            enemy.bEnemyWave = aEnemyPath.bWave;
            //先这样处理技能装载一次，不然会有3次
            enemy.InitSkill();
            Cmd_ControllSpawn cmd = new Cmd_ControllSpawn();
            // Announces the new enemy through ControllSpawn before the post-spawn kill bonus is
            // added.
            cmd.SetData(true, false, enemy);
            Singleton<CommandManager>.Instance.VTriggerCommand(cmd);
            DoAfterRealSpawnEnemy(enemy);
            return enemy;
        }

        public override void DoAfterRealSpawnEnemy(EnemyControl com) {
            // When the challenge has the GouFei kill-or-die factor, each spawned enemy starts with
            // extra kills equal to the factor value, truncated toward zero (2.7 gives 2); this
            // raises the counts that OnHandle_GouFeiOver ranks against.
            if (Singleton<ChallengeDataManager>.Instance.HasFactorDataTypeKey(T_FactorDataType
                .Factor_GouFeiAllUnit_EnemyKillOrDie)) {
                FactorData aFactorData =
                    Singleton<ChallengeDataManager>.Instance.GetCurFactorData(T_FactorDataType
                        .Factor_GouFeiAllUnit_EnemyKillOrDie);
                com.nKillNum += (int) aFactorData.fValue;
            }
        }

        /// <summary>
        /// Does nothing; the player's own death leaves the match running in this mode.
        /// </summary>
        public override void OnPlayerDie(int nID) {
        }

        /// <summary>
        /// 失败
        /// </summary>
        public override bool OnDefeatedFun() {
            // Queues the defeat display and returns true.
            Cmd_ShowPlayerDefeat cmdShowPlayerDefeat = new Cmd_ShowPlayerDefeat();
            Singleton<CommandManager>.Instance.VQueueCommand(cmdShowPlayerDefeat);
            return true;
        }

        public override void OnVicetyFun() {
            // Reports a win with the current nRank field, which is still 5 unless
            // OnHandle_GouFeiOver has already run.
            Proto.HotFix.GouFeiEnd_C2S GouFeiEnd_C2S_msg = new Proto.HotFix.GouFeiEnd_C2S();
            GouFeiEnd_C2S_msg.ResultVO = new Proto.HotFix.FightResultVO();
            GouFeiEnd_C2S_msg.ResultVO.Victory = true;
            SetFightResultVO(GouFeiEnd_C2S_msg.ResultVO, false);
            GouFeiEnd_C2S_msg.NRank = nRank;
            NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.GouFeiEndC2S, GouFeiEnd_C2S_msg);
        }

        /// <summary>
        /// 狗肥这种特殊用了场景代替，直接从配置获取要创建的场景数据,通过数据创建场景
        /// </summary>
        /// <returns></returns>
        public override void GetCurCopeSceneData() {
            // Takes the first entry of the config table, so the table needs at least one record.
            List<DesignDataBase> ltData =
                Singleton<GameRunTimeData>.Instance.GetLtDesignDataBaseByType(T_DesignData
                    .E_DESIGNDATA_GOUFEI_CONFIG).Values.ToList<DesignDataBase>();
            m_aDesignGouFeiConfig = ltData[0] as DesignGouFeiConfig;

            List<DesignDataBase> ltData1 =
                Singleton<GameRunTimeData>.Instance.GetLtDesignDataBaseByType(T_DesignData
                    .E_DESIGNDATA_GOUFEISCENE).Values.ToList<DesignDataBase>();
            // Random.Range with integers excludes the upper bound, so any of the scene records can
            // be chosen, from index 0 to Count - 1.
            m_aDesignGouFeiSceneData = ltData1[UnityEngine.Random.Range(0, ltData1.Count)] as DesignGouFeiSceneData;

            m_aSceneLogic.LoadMap(m_aDesignGouFeiSceneData.m_strMapPreferName);

            if (m_aDesignGouFeiSceneData.ltSceneSpSkillData != null) {
                m_aSceneLogic.AddSkillBySceneSpSkillData(m_aDesignGouFeiSceneData.ltSceneSpSkillData);
            }

            // Appends to ltAllSN without clearing it first, so a second call would add the same
            // SNs again. Absent lists are skipped.
            if (m_aDesignGouFeiConfig.ltRandomBuff != null) {
                ltAllSN.AddRange(m_aDesignGouFeiConfig.ltRandomBuff);
            }

            if (m_aDesignGouFeiConfig.ltRandomTianFu != null) {
                ltAllSN.AddRange(m_aDesignGouFeiConfig.ltRandomTianFu);
            }
            if (m_aDesignGouFeiConfig.ltRandomSpBuff != null) {
                ltAllSN.AddRange(m_aDesignGouFeiConfig.ltRandomSpBuff);
            }
        }

        protected void RefreshRandomSceneItem(int nBlengID) {
            // Checks for a configured item list before taking a point, so an unconfigured scene
            // does not use up a spawn point.
            if (m_aDesignGouFeiConfig.ltSceneItem == null) return;
            Vector2 aPos = GetSceneItemPos();
            // GetSceneItemPos returns Vector2.zero when the queue is empty, and that ends the
            // refresh.
            if (aPos == Vector2.zero) return;
            List<int> items = m_aDesignGouFeiConfig.ltSceneItem;
            // Picks one item SN uniformly from the config list; the carrier unit is always the
            // MoveItemSN pawn.
            int n = items[UnityEngine.Random.Range(0, items.Count)];
            T_GameItemType eType = T_GameItemType.GameSceneItem;
            int nItemSN = n;
            int nNum = 1;
            var enemypawn =
                Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(
                    T_DesignData.E_DESIGNDATA_ENEMYPAWNDATA, PublicConst.MoveItemSN);
            // The prefab loads over several frames; everything below runs in the callback, using
            // the point and item already picked. If the load returns null the point is neither
            // used nor put back in the queue.
            Singleton<ResouceLoadManager>.Instance.LoadResourceFraming(enemypawn.m_astrMolude, (obj) => {
                if (obj == null) return;
                obj.transform.position = aPos;
                obj.transform.rotation = Quaternion.identity;
                //寻路组件添加
                Pawn pawn = obj.GetComponent<Pawn>();
                ControlBase controlBase = MyTools.GetEnemyControlClassByType(enemypawn.controltype);
                EnemyControl enemyControl = controlBase as EnemyControl;
                enemyControl.AttachPawn(pawn, enemypawn.m_astrMolude);
                Singleton<PlayerManager>.Instance.AddControlBase(enemyControl);

                // Init sets the camp to ENEMY, and the next line then overrides it with the item
                // camp, so the order matters.
                enemyControl.Init(enemypawn.m_nSN, T_PlayerType.Enemy, T_Camp.ENEMY);
                enemyControl.m_eCamp = T_Camp.GOUFEIITEM_1;

                // Stored after Init so the key is the control's ID, which the despawn handler uses
                // to return the point.
                map_usePos[enemyControl.nID] = aPos;

                MoveItemControl moveItemControl = enemyControl as MoveItemControl;
                moveItemControl.InitDropItem(eType, nItemSN, nNum);
                Cmd_ControllSpawn cmd = new Cmd_ControllSpawn();
                cmd.SetData(true, false, enemyControl);
                Singleton<CommandManager>.Instance.VTriggerCommand(cmd);
            });
        }

        /// <summary>
        /// Like RefreshRandomSceneItem, but the dropped item is rolled: a coin flip picks an item
        /// SN from ltItemSN with count 10, or else a weighted skill reward in which a gold result
        /// uses the rolled coin amount.
        /// </summary>
        protected void RefreshRandomItem(int nBlengID) {
            // Takes a point before the weight check below, so returning there does not put the
            // point back.
            Vector2 aPos = GetSceneItemPos();
            List<float> ltBeatRobLootWeight = new List<float>();
            if (m_aDesignGouFeiConfig.ltRefreshItemSkillW != null) {
                for (int i = 0; i < m_aDesignGouFeiConfig.ltRefreshItemSkillW.Count; i++) {
                    ltBeatRobLootWeight.Add(m_aDesignGouFeiConfig.ltRefreshItemSkillW[i]);
                }
            }
            else {
                MyLog.Log("没有配置技能掉落概率，SN ", m_aDesignGouFeiSceneData.m_nSN);
                return;
            }

            if (aPos == Vector2.zero) return;

            float fGold = UnityEngine.Random.Range(0f, 1f);
            T_GameItemType eType = T_GameItemType.Coin;
            int nItemSN = ItemBase.GoldSN;
            int nNum = 1;
            if (fGold < 0.5f) {
                nNum = 10;
                eType = T_GameItemType.Coin;
                nItemSN = m_aDesignGouFeiConfig.ltItemSN[
                    UnityEngine.Random.Range(0, m_aDesignGouFeiConfig.ltItemSN.Count)];
            }
            else {
                int tempCoinNum = 0;
                List<int> nSkillSNs =
                    MyTools.GetRandomSkillReaward(1, ltBeatRobLootWeight, out tempCoinNum);
                // The helper asks for one reward, and the gold SN in slot 0 means coins in the
                // amount it returned through tempCoinNum.
                if (nSkillSNs[0] == ItemBase.GoldSN) {
                    //金币
                    nNum = tempCoinNum;
                }
                else {
                    nNum = 1;
                    eType = T_GameItemType.Skill;
                    nItemSN = nSkillSNs[0];
                }
            }

            var enemypawn =
                Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(
                    T_DesignData.E_DESIGNDATA_ENEMYPAWNDATA, PublicConst.MoveItemSN);
            Singleton<ResouceLoadManager>.Instance.LoadResourceFraming(enemypawn.m_astrMolude, (obj) => {
                if (obj == null) return;
                obj.transform.position = aPos;
                obj.transform.rotation = Quaternion.identity;
                //寻路组件添加
                Pawn pawn = obj.GetComponent<Pawn>();
                ControlBase controlBase = MyTools.GetEnemyControlClassByType(enemypawn.controltype);
                EnemyControl enemyControl = controlBase as EnemyControl;
                enemyControl.AttachPawn(pawn, enemypawn.m_astrMolude);
                Singleton<PlayerManager>.Instance.AddControlBase(enemyControl);

                enemyControl.Init(enemypawn.m_nSN, T_PlayerType.Enemy, T_Camp.ENEMY);
                enemyControl.m_eCamp = T_Camp.GOUFEIITEM_1;
                map_usePos[enemyControl.nID] = aPos;
                MoveItemControl moveItemControl = enemyControl as MoveItemControl;
                moveItemControl.InitDropItem(eType, nItemSN, nNum);
                Cmd_ControllSpawn cmd = new Cmd_ControllSpawn();
                cmd.SetData(true, false, enemyControl);
                Singleton<CommandManager>.Instance.VTriggerCommand(cmd);
            });
        }

        /// <summary>
        /// Returns the oldest free point, or Vector2.zero when none is left.
        /// </summary>
        private Vector2 GetSceneItemPos() {
            if (ltSpawnItemPos.Count > 0) {
                return ltSpawnItemPos.Dequeue();
            }
            return Vector2.zero;
        }

        public override void RefreshMap() {
            // Both the queue and the in-use map are reset, so items spawned before this call no
            // longer give their points back.
            ltSpawnItemPos.Clear();
            map_usePos.Clear();
            GameObject[] itemPoss = GameObject.FindGameObjectsWithTag("SceneSpawnItemPos");
            if (itemPoss == null || itemPoss.Length == 0) return;
            for (int i = 0; i < itemPoss.Length; i++) {
                // Each tagged object's world position becomes a Vector2, and its z value is
                // dropped.
                ltSpawnItemPos.Enqueue(itemPoss[i].transform.position);
            }
        }
    }
}
