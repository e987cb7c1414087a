/*
 * Runs one fight session. It holds one active scene manager, built to match the current scene
 * type, and passes ticks, deaths, defeats, rewards and UI requests on to it. For looping scene
 * types it also steps through the scene's SceneData list one layer at a time, using nEndLessIndex
 * as the zero-based layer counter. On each layer it decides whether to swap in a random sub-room
 * with its own manager and map, and it swaps back to the normal manager afterwards. It also scales
 * monster stats by layer, rolls and spawns enemy item drops, and sends a full fight snapshot to
 * the server before each next scene. Call Init, then CreateManager, then GetNextSceneData and
 * GotoNextScene for each layer, and Release at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto.HotFix;
using System.Linq;

namespace HotFix
{
    public class HotFixParentSceneManagerBase
    {
        /// <summary>
        /// The manager that currently runs the scene. GetNormalCopeSceneData replaces it when a
        /// random room starts or ends. Only Tick and Release check it for null; every other
        /// forwarding method calls it directly.
        /// </summary>
        public HotFixMySceneManager m_aMySceneManager;
        /// <summary>
        /// The scene logic handed to every manager that CreateManagerByType builds. It is also used
        /// to load maps and to notify sub-room changes.
        /// </summary>
        public HotFixMainGameSceneLogicInterface m_aSceneLogic;
        /// <summary>
        /// A non-null value means a random sub-room is active, and many methods branch on it.
        /// Setting a non-null value passes its SN to ChangeSubCopeSceneData. Setting null only
        /// clears the field and notifies nothing.
        /// </summary>
        public CopeSceneData SubCopeSceneData
        {
            get
            {
                return m_aSubCopeSceneData;
            }
            set
            {
                m_aSubCopeSceneData = value;
                if (m_aSubCopeSceneData != null)
                {
                    m_aSceneLogic.ChangeSubCopeSceneData(m_aSubCopeSceneData.m_nSN);
                }
            }
        }
        protected CopeSceneData m_aSubCopeSceneData = null;
        /// <summary>
        /// The main scene taken from PublicConst.m_aCurCopeScene in CreateManager. Its SceneData
        /// list and its type drive the layer stepping.
        /// </summary>
        public CopeSceneData m_aCopeSceneData;
        /// <summary>
        /// The SceneData last handed to the manager by GetNextSceneData.
        /// </summary>
        protected SceneData m_aSceneData;
        /// <summary>
        /// How many SceneData entries have been consumed. It is also written into the fight save.
        /// </summary>
        public int nSceneDataIndex = 0;
        /// <summary>
        /// Zero-based layer counter, so the displayed layer is this value plus 1. It is raised only
        /// by AddEndLessIndex and can be seeded from challenge factor data.
        /// </summary>
        public int nEndLessIndex = 0;
        /// <summary>
        /// Raised together with nEndLessIndex and sent in the fight save.
        /// </summary>
        public int nRealWuJinCount = 0;
        /// <summary>
        /// Maps a challenge buff SN to its stack count. GetRealWuJinTiaozhanBuff fills it, and
        /// RealWuJinDoAfterRealSpawnEnemy applies it to each spawned enemy.
        /// </summary>
        public Dictionary<int, int> mapRealWuJinTiaozhanBuff = new Dictionary<int, int>();
        private float m_fCurRealWuJinUpScale = 0;
        /// <summary>
        /// Counts the normal layers since the last random room. Each one adds 0.3 to the room
        /// chance in GetNormalCopeSceneData. It starts at 1 and is reset to 0 when a room is
        /// entered.
        /// </summary>
        private int nNormalCopeCount = 1;
        private RealWuJinCopeScene m_aRealWuJinCopeScene;//真无尽的一些情况特殊处理
        /// <summary>
        /// Layer index at which the map link monster was last rerolled. The value -1 forces a
        /// reroll on the first call.
        /// </summary>
        public int LastRereshMapLayer = -1;
        /// <summary>
        /// The link monster SN chosen at the last reroll. Layers between rerolls reuse it.
        /// </summary>
        public int LastRereshMapSN = 0;

        /// <summary>
        /// The layer index at which the next random room is forced. It stays 0 until the first room
        /// is scheduled.
        /// </summary>
        public int nRandomRoomLayer = 0;
        /// <summary>
        /// Level design data for the current main level and level, loaded in Init. It supplies stat
        /// growth, the final layer and unlock skills.
        /// </summary>
        public DesignChuangguanLvData m_aCurChuangguanLvData;
        /// <summary>
        /// Per-enemy-type drop counts for the current level, loaded in Init and read by
        /// GetItemDropNumByMonsterTypeAndItemType.
        /// </summary>
        public DesignItemDrop m_aDesignItemDrop;
        #region 初始化

        /// <summary>
        /// Only stores the scene logic. Init and CreateManager must both run before the other
        /// methods can be used.
        /// </summary>
        public HotFixParentSceneManagerBase(HotFixMainGameSceneLogicInterface aSceneLogic)
        {
            m_aSceneLogic = aSceneLogic;
        }

        /// <summary>
        /// Registers the handlers for item spawning and for TiaoLou. RemoveListener must undo each
        /// registration, and Release calls it.
        /// </summary>
        protected virtual void AddListener()
        {
            Singleton<CommandManager>.Instance.VAddListener(OnHandleSpawnItem, CommandType.SPAWNITEM);
            Singleton<CommandManager>.Instance.VAddListener(OnHandleTiaoLou, CommandType.TIAOLOU);
        }

        protected virtual void RemoveListener()
        {
            Singleton<CommandManager>.Instance.VRemoveListener(OnHandleSpawnItem, CommandType.SPAWNITEM);
            Singleton<CommandManager>.Instance.VRemoveListener(OnHandleTiaoLou, CommandType.TIAOLOU);
        }

        /// <summary>
        /// In a looping scene this clears all items and lets a player-replacing sub-room react. It
        /// then sets the TiaoLou flag, ends the game, pauses through a command and runs the parent
        /// defeat flow. Other scene types only set the flag and forward the call to the manager.
        /// </summary>
        private void OnHandleTiaoLou(IEngineCommandData cmd)
        {
            if (MyTools.IsLoopCopeData(PublicConst.m_eCurSceneType))
            {
                Singleton<PlayerManager>.Instance.DelAllItem();
                if (SubCopeSceneData != null && SubCopeSceneData.bReplacePlayer)
                {
                    // When the active sub-room replaces the player, the current manager is treated
                    // as HotFixReplacePlayerManager so it can handle the jump itself.
                    HotFixReplacePlayerManager pl = m_aMySceneManager as HotFixReplacePlayerManager;
                    pl.OnTiaoLou();
                }

                // The flag is set before the end and defeat calls below, so they all run with it
                // already on.
                PublicConst.bTiaolou = true;
                m_aMySceneManager.GameEndFun();
                var Cmd = new Cmd_OnPauseControll();
                Cmd.bPause = true;
                Singleton<CommandManager>.Instance.VTriggerCommand(Cmd);
                OnDefeatedFun();
            }
            else
            {
                PublicConst.bTiaolou = true;
                m_aMySceneManager.OnTiaoLou();
            }
        }
        #endregion
        /// <summary>
        /// Maps a scene type to the manager class that runs it. Each manager gets the same scene
        /// logic. Normal, BOSS, PVE and any type not listed fall back to the base
        /// HotFixMySceneManager.
        /// </summary>
        private HotFixMySceneManager CreateManagerByType(T_CopeSceneType eType)
        {
            switch (eType)
            {
                case T_CopeSceneType.Normal:
                case T_CopeSceneType.BOSS:
                case T_CopeSceneType.PVE:
                    return new HotFixMySceneManager(m_aSceneLogic);
                case T_CopeSceneType.DaLuanDou:
                    return new HotFixDaLuanDouSceneManager(m_aSceneLogic);
                case T_CopeSceneType.ShouWeiZhanJing:
                    return new HotFixGouFeiSceneManager(m_aSceneLogic);

                case T_CopeSceneType.TaFang:
                    return new HotFixTaFangSceneManager(m_aSceneLogic);
                case T_CopeSceneType.BossKill:
                    return new HotFixBossSceneManager(m_aSceneLogic);
                case T_CopeSceneType.RealWuJin:
                    return new HotFixRealWujinSceneManager(m_aSceneLogic);
                case T_CopeSceneType.IimitedTime:
                    return new HotFixIimitedTimeSceneManagerBase(m_aSceneLogic);
                case T_CopeSceneType.IimitedTimeDouQi:
                    return new HotFixIimitedTimeDouqiSceneManager(m_aSceneLogic);
                case T_CopeSceneType.GOLD:
                    return new HotFixGoldSceneManager(m_aSceneLogic);
                case T_CopeSceneType.TwoBoss:
                    return new HotFixTwoBossSceneManager(m_aSceneLogic);
                case T_CopeSceneType.RandomSkill:
                    return new HotFixRandomSkillSceneManager(m_aSceneLogic);

                case T_CopeSceneType.ShenJianShou:
                    return new HotFixShenjianshouSceneManager(m_aSceneLogic);
                case T_CopeSceneType.MOSHI:
                    return new HotFixMoShiSceneManager(m_aSceneLogic);
                case T_CopeSceneType.JINGXIANG:
                    return new HotFixMirrorSceneManager(m_aSceneLogic);
                case T_CopeSceneType.SHANBI:
                    return new HotFixShanBiSceneManager(m_aSceneLogic);
                case T_CopeSceneType.ZIYUAN:
                    return new HotFixZiYuanSceneManager(m_aSceneLogic);
                case T_CopeSceneType.SHOP:
                    return new HotFixShopSceneManager(m_aSceneLogic);
                case T_CopeSceneType.SummonShop:
                    return new HotFixSummonShopSceneManager(m_aSceneLogic);
                case T_CopeSceneType.SISHEN:
                    return new HotFixSiShenSceneManager(m_aSceneLogic);
            }
            return new HotFixMySceneManager(m_aSceneLogic);
        }

        /// <summary>
        /// The order matters here. It builds the manager for the current scene type and prepares
        /// random buffs for that type. For Normal scenes it picks a link monster and loads that map
        /// before CreateMap. It links the manager back to this parent before Init, then seeds
        /// challenge data last.
        /// </summary>
        public void CreateManager()
        {
            m_aMySceneManager = CreateManagerByType(PublicConst.m_eCurSceneType);
            Singleton<RandomBuffManager>.Instance.InitCurBuff(PublicConst.m_eCurSceneType);
            m_aCopeSceneData = PublicConst.m_aCurCopeScene;
            if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.Normal)
            {
                RandomSceneLinkMonsterData();
                // GetMapPreferPath returns null for an empty name and otherwise returns the given
                // name.
                string strMapPreferName = GetMapPreferPath(PublicConst.m_nCurSceneLinkMonsterSN, m_aCopeSceneData.m_strMapPreferName);
                m_aSceneLogic.LoadMap(strMapPreferName);
            }
            else if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.ShouWeiZhanJing)
            {
                // ShouWeiZhanJing scenes let the manager fetch its cope data before the map is
                // created.
                m_aMySceneManager.GetCurCopeSceneData();
            }
            m_aSceneLogic.CreateMap();
            m_aMySceneManager.m_aParentSceneManagerBase = this;
            m_aMySceneManager.Init(m_aCopeSceneData);
            InitChallengeData();
        }
        /// <summary>
        /// Seeds nEndLessIndex from the index factor of the current challenge. It does nothing when
        /// PublicConst.bHasRunTimeData is set, so a counter already held is left alone. For
        /// example, a factor value of 10 gives nEndLessIndex 9, which is displayed as layer 10.
        /// </summary>
        private void InitChallengeData()
        {
            if (PublicConst.bHasRunTimeData) return;
            if (Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData != null)
            {
                if (Singleton<ChallengeDataManager>.Instance.HasFactorDataTypeKey(T_FactorDataType.T_FactorDataType_Index))
                {
                    FactorData aa = Singleton<ChallengeDataManager>.Instance.GetCurFactorData(T_FactorDataType.T_FactorDataType_Index);
                    if (aa != null)
                    {
                        nEndLessIndex = (int)Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData.m_aSub.m_aFactorData.fValue - 1;
                    }
                }
            }
        }
        /// <summary>
        /// Advances the layer, records the new one-based layer with the current main level and
        /// level, and advances the WuJin count. For example, going from index 4 to 5 writes layer
        /// 6.
        /// </summary>
        public void AddEndLessIndex()
        {
            nEndLessIndex++;
            MyTools.WriteEnterLayer(nEndLessIndex + 1, PublicConst.CurNormalMainLv, PublicConst.CurNormalLv);
            nRealWuJinCount++;
        }

        /// <summary>
        /// In looping scenes a fight save is sent first, using the counters as they stand before
        /// this scene. In a sub-room the manager always gets the room's first SceneData, while
        /// nSceneDataIndex still increases. Otherwise it gets the next entry of the main list, and
        /// nothing happens once the list is used up.
        /// </summary>
        public void GetNextSceneData()
        {
            if (MyTools.IsLoopCopeData(PublicConst.m_eCurSceneType))
            {
                int nSubCopeSceneSN = 0;
                if (SubCopeSceneData != null)
                {
                    nSubCopeSceneSN = SubCopeSceneData.m_nSN;
                }
                // The sub-room SN goes into the save's RandomRoomSN, and 0 is sent when no room is
                // active.
                SendSaveFightAsg(m_aSceneLogic.nFuHuoCount, nEndLessIndex, nRealWuJinCount, nSceneDataIndex, mapRealWuJinTiaozhanBuff, LastRereshMapSN,LastRereshMapLayer, nRandomRoomLayer,nSubCopeSceneSN);
            }
            if (SubCopeSceneData != null)
            {
                m_aSceneData = SubCopeSceneData.ltSceneDataObj[0];
                nSceneDataIndex++;
                m_aMySceneManager.GetNextSceneData(m_aSceneData);
            }
            else
            {
                if (nSceneDataIndex < m_aCopeSceneData.ltSceneDataObj.Count)
                {
                    m_aSceneData = m_aCopeSceneData.ltSceneDataObj[nSceneDataIndex];
                    nSceneDataIndex++;
                    m_aMySceneManager.GetNextSceneData(m_aSceneData);
                }
            }
        }

        /// <summary>
        /// Moves to the next layer. It rerolls the link monster if due, lets the random-room logic
        /// swap managers and maps, then has the manager fetch its data and advance, and refreshes
        /// the layer shown in the UI. Normal scenes also request item drops, and the player is told
        /// the layer. Nothing after the reroll runs if nSceneDataIndex has passed the end of the
        /// list.
        /// </summary>
        public void GotoNextScene()
        {
            if (MyTools.IsLoopCopeData(m_aCopeSceneData.m_eCopeSceneType) )
            {
                // In looping scenes an index that has reached the end of the list is set to 5. The
                // check below then passes whenever the list holds more than five entries, so the
                // loop keeps going from that entry.
                if (!(nSceneDataIndex < m_aCopeSceneData.ltSceneDataObj.Count))
                {
                    nSceneDataIndex = 5;
                }
            }

            RandomSceneLinkMonsterData();
            MyLog.Log("Parent Scene  GotoNextScene",PublicConst.m_eCurSceneType,PublicConst.m_eCurSubSceneType, "nSceneDataIndex ",nSceneDataIndex, " AllCount= ", m_aCopeSceneData.ltSceneDataObj.Count);
            if (nSceneDataIndex < m_aCopeSceneData.ltSceneDataObj.Count)
            {
                GetRealWuJinCopeSceneData();
                GetNormalCopeSceneData();
                m_aMySceneManager.GetCurCopeSceneData();
                m_aMySceneManager.GotoNextScene();
                m_aSceneLogic.SetMainUILayer();
                if (PublicConst.m_eCurSceneType == T_CopeSceneType.Normal)
                {
                    // Splits the layer's monster count between gold and level drops by the two
                    // weights. For example, weights 3 and 1 with 20 monsters give gold 15 and
                    // level 5. The 1.0f factor makes the sum a float so that the divisions are not
                    // integer divisions.
                    float _fAll = 1.0f * PublicConst.m_aCurCopeScene.m_ltPuTongJingYinW[0] + PublicConst.m_aCurCopeScene.m_ltPuTongJingYinW[1];
                    float gold = m_aMySceneManager.m_aSceneData.nAllMonsterNum * PublicConst.m_aCurCopeScene.m_ltPuTongJingYinW[0] / _fAll;
                    float level = m_aMySceneManager.m_aSceneData.nAllMonsterNum * PublicConst.m_aCurCopeScene.m_ltPuTongJingYinW[1] / _fAll;
                    // The drop request takes the one-based layer, which is nEndLessIndex + 1.
                    U3DToHotFixHelp.GetItemDrop(m_aCurChuangguanLvData.nMainLv, m_aCurChuangguanLvData.nLv, m_aCurChuangguanLvData.nLayer, nEndLessIndex+1, gold, level);
                }
                if (Singleton<PlayerManager>.Instance.PlayerControlCom != null)
                {
                    // The player control receives the zero-based layer index.
                    Singleton<PlayerManager>.Instance.PlayerControlCom.OnEnterLayer(nEndLessIndex);
                }
            }

        }

        /// <summary>
        /// Draws random buffs from the runtime pool for up to 1000 tries. Buffs with no max-count
        /// entry are skipped. A new buff is added with count 1, and a held buff gains a stack only
        /// while it is below its max. For example, a buff with max 2 that is already held twice is
        /// retried. It returns 0 when every try fails, for instance when every buff in the pool is
        /// at its max.
        /// </summary>
        protected int GetRealWuJinTiaozhanBuff()
        {
            int nRandomBuffSn = 0;
            int nCount = Singleton<GameRunTimeData>.Instance.ltRealWuJinTiaozhanBuff.Count;
            int loopCount = 1000;

            while (loopCount > 0)
            {
                loopCount--;
                int nInt = UnityEngine.Random.Range(0, nCount);
                BuffDataRealBase aBuffDataRealBase = Singleton<GameRunTimeData>.Instance.ltRealWuJinTiaozhanBuff[nInt];
                int nSN = aBuffDataRealBase.m_nSN;
                if (!Singleton<GameRunTimeData>.Instance.map_RealWuJinTiaozhanBuffCount.ContainsKey(nSN))
                {
                    continue;
                }

                if (!mapRealWuJinTiaozhanBuff.ContainsKey(nSN))
                {
                    nRandomBuffSn = nSN;
                    mapRealWuJinTiaozhanBuff.Add(nSN, 1);
                    break;
                }
                else
                {
                    int nMaxCount = Singleton<GameRunTimeData>.Instance.map_RealWuJinTiaozhanBuffCount[nSN];

                    if (nMaxCount > mapRealWuJinTiaozhanBuff[nSN])
                    {
                        mapRealWuJinTiaozhanBuff[nSN] += 1;
                        nRandomBuffSn = nSN;
                        break;
                    }
                }
            }
            return nRandomBuffSn;
        }

        protected void GetRealWuJinCopeSceneData()
        {

        }
        /// <summary>
        /// Applies only to Normal scenes. It picks a new link monster when none has been picked yet
        /// or when at least BossLayer layers have passed since the last pick. For example, with
        /// BossLayer 5 and a last pick at layer 0, layer 5 rerolls because 5 - 0 &gt; 4. Otherwise
        /// the stored SN is restored.
        /// </summary>
        public void RandomSceneLinkMonsterData(bool bReresh = false)
        {
            if (PublicConst.m_eCurSceneType != T_CopeSceneType.Normal)
            {
                return;
            }
            if (LastRereshMapLayer < 0 || (nEndLessIndex - LastRereshMapLayer) > PublicConst.BossLayer-1 )
            {
                // The first guided fight uses a fixed SN. Otherwise up to 100 random picks are
                // made until one differs from the current SN. If the map list holds only the
                // current SN, it stays unchanged after the 100 tries.
                if (!GuideRandomSceneLinkMonsterData())
                {
                    int loopCount = 100;

                    while (loopCount > 0)
                    {
                        loopCount--;
                        int nInt = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.ltMapData.Count);
                        if (PublicConst.m_nCurSceneLinkMonsterSN != Singleton<GameRunTimeData>.Instance.ltMapData[nInt])
                        {
                            PublicConst.m_nCurSceneLinkMonsterSN = Singleton<GameRunTimeData>.Instance.ltMapData[nInt];
                            break;
                        }
                    }
                }
                // The last-pick SN and layer are stored so that later layers can reuse the pick
                // until the next reroll is due.
                LastRereshMapSN = PublicConst.m_nCurSceneLinkMonsterSN;
                LastRereshMapLayer = nEndLessIndex;
                // Each preload prefab listed for the new link monster that is not already in the
                // enemy pool is loaded and then destroyed at once, so only the effect of the load
                // remains.
                DesignPreLoad a = Singleton<GameRunTimeData>.Instance.GetDesignPreLoad(PublicConst.m_nCurSceneLinkMonsterSN);
                if (a != null)
                {
                    for (int i = 0; i < a.ltScene.Count; i++)
                    {
                        bool isExist = EngineFactory.EnemyPool.IsPrefabsExist(a.ltScene[i]);
                        if (isExist)
                        {
                            continue;
                        }
                        GameObject go = Singleton<ResouceLoadManager>.Instance.LoadObj(a.ltScene[i], null);
                        if (go != null)
                        {
                            Singleton<ResouceLoadManager>.Instance.DestroyObj(go.transform);
                        }

                    }
                }
                // A full garbage collection is forced only on reroll layers, after the preload
                // churn.
                GC.Collect();
            }
            else
            {
                PublicConst.m_nCurSceneLinkMonsterSN = LastRereshMapSN;
            }
        }

        /// <summary>
        /// Returns true and sets the fixed first-fight SN only during the first guided fight.
        /// </summary>
        private bool GuideRandomSceneLinkMonsterData()
        {
            if (MyTools.bGuideFirstFight())
            {
                PublicConst.m_nCurSceneLinkMonsterSN = HotFixPublicConst.FirstFightMonsterSN;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decides whether this layer becomes a random room. It applies only to Normal scenes from
        /// layer index 1 on. Before any room has been scheduled, a roll from index 2 on succeeds
        /// when (r - 0.3 × normal count) ≤ 0.3. A count of 1 gives a 60% chance, 2 gives 90%, and 3
        /// or more always succeeds. After the first room, rooms appear only at the scheduled layer.
        /// Later checks override this: a test SN, boss layers, the guided fight and subcopesn.
        /// </summary>
        protected void GetNormalCopeSceneData()
        {
            if (m_aCopeSceneData.m_eCopeSceneType != T_CopeSceneType.Normal)
            {
                return;
            }

            if (nEndLessIndex < 1)
            {
                return;
            }
            float fRandom = 0.3f;
            bool bNeedToBuffScene = false;
            if (nEndLessIndex > 1 && nRandomRoomLayer  == 0)
            {
                float ff = UnityEngine.Random.Range(0f, 1f);
                ff -= nNormalCopeCount * 0.3f;
                bNeedToBuffScene = ff <= fRandom;
            }
            else if (nEndLessIndex == nRandomRoomLayer)
            {
                bNeedToBuffScene = true;
            }


            int nRandomRoomSN = 0;
            //强行指定下一个随机场景 测试mod
            if (PublicConst.bHasRunTimeData && Singleton<GameData>.Instance.m_aSaveRunTimeData.nRandomRoomSN!=0)
            {
                // The saved test SN is cleared once read, so it forces a room on one layer only.
                nRandomRoomSN = Singleton<GameData>.Instance.m_aSaveRunTimeData.nRandomRoomSN;
                Singleton<GameData>.Instance.m_aSaveRunTimeData.nRandomRoomSN = 0;
                bNeedToBuffScene = true;
            }
            //这一层
            int tempLayer = nEndLessIndex + 1;
            // A layer whose one-based number is a multiple of BossLayer never becomes a room. For
            // example, with BossLayer 5, index 9 is layer 10, so no room.
            if (tempLayer % PublicConst.BossLayer == 0)
            {
                bNeedToBuffScene = false;
            }
            //主线指南关不出随机
            if (MyTools.bGuideFirstFight())
            {
                bNeedToBuffScene = false;
            }
            if (PublicConst.subcopesn > 0)
            {
                // With a fixed subcopesn, rooms fall on every even layer index, whatever was
                // decided above.
                bNeedToBuffScene = nEndLessIndex % 2 == 0;
            }
            if (bNeedToBuffScene)
            {
                // Entering a room resets the normal-layer count.
                nNormalCopeCount = 0;
                // Schedules the next room 4 to 6 layers ahead, because the integer Range excludes
                // its maximum. A slot that lands on a boss layer moves one layer earlier. For
                // example, index 8 plus 6 gives 14, whose layer 15 is a multiple of 5, so the room
                // moves to index 13.
                nRandomRoomLayer = (nEndLessIndex + UnityEngine.Random.Range(4, 7));
                int tempLayer1 = (nRandomRoomLayer + 1);
                if (tempLayer1 % PublicConst.BossLayer == 0)
                {
                    nRandomRoomLayer = nRandomRoomLayer - 1;
                }
                int nRandomSN = 0;
                if (PublicConst.bHasRunTimeData && nRandomRoomSN != 0)
                {
                    nRandomSN = nRandomRoomSN;
                }
                else
                {
                    // The room SN comes from the test SN if one is set, otherwise from a random
                    // entry of the room list, and subcopesn overrides both.
                    int aInt = UnityEngine.Random.Range(0, Singleton<GameRunTimeData>.Instance.m_ltRandomNormalCopeSceneSN.Count);
                    nRandomSN = Singleton<GameRunTimeData>.Instance.m_ltRandomNormalCopeSceneSN[aInt];

                }

                if (PublicConst.subcopesn > 0)
                {
                    nRandomSN = PublicConst.subcopesn;
                }
                // Assigning the property notifies the scene logic of the new room SN.
                SubCopeSceneData = Singleton<GameRunTimeData>.Instance.GetSubCopeSceneDataBySN(nRandomSN);
                if (SubCopeSceneData == null)
                {
                    MyLog.LogError("错误的SubCopeSceneData ", nRandomSN, "PublicConst.subcopesn", PublicConst.subcopesn);
                }

                PublicConst.m_eCurSubSceneType = SubCopeSceneData.m_eCopeSceneType;
                // The old manager is released before being replaced. The new one is built for the
                // room's type, the room's map is loaded, and the parent link is set before Init
                // with the room data.
                if (m_aMySceneManager != null)
                {
                    m_aMySceneManager.Release();
                }
                m_aMySceneManager = CreateManagerByType(SubCopeSceneData.m_eCopeSceneType);
                m_aSceneLogic.LoadMap(SubCopeSceneData.m_strMapPreferName);
                m_aMySceneManager.m_aParentSceneManagerBase = this;
                m_aMySceneManager.Init(SubCopeSceneData);

                // Tells listeners the new manager type. Time-limited rooms also pass their two
                // timer display flags.
                var Cmd = new Cmd_ChangeRealWuJinType();
                var d = SubCopeSceneData as IimitedTimeCopeScene;
                if (d != null)
                {
                    Cmd.bShowIimiedTime = d.bShowIimiedTime;
                    Cmd.bShowSpIimiedTime = d.bShowSpIimiedTime;
                }
                Cmd.eType = (int)m_aMySceneManager.m_eSceneManagerType;
                Singleton<CommandManager>.Instance.VQueueCommand(Cmd);
            }
            else
            {
                // A normal layer after a room, found by the manager not being the normal type,
                // rebuilds the normal setup. It rerolls the link monster, releases the room
                // manager, clears the sub-room, rebuilds the manager from the main scene type and
                // loads the normal random map.
                nNormalCopeCount++;

                if (m_aMySceneManager.m_eSceneManagerType != HotFixSceneManagerType.E_Normal)
                {
                    RandomSceneLinkMonsterData(true);
                    m_aMySceneManager.Release();
                    SubCopeSceneData = null;
                    PublicConst.m_eCurSubSceneType = T_CopeSceneType.Normal;
                    m_aMySceneManager = CreateManagerByType(m_aCopeSceneData.m_eCopeSceneType);
                    string strMapPreferName = GetMapPreferPath(PublicConst.m_nCurSceneLinkMonsterSN, PublicConst.NormalRandomMapPrefer);
                    m_aSceneLogic.LoadMap(strMapPreferName);
                    m_aMySceneManager.m_aParentSceneManagerBase = this;
                    m_aMySceneManager.Init(m_aCopeSceneData);

                    var Cmd = new Cmd_ChangeRealWuJinType();
                    // SubCopeSceneData was cleared just above, so the cast gives null and the
                    // timer flags keep their default values.
                    var d = SubCopeSceneData as IimitedTimeCopeScene;
                    if (d != null)
                    {
                        Cmd.bShowIimiedTime = d.bShowIimiedTime;
                        Cmd.bShowSpIimiedTime = d.bShowSpIimiedTime;
                    }
                    Cmd.eType = (int)m_aMySceneManager.m_eSceneManagerType;
                    Singleton<CommandManager>.Instance.VQueueCommand(Cmd);
                }
                else
                {
                    // Staying on normal layers only loads a fresh map for the current link
                    // monster.
                    string strMapPreferName = GetMapPreferPath(PublicConst.m_nCurSceneLinkMonsterSN, PublicConst.NormalRandomMapPrefer);
                    m_aSceneLogic.LoadMap(strMapPreferName);
                }

            }
        }
        /// <summary>
        /// Returns null for a null or empty name and otherwise returns strName. Because fRandm is
        /// fixed at 0, the else branch runs whenever the SN has design map data, and
        /// PublicConst.m_CurDesigneSceneMapData is cleared for such SNs.
        /// </summary>
        public string GetMapPreferPath(int nSN, string strName)
        {
            string strMapPreferName = strName;
            if (string.IsNullOrEmpty(strMapPreferName))
            {
                return null;
            }
            if (Singleton<GameRunTimeData>.Instance.m_mapSceneMapData.ContainsKey(nSN))
            {
                float fRandm = 0;
                if (fRandm > 0.5f)
                {
                    int nCount = Singleton<GameRunTimeData>.Instance.m_mapSceneMapData[nSN].Count;
                    int aInt = UnityEngine.Random.Range(0, nCount);
                    PublicConst.m_CurDesigneSceneMapData = Singleton<GameRunTimeData>.Instance.m_mapSceneMapData[nSN][aInt];
                    strMapPreferName = PublicConst.m_CurDesigneSceneMapData.m_strmapprePath;
                }
                else
                {
                    PublicConst.m_CurDesigneSceneMapData = null;
                }
            }
            return strMapPreferName;
        }

        /// <summary>
        /// A win inside a sub-room of a looping scene advances the layer, then grants the room
        /// reward for the new index. ZIYUAN rooms get only OnSpReward. Other rooms get GetSpBuff
        /// when OnSpReward returns false. A win outside a room goes to the manager's OnVicetyFun,
        /// and the layer is not advanced here.
        /// </summary>
        public void OnCopeSceneVeicty()
        {
            Singleton<PlayerManager>.Instance.SetItemBaseActive();
            MyLog.Log("ParentScene OnCopeSceneVeicty", PublicConst.m_eCurSubSceneType);
            if (SubCopeSceneData != null)
            {
                if (CanRandomRoom())
                {
                    AddEndLessIndex();
                    int aa = nEndLessIndex;
                    if (SubCopeSceneData.m_eCopeSceneType == T_CopeSceneType.ZIYUAN)
                    {
                        m_aMySceneManager.OnSpReward(aa);
                    }
                    else
                    {
                        
                        if (!m_aMySceneManager.OnSpReward(aa))
                        {
                            m_aMySceneManager.GetSpBuff(aa);
                        }
                    }

                }
            }
            else
            {
                m_aMySceneManager.OnVicetyFun();
            }
        }
        /// <summary>
        /// The manager handles a defeat first. When it returns false, the parent's default defeat
        /// flow runs. A sub-room defeat in a non-looping scene does nothing here.
        /// </summary>
        public void OnCopeSceneDefeated()
        {
            Singleton<PlayerManager>.Instance.SetItemBaseActive();
            if (SubCopeSceneData != null)
            {
                if (CanRandomRoom())
                {
                    MyLog.Log("OnCopeSceneDefeated  ", SubCopeSceneData.m_eCopeSceneType);
                    if (!m_aMySceneManager.OnDefeatedFun())
                    {
                        OnDefeatedFun();
                    }
                }
            }
            else
            {
                if (!m_aMySceneManager.OnDefeatedFun())
                {
                    OnDefeatedFun();
                }
            }
        }
        #region
        /// <summary>
        /// Ends the game and pauses it. Normal scenes mark the run as defeated, then either report
        /// the challenge result through the network path or compute the reward from the layer
        /// reached. Other scene types queue the defeat screen.
        /// </summary>
        public void OnDefeatedFun()
        {
            m_aMySceneManager.GameEndFun();
            m_aMySceneManager.SetPause(true);
            if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.Normal)//处理记录进度问题
            {
                PublicConst.bCopeDefeated = true;
                if (PublicConst.bUseNet)
                {
                    m_aMySceneManager.ChallengeORNot(false);
                }
                else
                {
                    m_aMySceneManager.CalculateRewardNew(nEndLessIndex);
                }
            }
            else
            {
                Cmd_ShowPlayerDefeat aCmd = new Cmd_ShowPlayerDefeat();
                Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
            }
        }
        //输了
        public void OnPlayerDie(int nID)
        {
            
            m_aMySceneManager.OnPlayerDie(nID);
        }
        //BOSS 死亡
        public void OnBossDie(Vector2 vPos)
        {

            m_aMySceneManager.OnBossDie(true, vPos);
        }
        //当怪物死亡
        public void OnDelEnemyWave(int nID)
        {
            m_aMySceneManager.OnDelEnemyWave(nID);
        }
        #endregion
        /// <summary>
        /// The manager is ticked every frame. SecondTick fires once the accumulated time reaches 1
        /// second, and the timer then resets to 0, dropping any surplus. For example, with 0.4 s
        /// frames the timer goes 0.4, 0.8, 1.2, fires, and restarts from 0. Time accumulates even
        /// while there is no manager.
        /// </summary>
        public void Tick(float fDeltaTime)
        {
            m_fTime += fDeltaTime;
            if (m_aMySceneManager != null)
            {
                m_aMySceneManager.Tick(fDeltaTime);
                if (m_fTime >= 1.0f)
                {
                    m_fTime = 0;
                    m_aMySceneManager.SecondTick();
                }
            }
        }

        public void ShowRewardUI(List<KeyValue> lt)
        {
            m_aMySceneManager.ShowRewardUI(lt);
        }

        public void GetDaluandouRandomSkill()
        {
            m_aMySceneManager.GetDaluandouRandomSkill();
        }

        public void GetTaFangRandomHero()
        {
            m_aMySceneManager.GetTaFangRandomHero();
        }

        public void GetRandomBuff(List<int> lt, int nIndex)
        {
            m_aMySceneManager.GetRandomBuff(lt, nIndex);
        }

        /// <summary>
        /// Releases the current manager, if any, and unregisters both command handlers.
        /// </summary>
        public void Release()
        {
            if (m_aMySceneManager != null) m_aMySceneManager.Release();
            RemoveListener();
        }
        /// <summary>
        /// Registers the listeners, resets the sub-scene type to Normal and loads the level and
        /// drop design data for the current main level and level. Later methods that spawn items
        /// and advance layers read this data.
        /// </summary>
        public void Init()
        {
           
            AddListener();
            PublicConst.m_eCurSubSceneType = T_CopeSceneType.Normal;
            m_aCurChuangguanLvData = Singleton<GameRunTimeData>.Instance.GetChuangguanLvData(PublicConst.CurNormalMainLv, PublicConst.CurNormalLv);
            m_aDesignItemDrop = Singleton<GameRunTimeData>.Instance.GetItemDropData(PublicConst.CurNormalMainLv, PublicConst.CurNormalLv);
        }
        #region
        public void RefreshMap()
        {
            m_aMySceneManager.RefreshMap();
        }

        public void GetTaFangRandomBuff()
        {
            m_aMySceneManager.GetTaFangRandomBuff();
        }
        #endregion

        /// <summary>
        /// Monster scaling applies only when the main scene is Normal.
        /// </summary>
        public void SetScaleUpMonsterValue(ControlBase com, int nType)
        {
            if (m_aCopeSceneData.m_eCopeSceneType == T_CopeSceneType.Normal)
            {
                SetScaleUpMonsterValueNormal(com, nType);
            }
        }
        /// <summary>
        /// Stats grow linearly with the zero-based layer. For example, initial HP 100 and growth 20
        /// at index 4 give 180. A non-zero global HP offset is added, with the result kept at least
        /// 1. Both max and current HP are set. Challenge plus and sub factors not marked for the
        /// player are then added to the monster.
        /// </summary>
        private void SetScaleUpMonsterValueNormal(ControlBase com, int nType)
        {
            if(m_aCurChuangguanLvData==null)
                return;
            int nLayerIndex = nEndLessIndex;
            // nType must be a valid index into all four growth lists.
            int nInitHp = m_aCurChuangguanLvData.ltInitHp[nType];
            int nInitAttack = m_aCurChuangguanLvData.ltInitAttack[nType];
            int nAddHp = m_aCurChuangguanLvData.ltAddHp[nType];
            int nAddAttack = m_aCurChuangguanLvData.ltAddAttack[nType];

            int Hp_Value = nInitHp + (int)(nLayerIndex * (nAddHp));
            int Attack_value = nInitAttack + (int)(nLayerIndex * (nAddAttack));
            if (PublicConst.AddEnemyHp != 0)
            {
                Hp_Value += PublicConst.AddEnemyHp;
                if (Hp_Value <= 0)
                {
                    Hp_Value =1;
                }
               
            }
            com.m_aPlayerData.BaseMaxHP = Hp_Value;
            com.m_aPlayerData.CurHP = Hp_Value;
            com.m_aPlayerData.BaseAttack = Attack_value;

            if (Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData == null)
                return;
            if (Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData.m_aPlus != null)
                if (!Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData.m_aPlus.m_aFactorData.bPlayer)
                    com.AddChallengData(Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData.m_aPlus);

            if (Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData.m_aSub != null)
                if (!Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData.m_aSub.m_aFactorData.bPlayer)
                    com.AddChallengData(Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData.m_aSub);
        }

        /// <summary>
        /// Queues the defeat screen only when the main scene is a looping type.
        /// </summary>
        public void OnParentDefeatedFun()
        {
            MyLog.Log("ParentScene OnParentDefeatedFun",m_aCopeSceneData.m_eCopeSceneType, PublicConst.m_eCurSubSceneType);
            if (CanRandomRoom())
            {
                Cmd_ShowPlayerDefeat aCmd = new Cmd_ShowPlayerDefeat();
                Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
            }
        }

        /// <summary>
        /// True exactly when the main scene type is a looping type. Rooms are only counted and
        /// rewarded in that case.
        /// </summary>
        public bool CanRandomRoom()
        {
            if (MyTools.IsLoopCopeData(m_aCopeSceneData.m_eCopeSceneType))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles spawn-item commands in Normal scenes for enemies only. An enemy with its own
        /// weights uses them. An enemy with a special type uses the config table for that type.
        /// Every other enemy goes through the manager's per-type drop path.
        /// </summary>
        protected void OnHandleSpawnItem(IEngineCommandData cmd)
        {
            if (PublicConst.m_eCurSceneType!= T_CopeSceneType.Normal)
            {
                return;
            }
            Cmd_SpawnItem aCmd_SpawnItem = cmd as Cmd_SpawnItem;
            ControlBase aControlBase = Singleton<PlayerManager>.Instance.GetControlBaseByID(aCmd_SpawnItem.nID);
            if (aControlBase != null && aControlBase is EnemyControl)
            {
                EnemyControl a = aControlBase as EnemyControl;
                if (a.bUseSelfItemRandomWeight)
                {
                    SpawnItemBySelfWeight(aControlBase.transform.position, aCmd_SpawnItem.nBlengID, a.m_aItemRandomWeight, a.bSplitGold);

                }
                else if (a.nSpeiceType > 0)
                {
                    SpawnItemBySpeiceEnemy(a.nSpeiceType, aControlBase.transform.position, aCmd_SpawnItem.nBlengID);
                }
                else

                {
                    m_aMySceneManager.SpawnItemByEnemy((int)aControlBase.nEnemyType, aControlBase.transform.position, aCmd_SpawnItem.nBlengID);
                }


            }
        }

        public void SpawnItemBySelfWeight(Vector3 vStartPos, int nBlengID, ItemRandomWeight a, bool bSplit = false)
        {
            // The gold amount is random between 1 and the weight's gold number times its scale,
            // adjusted by the config's random gold factor.
            int nGoldNum = MyTools.GetRandomGold(1, a.nGoldNum * a.nGoldScale, Singleton<GameRunTimeData>.Instance.m_aConfigData.fRandomGold);
            SpawnItemByItemRandomWeight(vStartPos, nBlengID, a, nGoldNum, bSplit);
        }
        /// <summary>
        /// Special types are 1-based indexes into the config weight list. A type beyond the list is
        /// ignored.
        /// </summary>
        public void SpawnItemBySpeiceEnemy(int nSpeiceType, Vector3 vStartPos, int nBlengID)
        {
            int nIndex = nSpeiceType - 1;
            if (nIndex >= Singleton<GameRunTimeData>.Instance.m_aConfigData.ltSpeiceWeight.Count)
                return;
            ItemRandomWeight a = Singleton<GameRunTimeData>.Instance.m_aConfigData.ltSpeiceWeight[nIndex];
            int nGoldNum = 0;
            nGoldNum = MyTools.GetRandomGold(1, a.nGoldNum * a.nGoldScale, Singleton<GameRunTimeData>.Instance.m_aConfigData.fRandomGold);
            SpawnItemByItemRandomWeight(vStartPos, nBlengID, a, nGoldNum, false);
        }
        /// <summary>
        /// The base HP drop chance is 3%, plus the player's PassiveTalent002 value. For example, a
        /// value of 0.02 gives 5%. Without a player the chance stays at 3%.
        /// </summary>
        private float GetHpItemW()
        {
            float f = 0.03f;
            PlayerControl c = Singleton<PlayerManager>.Instance.PlayerControlCom;
            if (c != null)
            {
                float d = c.m_aPlayerData.GetSpecialBuffValue(T_SubSpecialBuff.PassiveTalent002);
                f = f + d;

            }

            return f;
        }

        /// <summary>
        /// The same rule for MP drops, using PassiveTalent003.
        /// </summary>
        private float GetMpItemW()
        {
            float f = 0.03f;
            PlayerControl c = Singleton<PlayerManager>.Instance.PlayerControlCom;
            if (c != null)
            {
                float d = c.m_aPlayerData.GetSpecialBuffValue(T_SubSpecialBuff.PassiveTalent003);
                f = f + d;

            }

            return f;
        }

        /// <summary>
        /// Types 0 and 1 read their own high level-up chance. A boss at exactly layer index 30 or
        /// 45 reads the entry after its own type. Every other type reads its own entry.
        /// </summary>
        private float GetHigItem(int nEnemyType)
        {
            if (nEnemyType < 2)
                return Singleton<GameRunTimeData>.Instance.m_ltSceneSkillHigLvUpItemDrop[nEnemyType];
            else if (nEnemyType == (int)T_EEnemyType.BOSS)
            {
                if (nEndLessIndex == 30)
                    nEnemyType = nEnemyType + 1;
                if (nEndLessIndex == 45)
                    nEnemyType = nEnemyType + 1;
            }
            return Singleton<GameRunTimeData>.Instance.m_ltSceneSkillHigLvUpItemDrop[nEnemyType];
        }

        /// <summary>
        /// Each drop category rolls on its own, so one death can yield several items. Gold and
        /// skill counts get a random offset of -1, 0 or +1, because the integer Range excludes its
        /// maximum. Skill and level-up items spawn only for a positive count. The high level-up
        /// count has no offset. The counts rolled are recorded at the end, with 0 for categories
        /// that did not roll.
        /// </summary>
        public void SpawnItemByItemRandomWeightNew(Vector3 vStartPos, int nBlengID, int nEnemyType, bool bSplit = false)
        {
            int nGold = 0;
            float r = UnityEngine.Random.Range(0f, 1f);
            if (r <= Singleton<GameRunTimeData>.Instance.m_ltSceneGoldItemDrop[nEnemyType])
            {
                int nRandOffset = UnityEngine.Random.Range(-1, 2);
                nGold = GetItemDropNumByMonsterTypeAndItemType(nEnemyType, T_GameItemType.Goldt, nEndLessIndex);
                nGold = nGold + nRandOffset;//放掉率浮动
                DoRealSpawnGoldByEnemy(vStartPos, nBlengID, nGold, bSplit);
            }

            r = UnityEngine.Random.Range(0f, 1f);
            if (r <= GetHpItemW())
            {
                DoRealSpawnSceneItemByEnemy(vStartPos, ItemBase.HpItemSN, nBlengID);
            }
            r = UnityEngine.Random.Range(0f, 1f);
            if (r <= GetMpItemW())
            {
                DoRealSpawnSceneItemByEnemy(vStartPos, ItemBase.MpItemSN, nBlengID);
            }

            r = UnityEngine.Random.Range(0f, 1f);
            int nSkill = 0;
            if (r <= Singleton<GameRunTimeData>.Instance.m_ltSceneSkillItemDrop[nEnemyType])
            {
                int nRandOffset = UnityEngine.Random.Range(-1, 2);//掉落率浮动
                nSkill = GetItemDropNumByMonsterTypeAndItemType(nEnemyType, T_GameItemType.Skillt, nEndLessIndex);
                nSkill = nSkill + nRandOffset;
                if (nSkill > 0)
                    DoRealSpawnItemByEnemy(vStartPos, nBlengID, nSkill, Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltSceneSkillDropw);
            }

            r = UnityEngine.Random.Range(0f, 1f);
            int nLowLvup = 0;
            if (r <= Singleton<GameRunTimeData>.Instance.m_ltSceneSkillLowLvUpItemDrop[nEnemyType])
            {
                int nRandOffset = UnityEngine.Random.Range(-1, 2);
                nLowLvup = GetItemDropNumByMonsterTypeAndItemType(nEnemyType, T_GameItemType.SkillLowLvup, nEndLessIndex);
                nLowLvup = nLowLvup + nRandOffset;
                if (nLowLvup > 0)
                    DoRealSpawnLvUpItemByEnemy(vStartPos, nBlengID, nLowLvup, Singleton<GameRunTimeData>.Instance.m_aConfigData.ltSceneSkillLvUpLowDropw, true);
            }

            r = UnityEngine.Random.Range(0f, 1f);
            int nHigLvup = 0;
            if (r <= GetHigItem(nEnemyType))
            {
                nHigLvup = GetItemDropNumByMonsterTypeAndItemType(nEnemyType, T_GameItemType.SkillLowLvup, nEndLessIndex, false);
                if (nHigLvup > 0)
                    DoRealSpawnLvUpItemByEnemy(vStartPos, nBlengID, nHigLvup, Singleton<GameRunTimeData>.Instance.m_aConfigData.ltSceneSkillLvUpHigDropw, false);
            }
            MyTools.WriteEnemyItem(nEnemyType, nGold, nSkill, nLowLvup, nHigLvup);
        }
        /// <summary>
        /// Picks one random SN from the low or high level-up list and spawns a single item carrying
        /// nCount.
        /// </summary>
        protected void DoRealSpawnLvUpItemByEnemy(Vector3 vStartPos, int nBlengID, int nCount, List<float> ltWeight, bool bLow)
        {

            List<DesignDropItemData> ltTemp = bLow ? Singleton<GameRunTimeData>.Instance.m_ltLowLvUpItemData : Singleton<GameRunTimeData>.Instance.m_ltHigLvUpItemData;
            int aInt = UnityEngine.Random.Range(0, ltTemp.Count);
            int nLvUpSN = ltTemp[aInt].m_nSN;
            DoRealSpawnLvUpItemByEnemy(vStartPos, nBlengID, nCount, nLvUpSN);
        }

        /// <summary>
        /// Gold drops when the roll is within the weight's gold chance, then HP and MP roll
        /// separately. The skill count is drawn from the weight's skill-number weights.
        /// </summary>
        public void SpawnItemByItemRandomWeight(Vector3 vStartPos, int nBlengID, ItemRandomWeight a, int _nGoldNum, bool bSplit = false)
        {
            float r = UnityEngine.Random.Range(0f, 1f);
            if (r <= a.fGoldWeight)
            {
                DoRealSpawnGoldByEnemy(vStartPos, nBlengID, _nGoldNum, bSplit);
            }

            r = UnityEngine.Random.Range(0f, 1f);
            if (r <= GetHpItemW())
            {
                DoRealSpawnSceneItemByEnemy(vStartPos, ItemBase.HpItemSN, nBlengID);
            }

            r = UnityEngine.Random.Range(0f, 1f);
            if (r <= GetMpItemW())
            {
                DoRealSpawnSceneItemByEnemy(vStartPos, ItemBase.MpItemSN, nBlengID);
            }
            List<float> ltTem = new List<float>();
            int nSkillCount = MyTools.RandomFun(a.ltRandomSkillNumWeight);
            if (a != null)
            {
                DoRealSpawnItemByEnemy(vStartPos, nBlengID, nSkillCount, ltTem);
            }
        }

        /// <summary>
        /// After the normal drops, a boss on or past the level's final layer can drop skills.
        /// Checking index + 1 ≥ nLayer compares the one-based layer. On a non-loop run, each unlock
        /// skill of the level is dropped, but only if the design data matches the current level.
        /// Otherwise, including when there are no unlock skills, one random saved skill the player
        /// does not own drops, if any.
        /// </summary>
        public void SpawnItemByEnemy(int nEnemyType, Vector3 vStartPos, int nBlengID)
        {
            SpawnItemByItemRandomWeightNew(vStartPos, nBlengID, nEnemyType, false);
            if (nEnemyType == (int)T_EEnemyType.BOSS
                && nEndLessIndex + 1 >= m_aCurChuangguanLvData.nLayer)//boss
            {
                if (!PublicConst.bLoopNormal && m_aCurChuangguanLvData.unLockSkill != null)
                {
                    int nCopeSceneIndex = PublicConst.CurNormalMainLv;
                    int nSubCopeSceneIndex = PublicConst.CurNormalLv;
                    if (m_aCurChuangguanLvData.nMainLv == nCopeSceneIndex && m_aCurChuangguanLvData.nLv == nSubCopeSceneIndex)
                    {
                        for (int i = 0; i < m_aCurChuangguanLvData.unLockSkill.Count; i++)
                        {
                            _DoRealSpawnSkill(vStartPos, nBlengID, m_aCurChuangguanLvData.unLockSkill[i], i);
                        }
                    }
                }
                else
                {
                    List<int> ltNo = new List<int>();
                    for (int i = 0; i < Singleton<GameData>.Instance.m_aSaveData.ltRandomSkill.Count; i++)
                    {
                        int nSN = Singleton<GameData>.Instance.m_aSaveData.ltRandomSkill[i];
                        SkillLv aSkillLv = Singleton<GameData>.Instance.GetSkillBySn(nSN);
                        if (aSkillLv == null)
                        {
                            ltNo.Add(nSN);
                        }
                    }
                    if (ltNo.Count > 0)
                    {
                        int nMax = ltNo.Count;
                        int aInt = UnityEngine.Random.Range(0, nMax);
                        _DoRealSpawnSkill(vStartPos, nBlengID, ltNo[aInt], 0);
                    }
                }
            }
        }
        /// <summary>
        /// Reads the drop count for an enemy type from the level's drop table. A boss at layer 30
        /// or 45 reads the next entry. For level-up items, bLow chooses the low or high table. Any
        /// other item type returns 0.
        /// </summary>
        public int GetItemDropNumByMonsterTypeAndItemType(int nEnemyType, T_GameItemType eType, int nLayer, bool bLow = true)
        {
            int nNum = 0;
            if (nEnemyType == (int)T_EEnemyType.BOSS)
            {
                if (nLayer == 30)
                    nEnemyType = nEnemyType + 1;
                if (nLayer == 45)
                    nEnemyType = nEnemyType + 1;
            }
            switch (eType)
            {
                case T_GameItemType.Goldt:
                    nNum = m_aDesignItemDrop.ltGold[nEnemyType];

                    break;
                case T_GameItemType.Skillt:
                    nNum = m_aDesignItemDrop.ltSkill[nEnemyType];
                    break;
                case T_GameItemType.SkillLowLvup:
                    if (bLow)
                        nNum = m_aDesignItemDrop.ltskilllowlvitem[nEnemyType];
                    else
                        nNum = m_aDesignItemDrop.ltskillhiglvitem[nEnemyType];
                    break;
            }
            return nNum;
        }
        /// <summary>
        /// Nothing drops for a non-positive count. Each result entry equal to ConstDefine.jinbi
        /// becomes a gold drop of the amount returned in b. Every other entry becomes a skill item
        /// placed by its position in the list.
        /// </summary>
        public void DoRealSpawnItemByEnemy(Vector3 vStartPos, int nBlengID, int nSkillCount, List<float> ltSkillWeight)
        {
            if (nSkillCount > 0)
            {
                int b = 0;
                List<int> ltListindex = MyTools.GetRandomSkillReaward(nSkillCount, ltSkillWeight, out b);

                for (int i = 0; i < ltListindex.Count; i++)
                {
                    if (ltListindex[i] == ConstDefine.jinbi)
                    {
                        DoRealSpawnGoldByEnemy(vStartPos, nBlengID, b,false);
                    }
                    else
                        _DoRealSpawnSkill(vStartPos, nBlengID, ltListindex[i], i);
                }
            }
        }
        /// <summary>
        /// Skill items are laid out in two columns spaced 0.5 apart. For example, index 3 gives
        /// column 1 and row 1, which is an offset of (+0.5, +0.5). z is forced to 0.
        /// </summary>
        private void _DoRealSpawnSkill(Vector3 vStartPos, int nBlengID, int nSkillSN, int nIndex)
        {
            int x = nIndex % 2;
            int y = nIndex / 2;
            Vector3 vPos = FindItemPos(new Vector3(vStartPos.x + x * 0.5f, vStartPos.y + y * 0.5f, 0));
            GameObject testGo = Singleton<ResouceLoadManager>.Instance.LoadObj(PublicConst.ItemBasePath);
            if (null != testGo)
            {
                ItemBase testGoItemBase = testGo.GetComponent<ItemBase>();
                testGoItemBase.transform.position = vPos;
                testGoItemBase.Init(vStartPos, T_GameItemType.Skillt, nSkillSN, vPos, nBlengID);
            }
        }
        private Vector3 FindItemPos(Vector3 vPos)
        {
            return vPos;
        }
        /// <summary>
        /// The amount doubles under the gold-double event. Four or more gold splits into 3 to 5
        /// pieces. In a GOLD room, or with a single piece, one item holds the whole amount within
        /// ±0.5 of the start.
        /// </summary>
        public void DoRealSpawnGoldByEnemy(Vector3 vStartPos, int nBlengID, int _nGoldNum, bool bSplit = false)
        {
            if (Singleton<RandomEventManager>.Instance.HasKey(T_Globe_Event.GoldDouble))
            {
                _nGoldNum *= 2;
            }
            int nPiece = 1;
            if (_nGoldNum >= 4)
            {
                nPiece = UnityEngine.Random.Range(3, 6);
            }

            if ((SubCopeSceneData != null && SubCopeSceneData.m_eCopeSceneType == T_CopeSceneType.GOLD)
                || nPiece == 1)
            {
                float fRandomX = UnityEngine.Random.Range(-0.5f, 0.5f);
                float fRandomY = UnityEngine.Random.Range(-0.5f, 0.5f);
                Vector3 vPos = FindItemPos(vStartPos + new Vector3(fRandomX, fRandomY, 0));
                GameObject testGo = Singleton<ResouceLoadManager>.Instance.LoadObj(PublicConst.ItemBasePath);
                if (null != testGo)
                {
                    ItemBase testGoItemBase = testGo.GetComponent<ItemBase>();
                    testGoItemBase.Init(vStartPos, T_GameItemType.Goldt, ItemBase.GoldSN, vPos, nBlengID);
                    // The amount is set only if Init left the item typed as gold.
                    if (testGoItemBase.m_eItemType == T_GameItemType.Goldt)
                    {
                        testGoItemBase.nItemNum = _nGoldNum;
                    }
                }
            }
            else
            {
                int nUsed = 0;
                // Each piece takes a random amount between max(average - 10, 1) and average + 9.
                // When the running sum reaches the total, that piece gets the remainder and
                // setting i to 7 ends the loop. For example, 30 gold in 3 pieces with picks of 12
                // and 15 leaves 3 for the third piece. If the pieces run out first, the dropped
                // sum is just the sum of the picks.
                int nAverage = (int)(_nGoldNum / nPiece);
                int nmin = Mathf.Clamp(nAverage - 10, 1, nAverage);
                int nmax = nAverage + 10;
                for (int i = 0; i < nPiece; i++)
                {
                    int nGoldNum = UnityEngine.Random.Range(nmin, nmax);
                    int nLll = nUsed + nGoldNum;
                    if (nLll >= _nGoldNum)
                    {
                        nGoldNum = _nGoldNum - nUsed;
                        i = 7;
                    }
                    nUsed = nLll;
                    float fRandomX = UnityEngine.Random.Range(-2f, 2f);
                    float fRandomY = UnityEngine.Random.Range(-2f, 2f);
                    Vector3 vPos = FindItemPos(vStartPos + new Vector3(fRandomX, fRandomY, 0));
                    GameObject testGo = Singleton<ResouceLoadManager>.Instance.LoadObj(PublicConst.ItemBasePath);
                    if (null != testGo)
                    {
                        ItemBase testGoItemBase = testGo.GetComponent<ItemBase>();
                        testGoItemBase.Init(vStartPos, T_GameItemType.Goldt, ItemBase.GoldSN, vPos, nBlengID, nGoldNum);
                    }
                }
            }
        }

        /// <summary>
        /// Spawns a single item with the given SN at the start position, typed as a level-up item.
        /// HP and MP drops use this path.
        /// </summary>
        public void DoRealSpawnSceneItemByEnemy(Vector3 vStartPos, int nSN, int nBlengID)
        {
            Vector3 vPos = vStartPos;
            GameObject testGo = Singleton<ResouceLoadManager>.Instance.LoadObj(PublicConst.ItemBasePath);
            if (null != testGo)
            {
                ItemBase testGoItemBase = testGo.GetComponent<ItemBase>();
                testGoItemBase.Init(vStartPos, T_GameItemType.SkillLowLvup, nSN, vPos, nBlengID);
            }
        }


        /// <summary>
        /// Spawns the MoShi item at the start position, typed as gold.
        /// </summary>
        public void DoRealSpawnMoShiByEnemy(Vector3 vStartPos, int nBlengID)
        {
            Vector3 vPos = vStartPos;
            GameObject testGo = Singleton<ResouceLoadManager>.Instance.LoadObj(PublicConst.ItemBasePath);
            if (null != testGo)
            {
                ItemBase testGoItemBase = testGo.GetComponent<ItemBase>();
                testGoItemBase.Init(vStartPos, T_GameItemType.Goldt, ItemBase.MoShiSN, vPos, nBlengID);
            }
        }


        /// <summary>
        /// Spawns one level-up item with the given SN that carries nNum as its count.
        /// </summary>
        public void DoRealSpawnLvUpItemByEnemy(Vector3 vStartPos, int nBlengID, int nNum, int nSN)
        {
            Vector3 vPos = vStartPos;
            GameObject testGo = Singleton<ResouceLoadManager>.Instance.LoadObj(PublicConst.ItemBasePath);
            if (null != testGo)
            {
                ItemBase testGoItemBase = testGo.GetComponent<ItemBase>();
                testGoItemBase.Init(vStartPos, T_GameItemType.SkillLowLvup, nSN, vPos, nBlengID, nNum);
            }
        }

        /// <summary>
        /// Applies every challenge buff held to a newly spawned enemy. Special buffs are added
        /// once, whatever their stack count. Other buffs have their value multiplied by the stacks,
        /// so 0.1 with 3 stacks gives 0.3. Skills are initialised only after all buffs are in
        /// place.
        /// </summary>
        public void RealWuJinDoAfterRealSpawnEnemy(EnemyControl com)
        {
            foreach (int nKey in mapRealWuJinTiaozhanBuff.Keys)
            {
                BuffDataRealBase aBuffDataRealBase = Singleton<GameRunTimeData>.Instance.GetRealWuJintiaozhanBuffDataBySN(nKey);
                if (aBuffDataRealBase.m_eT_BuffCopeType == T_BuffCopeType.SpecialBuff)
                {
                    com.AddSpecialBuff(aBuffDataRealBase);
                }
                else
                {
                    BaseBuff a = new BaseBuff(aBuffDataRealBase);
                    a.m_fValue = a.m_fValue * mapRealWuJinTiaozhanBuff[nKey];
                    com.AddBuff(a);
                }
            }
            com.InitSkill();
        }

        /// <summary>
        /// Sends nothing during the two guided fights or in non-looping scenes. Otherwise it builds
        /// a snapshot of the run from the player control and the counters passed in, then sends it
        /// over TCP. The parameters share their names with the fields, so the values passed in are
        /// the ones used here.
        /// </summary>
        private void SendSaveFightAsg(int nFuHuoCount, int nEndLessIndex, int nRealWuJinCount, int nSceneDataIndex, Dictionary<int, int> mapRealWuJinTiaozhanBuff, int LastRereshMapSN, int LastRereshMapLayer, int nRandomRoomLayer,int nRandomRoomSN)
        {
            if (MyTools.bGuideFirstFight())
            {
                return;
            }
            if (MyTools.bGuideSecondFight())
            {
                return;
            }
            //因为伪随机原因统一发送存储数据
            if (!MyTools.IsLoopCopeData(PublicConst.m_eCurSceneType))
            {
                return;
            }
            FightSave_C2S aFightSave_C2S = new FightSave_C2S();
            PlayerControl con = Singleton<PlayerManager>.Instance.PlayerControlCom;
            aFightSave_C2S.Asg = new FightSaveAsg_VO();
            aFightSave_C2S.Asg.HeroSN = con.nSN;
            aFightSave_C2S.Asg.CurSceneLinkMonsterSN = PublicConst.m_nCurSceneLinkMonsterSN;
            aFightSave_C2S.Asg.EndLessIndex = nEndLessIndex;
            aFightSave_C2S.Asg.SceneDataIndex = nSceneDataIndex;
            aFightSave_C2S.Asg.SceneType = (int)PublicConst.m_eCurSceneType;
            aFightSave_C2S.Asg.SceneSN = PublicConst.m_aCurCopeScene.m_nSN;
            aFightSave_C2S.Asg.CurCopeSceneIndex = PublicConst.m_nCurCopeSceneIndex;

            aFightSave_C2S.Asg.LastRefreshMapLayer = LastRereshMapLayer;
            aFightSave_C2S.Asg.LastRefreshMapSN = LastRereshMapSN;
            aFightSave_C2S.Asg.RandomRoomLayer = nRandomRoomLayer;
            aFightSave_C2S.Asg.RandomRoomSN = nRandomRoomSN;
            //间接保存所有数值因为临时数值在触发结束的时候保存
            foreach (int nKey in con.m_amapItemData.Keys)
            {
                IntKeyValueVO aIntKeyValueVO = new IntKeyValueVO();
                aIntKeyValueVO.Key = nKey;
                aIntKeyValueVO.Value = con.m_amapItemData[nKey];
                aFightSave_C2S.Asg.ItemData.Add(aIntKeyValueVO);
            }
            //基础属性值
            foreach (T_BaseCharacterAttribute attr in con.m_aPlayerData.m_mapBaseAttribute.Keys)
            {
                // Each base attribute is stored as its difference from PublicConst.nXXX, and
                // attributes whose difference is zero are left out.
                float Vale = con.m_aPlayerData.m_mapBaseAttribute[attr] - PublicConst.nXXX;
                if (MyTools.IsZero(Vale))
                {
                    continue;
                }
                FloatKeyValueVO aIntKeyValueVO = new FloatKeyValueVO();
                aIntKeyValueVO.Key = (int)attr;
                aIntKeyValueVO.Value = Vale;
                aFightSave_C2S.Asg.BaseAttribute.Add(aIntKeyValueVO);
            }
            //BUFF
            foreach (SpecialBuffData aData in con.m_aPlayerData.m_ltAllSpecialBuffData)
            {
                aFightSave_C2S.Asg.SpBuff.Add(aData.m_nSN);
            }
            // Only buffs whose data is marked for saving are stored, together with their current
            // value, time, level and attack count.
            var ltBuff = con.m_aPlayerData.m_ltAllBuff.Where(aa => aa.m_aBuffData.m_bSave).ToList();
            foreach (var aData in ltBuff)
            {
                RunTimeBuffVO aVo = new RunTimeBuffVO();
                aVo.NBuffSN = aData.m_aBuffData.m_nSN;
                aVo.NSkillSN = aData.nSkillSN;
                aVo.FCurValue = aData.m_fCurValue;
                aVo.FCurTime = aData.m_fCurTime;
                aVo.NLevel = aData.nLevel;
                aVo.NCurAttackNum = aData.m_nCurAttackNum;
                aFightSave_C2S.Asg.Buff.Add(aVo);
            }

            for (int i = 0; i < con.m_ltSkill.Count; i++)
            {
                RunTimeSkillVO aVo = new RunTimeSkillVO();
                // An empty skill slot is saved as SN 0, so the saved list keeps one entry per slot
                // in the same order.
                if (con.m_ltSkill[i] == null)
                {
                    aVo.NSkillSN = 0;
                }
                else
                {
                    BaseSkill aSkill = con.m_ltSkill[i];
                    aVo.NSkillSN = aSkill.m_aSkillData.m_nSN;
                    foreach(var v in aSkill.m_ltRunTime_Talent)
                    {
                        RunTimeTalentVO Temp = new RunTimeTalentVO();
                        Temp.NTalent = v.nTalent;
                        Temp.NStep = v.nStep;
                        aVo.LtNewBuffSN.Add(Temp);
                    }
                }


                aFightSave_C2S.Asg.Skill.Add(aVo);
            }
            foreach (int nKey in con.m_aMapUseSkill.Keys)
            {
                IntKeyValueVO aIntKeyValueVO = new IntKeyValueVO();
                aIntKeyValueVO.Key = nKey;
                aIntKeyValueVO.Value = con.m_aMapUseSkill[nKey];
                aFightSave_C2S.Asg.UseSkill.Add(aIntKeyValueVO);
            }
            foreach (int nKey in con.m_mapKillEnemy.Keys)
            {
                IntKeyValueVO aIntKeyValueVO = new IntKeyValueVO();
                aIntKeyValueVO.Key = nKey;
                aIntKeyValueVO.Value = con.m_mapKillEnemy[nKey];
                aFightSave_C2S.Asg.KillEnemy.Add(aIntKeyValueVO);
            }
            // Only enemies with a summon component marked to be retained are saved.
            foreach (ControlBase aBase in Singleton<PlayerManager>.Instance.m_ltAllControlBase)
            {
                if (aBase.m_PlayerType == T_PlayerType.Enemy)
                {
                    EnemyControl c = aBase as EnemyControl;
                    if (c != null && c.m_aSummonCom != null)
                    {
                        if (c.m_aSummonCom.bRetain)
                        {
                            RunTimeSummonVO d = new RunTimeSummonVO();
                            SetRunTimeSummonVO(d, c);
                            aFightSave_C2S.Asg.SaveRunTimeSummon.Add(d);
                        }
                    }
                }
            }


            aFightSave_C2S.Asg.FuHuoCount = nFuHuoCount;
            foreach (int nKey in mapRealWuJinTiaozhanBuff.Keys)
            {
                IntKeyValueVO aIntKeyValueVO = new IntKeyValueVO();
                aIntKeyValueVO.Key = nKey;
                aIntKeyValueVO.Value = mapRealWuJinTiaozhanBuff[nKey];
                aFightSave_C2S.Asg.RealWuJinTiaozhanBuff.Add(aIntKeyValueVO);
            }
            aFightSave_C2S.Asg.NoSelect = 0;

            //主线
            aFightSave_C2S.Asg.LoopNormal = PublicConst.bLoopNormal;
            aFightSave_C2S.Asg.CurNormalMainLv = PublicConst.CurNormalMainLv;
            aFightSave_C2S.Asg.CurNormalLv = PublicConst.CurNormalLv;
            aFightSave_C2S.Asg.RandomSkillType = (int)PublicConst.eRandomSkillType;
            //因子
            if (Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData != null)
            {
                aFightSave_C2S.Asg.SaveRunTimeChallengData = new SaveRunTimeChallengDataVO();
                aFightSave_C2S.Asg.SaveRunTimeChallengData.RunTimeFinish = Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData.bRunTimeFinish;
                aFightSave_C2S.Asg.SaveRunTimeChallengData.Id = Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData.nID;
            }

            NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.FightSaveC2S, aFightSave_C2S);
        }

        /// <summary>
        /// Copies four base attributes of a summon, each under the fixed key number set beside it.
        /// Anything that reads the save must use the same keys.
        /// </summary>
        private void SetRunTimeSummonVO(RunTimeSummonVO d, EnemyControl c)
        {
            d.Sn = c.nSN;
            d.SkillSN = c.m_aSummonCom.nSkillSN;
            FloatKeyValueVO a = new FloatKeyValueVO();
            a.Key = 5;
            a.Value = c.m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.DEF];
            d.BaseAttribute.Add(a);
            FloatKeyValueVO b = new FloatKeyValueVO();
            b.Key = 4;
            b.Value = c.m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.ATTACK];
            d.BaseAttribute.Add(b);
            FloatKeyValueVO f = new FloatKeyValueVO();
            f.Key = 9;
            f.Value = (float)c.m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.ATTACKRANGE];
            d.BaseAttribute.Add(f);
            FloatKeyValueVO m = new FloatKeyValueVO();
            m.Key = 8;
            m.Value = c.m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.ATTACKSPEED];
            d.BaseAttribute.Add(m);
        }

        /// <summary>
        /// Accumulates frame time for the one-second SecondTick in Tick.
        /// </summary>
        private float m_fTime;
    }
}
