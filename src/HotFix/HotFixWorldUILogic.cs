/*
 * Shows one row per world level from the design table, with the hero and skill level caps and a
 * state of received, claimable or not reached, and lets the player claim a reached level's reward
 * from the server. Rows live in a recycling scroll list, so per-row data sits in two maps keyed by
 * the cell object's name: the row widget and the level the cell shows now. A claim sends a
 * request; the reply records the level, rebuilds the world save list and red dots, then redraws
 * the visible cells.
 */
using Proto.HotFix;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    /// <summary>
    /// 世界等级界面：每个世界等级一行（英雄/技能等级上限），达到的等级可领取奖励
    /// </summary>
    public class HotFixWorldUILogic : HotFixUIBase
    {
        private LoopScrollRect m_aWorldLoopScroll;
        private Dictionary<string, HotFixWorldItem> mapLoopItem = new Dictionary<string, HotFixWorldItem>();
        /// <summary>
        /// Holds the level each cell currently shows. It is rewritten on every refill, because the
        /// scroll list reuses cells for different rows.
        /// </summary>
        private Dictionary<string, int> mapItemLv = new Dictionary<string, int>();

        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixworldui");
        }

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aWorldLoopScroll = Find("WorldLoopScroll").GetComponent<LoopScrollRect>();
            HotFixTools.ButtonAddListener(Find("Btn_Close").GetComponent<Button>(), Close);
        }

        protected override void AddListener()
        {
            base.AddListener();
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.PlayerLvGetRewardS2C, OnHandleGetReward);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.PlayerLvGetRewardS2C, OnHandleGetReward);
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            // The save list is rebuilt before filling so each row's state matches current
            // progress.
            Singleton<GameData>.Instance.InitListWorldSaveData();
            List<DesignWordLvData> ltData = Singleton<GameRunTimeData>.Instance.m_ltWordLvData;
            m_aWorldLoopScroll.totalCount = ltData.Count;
            m_aWorldLoopScroll.OnAddNewItemEvent = OnAddNewItemEvent;
            m_aWorldLoopScroll.OnDelItemEvent = OnDelItemEvent;
            m_aWorldLoopScroll.SetObjectsToFill(ltData.ToArray(), OnSetScrollCellContent);
            m_aWorldLoopScroll.RefillCells(0, false);
        }

        private void OnAddNewItemEvent(GameObject aObj)
        {
            mapLoopItem[aObj.name] = new HotFixWorldItem(aObj.transform);
            string strName = aObj.name;
            // The handler captures the cell name, not a level, and looks the level up at click
            // time, so a reused cell claims whichever row it shows at that moment.
            HotFixTools.ButtonAddListener(MyTools.FindChildByName(aObj.transform, "Btn_Get").GetComponent<Button>(), () => OnGetClick(mapItemLv[strName]));
        }

        private void OnDelItemEvent(Transform aObj)
        {
            mapLoopItem.Remove(aObj.name);
            mapItemLv.Remove(aObj.name);
        }

        private void OnSetScrollCellContent(Transform aTran, object aData, int nIndex)
        {
            DesignWordLvData aWordLv = aData as DesignWordLvData;
            mapItemLv[aTran.name] = aWordLv.nLv;
            WorldLvRewardSaveData aSave = Singleton<GameData>.Instance.m_aSaveData.ltWorldLvRewardSaveData.Find(a => a.nLv == aWordLv.nLv);
            // Received is checked first, so a level that is both claimable and received shows as
            // received.
            string strState = aSave.bReceived ? "已领取" : (aSave.bCanReceive ? "可领取" : "未达成");
            mapLoopItem[aTran.name].SetData(string.Format("Lv.{0}  英雄等级上限 {1}  技能等级上限 {2}  {3}", aWordLv.nLv, aWordLv.nHeroMaxLv, aWordLv.nSkillMaxLv, strState));
        }

        private void OnGetClick(int nLv)
        {
            WorldLvRewardSaveData aSave = Singleton<GameData>.Instance.m_aSaveData.ltWorldLvRewardSaveData.Find(a => a.nLv == nLv);
            // A request goes out only for a level that can be received and has not been; otherwise
            // a message box says which case applies.
            if (!aSave.bCanReceive || aSave.bReceived)
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(aSave.bReceived ? "奖励已领取" : "世界等级未达到 Lv." + nLv);
                return;
            }
            PlayerLvGetReward_C2S aC2S = new PlayerLvGetReward_C2S();
            aC2S.Sn = nLv;
            NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.PlayerLvGetRewardC2S, HotFixTools.NetMessageToBytes(aC2S));
        }

        private void OnHandleGetReward(NetEngine.MSGProtoBuf obj)
        {
            PlayerLvGetReward_S2C aS2C = PlayerLvGetReward_S2C.Parser.ParseFrom(obj.Bytes);
            // The returned Sn is recorded first, and only then are the save list and red dots
            // rebuilt and the visible cells redrawn, so the new state shows.
            Singleton<GameData>.Instance.m_aSaveData.ltWorldRewardRecieve.Add(aS2C.Sn);
            Singleton<GameData>.Instance.InitListWorldSaveData();
            HotFixSingleton<RedManager>.Instance.InitRedSystem();
            m_aWorldLoopScroll.RefreshCells();
        }
    }
}
