/*
 * Runs the task window, which has two tabs: daily tasks and main tasks. The daily list is rebuilt
 * from prefab instances on every refresh. Main tasks are drawn through a LoopScrollRect, whose
 * cells are tracked by GameObject name. A daily chest bar tracks how many tasks are finished.
 * Claim buttons send protobuf requests over the TCP socket, and the matching server replies write
 * into the GameData save before the views and red-point counts are rebuilt. InitLoadSucceeObj must
 * resolve the widgets before OnUIOpen builds the lists. Listeners added in AddListener, and the
 * red-point callbacks set in OnUIOpen, are undone in RemoveListener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HotFix
{
    public class HotFixTaskUILogic : HotFixUIBase
    {

        /// <summary>
        /// Raised after Close() when the back button is clicked, so subscribers run with the window
        /// already closed.
        /// </summary>
        public System.Action CloseEvent = null;

        /// <summary>
        /// The jump events below are raised only by OnItem_ButtonTiaoZhuanClickEvent, after the
        /// window has closed. The int versions receive the clicked task's sn, except for
        /// AeobanActivityUse, which passes 0 to the skill event.
        /// </summary>
        public System.Action<int> TiaoZhuanHeroUIEvent = null;
        public System.Action<int> TiaoZhuanSkillUIEvent = null;
        public System.Action TiaoZhuanChuangGuanUIEvent = null;
        public System.Action TiaoZhuanKaiBaoUIEvent = null;
        public System.Action TiaoZhuanTiaoZhanUIEvent = null;
        public System.Action TiaoZhuanDriftingBottleUIEvent = null;


        public HotFixRandomRewardUILogic aHotFixRandomRewardUILogic;
        public List<HotFixTaskEveryDayItem> m_ltHotFixTaskEveryDayItem = new List<HotFixTaskEveryDayItem>();
        public UnityEngine.UI.Button m_aTask_ButtonBack;

        /// <summary>
        /// Index 0 is the daily tab and index 1 is the main tab. RedEveryDayFunc and RedMainFunc
        /// read these fixed indices to decide whether a tab's red dot shows.
        /// </summary>
        public Toggle[] m_ltToggle = new Toggle[2];
        public GameObject m_aEveryDay_Content;
        public GameObject m_aTask_EveryDay;

        public Text m_aBaoXiang_JinDu;
        public Button m_aBaoXiang_ButtonLingjiang;

        public GameObject m_aTask_Main;

        /// <summary>
        /// Cleared and refilled by MainInit on each refresh. The scroll view receives a copy of it
        /// as an array.
        /// </summary>
        public List<TaskData> m_ltTaskData = new List<TaskData>();
        /// <summary>
        /// Maps a scroll cell's GameObject name to its wrapper. OnAddNewItemEvent adds or
        /// overwrites entries, OnDelItemEvent removes them, and OnSetScrollCellContent only fills
        /// cells whose name is present here.
        /// </summary>
        private Dictionary<string, HotFixTaskMainItem> mapLoopItem = new Dictionary<string, HotFixTaskMainItem>();
        public LoopScrollRect m_aMain_View;

        private Image aBaoXiang_JinDuTiao;
        private GameObject aEveryDay_BG;
        private GameObject aMain_BG;
        private Transform aItem_RewardContent;

        private Text aJinbiNumText;
        private Text aShuijinNumText;
        public Button aBaoXiang_ButtonYiLingjiang;
        public GameObject aRedEveryDay;
        public GameObject aRedMain;

        /// <summary>
        /// Redraws the gold and diamond texts from GameData. It is called on open, after each task
        /// reward reply, and on the gold/diamond refresh commands.
        /// </summary>
        private void UpDataJinBiZuanshi()
        {
            aJinbiNumText.text = MyTools.GetNumString((int)Singleton<GameData>.Instance.GoldNum);
            aShuijinNumText.text = MyTools.GetNumString((int)Singleton<GameData>.Instance.DiamondNum);
        }

        /// <summary>
        /// Looks up every widget by its child name and wires the button and toggle listeners. The
        /// fields set here are used by OnUIOpen, the red-point callbacks and every refresh, so this
        /// must run first.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            aRedEveryDay = ((UnityEngine.Component)Find("RedEveryDay", null)).gameObject;
            aRedMain = ((UnityEngine.Component)Find("RedMain", null)).gameObject;

            aJinbiNumText = ((UnityEngine.Component)Find("JinbiNumText", null)).GetComponent<UnityEngine.UI.Text>();
            aShuijinNumText = ((UnityEngine.Component)Find("ShuijinNumText", null)).GetComponent<UnityEngine.UI.Text>();

            // A fresh random-reward helper is created and initialised each time the objects finish
            // loading.
            aHotFixRandomRewardUILogic = new HotFixRandomRewardUILogic();
            aHotFixRandomRewardUILogic.Init();

            m_aTask_ButtonBack = ((UnityEngine.Component)Find("Task_ButtonBack", null)).GetComponent<UnityEngine.UI.Button>();
            HotFixTools.ButtonAddListener(m_aTask_ButtonBack, OnTask_ButtonBackClick);


            m_ltToggle[0] = ((UnityEngine.Component)Find("ToggleGroup_EveryDay", null)).GetComponent<UnityEngine.UI.Toggle>();
            m_ltToggle[1] = ((UnityEngine.Component)Find("ToggleGroup_Main", null)).GetComponent<UnityEngine.UI.Toggle>();

            HotFixTools.ToggleAddlistener(m_ltToggle[0], OnToggleGroup_EveryDayValueChanged);
            HotFixTools.ToggleAddlistener(m_ltToggle[1], OnToggleGroup_ToggleGroup_Main);

            m_aEveryDay_Content = ((UnityEngine.Component)Find("EveryDay_Content", null)).gameObject;
            m_aTask_EveryDay = ((UnityEngine.Component)Find("Task_EveryDay", null)).gameObject;

            m_aBaoXiang_JinDu = ((UnityEngine.Component)Find("BaoXiang_JinDu", null)).GetComponent<UnityEngine.UI.Text>();
            m_aBaoXiang_ButtonLingjiang = ((UnityEngine.Component)Find("BaoXiang_ButtonLingjiang", null)).GetComponent<UnityEngine.UI.Button>();
            HotFixTools.ButtonAddListener(m_aBaoXiang_ButtonLingjiang, OnBaoXiang_ButtonLingjiangClick);
            m_aTask_Main = ((UnityEngine.Component)Find("Task_Main", null)).gameObject;
            m_aMain_View = ((UnityEngine.Component)Find("Main_View", null)).GetComponent<UnityEngine.UI.LoopScrollRect>();

            aBaoXiang_JinDuTiao = ((UnityEngine.Component)Find("BaoXiang_JinDuTiao", null)).GetComponent<UnityEngine.UI.Image>();
            aEveryDay_BG = ((UnityEngine.Component)Find("EveryDay_BG", null)).gameObject;
            aMain_BG = ((UnityEngine.Component)Find("Main_BG", null)).gameObject;
            aItem_RewardContent = Find("Item_RewardContent");
            aBaoXiang_ButtonYiLingjiang = ((UnityEngine.Component)Find("ButtonYiLingjiang", null)).GetComponent<UnityEngine.UI.Button>();
            HotFixTools.ButtonAddListener(aBaoXiang_ButtonYiLingjiang, OnBaoXiang_ButtonYiLingjiangClick);
        }

        /// <summary>
        /// Shows the daily tab's red dot only when its node count is non-zero and the daily tab is
        /// not selected. For example, pointNum 3 with the daily tab on leaves the dot hidden, while
        /// pointNum 0 always hides it.
        /// </summary>
        private void RedEveryDayFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                if (m_ltToggle[0].isOn)
                    aRedEveryDay.SetActive(false);
                else
                    aRedEveryDay.SetActive(true);
            }
            else
            {
                aRedEveryDay.SetActive(false);
            }
        }

        /// <summary>
        /// Same rule as RedEveryDayFunc, applied to the main tab's toggle and red dot.
        /// </summary>
        private void RedMainFunc(RedPointNode obj)
        {
            if (obj.pointNum != 0)
            {
                if (m_ltToggle[1].isOn)
                    aRedMain.SetActive(false);
                else
                    aRedMain.SetActive(true);
            }
            else
            {
                aRedMain.SetActive(false);
            }
        }

        /// <summary>
        /// The "already claimed" chest button only shows a message when the saved received flag is
        /// set. Otherwise the click does nothing.
        /// </summary>
        private void OnBaoXiang_ButtonYiLingjiangClick()
        {
            if(Singleton<GameData>.Instance.m_aSaveData.bMeiRiBaoXiangReceive)
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30028));
            }
        }

        /// <summary>
        /// Counts today's tasks that are Succeed or SucceedGained, the same count InitBaoXiang
        /// shows. If the count reaches nNeedFinishTaskNum, it sends an empty chest-claim request,
        /// and the answer arrives in OnHandleTaskDailyGetBoxReward. Otherwise it shows the
        /// shortfall: with 5 needed and 3 done, the message reports 2.
        /// </summary>
        private void OnBaoXiang_ButtonLingjiangClick()
        {
            int num = 0;
            List<TaskSaveData> aList = Singleton<GameData>.Instance.GetAllTodayTaskData();
            for (int i = 0; i < aList.Count; i++)
            {
                if (aList[i].eState == T_State.Succeed || aList[i].eState == T_State.SucceedGained)
                    num++;
            }
            if (num >= Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum)
            {
                Proto.HotFix.TaskDailyGetBoxReward_C2S message = new Proto.HotFix.TaskDailyGetBoxReward_C2S();
                byte[] msgBody = HotFixTools.NetMessageToBytes(message);
                NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.TaskDailyGetBoxRewardC2S, msgBody);
            }
            else
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(string.Format("还差{0}个活儿呢，加把劲儿!", Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum - num));
            }
        }

        /// <summary>
        /// Re-initialises the red task system before switching panels. Turning the daily tab on
        /// shows its panel and hides its red dot; turning it off hides the panel. The background
        /// always follows the toggle state.
        /// </summary>
        private void OnToggleGroup_EveryDayValueChanged(bool arg0)
        {
            HotFixSingleton<RedManager>.Instance.InitRedTaskSystem();
            if (arg0)
            {
                m_aTask_EveryDay.SetActive(true);
                aRedEveryDay.SetActive(false);
            }
            else
            {
                m_aTask_EveryDay.SetActive(false);
            }

            aEveryDay_BG.SetActive(arg0);
        }

        /// <summary>
        /// Main-tab counterpart of OnToggleGroup_EveryDayValueChanged, driving the main panel, red
        /// dot and background.
        /// </summary>
        private void OnToggleGroup_ToggleGroup_Main(bool arg0)
        {
            HotFixSingleton<RedManager>.Instance.InitRedTaskSystem();
            if (arg0)
            {
                m_aTask_Main.SetActive(true);
                aRedMain.SetActive(false);
            }
            else
            {
                m_aTask_Main.SetActive(false);
            }
            aMain_BG.SetActive(arg0);
        }

        /// <summary>
        /// Closes first, then notifies any CloseEvent subscriber.
        /// </summary>
        private void OnTask_ButtonBackClick()
        {
            Close();
            CloseEvent?.Invoke();

        }

        /// <summary>
        /// Records a lobby-system statistics event and builds both tab contents. It then registers
        /// the two red-point callbacks under the same node keys RemoveListener removes, and
        /// initialises the red task system so the dots are updated.
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            Dictionary<string, object> message = new Dictionary<string, object>();
            message.Add("Systemname", "揽活");
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_LobbySystem", message);
            DevInit();

            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.task.everyday", RedEveryDayFunc, true);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack("Lobby.task.main", RedMainFunc, true);

            HotFixSingleton<RedManager>.Instance.InitRedTaskSystem();
        }

        /// <summary>
        /// Builds the daily list (which also redraws the chest), then the main scroll list, then
        /// the currency texts.
        /// </summary>
        private void DevInit()
        {
            EveryDayInit();
            MainInit();
            UpDataJinBiZuanshi();

        }

        /// <summary>
        /// Copies the sn, current count and state of each sorted main-task save entry into a new
        /// TaskData. The list keeps the order that SortTaskMainData returns, then the scroll view
        /// is fully refilled.
        /// </summary>
        private void MainInit()
        {
            List<TaskSaveData> m_ltSortTaskMainData = Singleton<TaskManager>.Instance.SortTaskMainData();
            m_ltTaskData.Clear();
            for (int i = 0; i < m_ltSortTaskMainData.Count; i++)
            {
                TaskData aTaskData = new TaskData();
                aTaskData.sn = m_ltSortTaskMainData[i].m_nSN;
                aTaskData.m_nCurCount = m_ltSortTaskMainData[i].m_nCurCount;
                aTaskData.eState = m_ltSortTaskMainData[i].eState;
                m_ltTaskData.Add(aTaskData);
            }
            SetLoopScrollData(m_ltTaskData);
        }
        /// <summary>
        /// Each call resets the item count, the data array, the fill callback and the add/remove
        /// callbacks. With bRefill true (the default, and the only way it is called here)
        /// RefillCells is used; with false, RefreshCells redraws the cells already present.
        /// </summary>
        private void SetLoopScrollData(List<TaskData> arr, bool bRefill = true)
        {
            m_aMain_View.totalCount = arr.Count;
            m_aMain_View.SetObjectsToFill(arr.ToArray(), OnSetScrollCellContent);
            m_aMain_View.OnAddNewItemEvent = OnAddNewItemEvent;
            m_aMain_View.OnDelItemEvent = OnDelItemEvent;
            if (bRefill)
                m_aMain_View.RefillCells();
            else
            {
                m_aMain_View.RefreshCells();
            }
        }

        /// <summary>
        /// Runs when the scroll view drops a cell. It destroys that cell's reward item objects,
        /// clears the list and forgets the wrapper. Names not in mapLoopItem are ignored.
        /// </summary>
        private void OnDelItemEvent(Transform aObj)
        {
            if (mapLoopItem.ContainsKey(aObj.name))
            {
                List<HotFixTaskRewardItem> aList = mapLoopItem[aObj.name].ltHotFixTaskRewardItem;
                for (int i = 0; i < aList.Count; i++)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(aList[i].m_aObj);
                }
                aList.Clear();
                mapLoopItem.Remove(aObj.name);
            }
        }

        /// <summary>
        /// Wraps each new scroll cell and hooks its claim and jump callbacks. Which
        /// OnItem_ButtonLingJiangClickEvent overload is bound depends on the delegate type of the
        /// item's event. A cell with an already known name replaces the old wrapper instead of
        /// throwing on a duplicate key.
        /// </summary>
        private void OnAddNewItemEvent(GameObject aObj)
        {
            HotFixTaskMainItem aHotFixTaskMainItem = new HotFixTaskMainItem(aObj.transform);
            aHotFixTaskMainItem.OnItem_ButtonLingJiangClickEvent = OnItem_ButtonLingJiangClickEvent;
            aHotFixTaskMainItem.OnItem_ButtonTiaoZhuanClickEvent = OnItem_ButtonTiaoZhuanClickEvent;
            if (!mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Add(aObj.name, aHotFixTaskMainItem);
            }
            else
            {
                mapLoopItem[aObj.name] = aHotFixTaskMainItem;
            }

        }

        /// <summary>
        /// Passes the cell's data object to the wrapper registered under the cell's name. A cell
        /// with no wrapper is left unfilled.
        /// </summary>
        private void OnSetScrollCellContent(Transform aTran, object a, int idx)
        {
            if(mapLoopItem.ContainsKey(aTran.name))
            {
                mapLoopItem[aTran.name].ScrollCellContent(a);
            }
        }


        /// <summary>
        /// Destroys every existing daily item, removing its reward children before the item itself,
        /// and empties the list. It then loads one EveryDay_Item prefab per sorted daily task under
        /// the content object. Each item gets progress as count over the design's finish count, and
        /// a label of the language name plus " count/target". For example, 3 of 5 gives a ratio of
        /// 0.6 and the label "name 3/5". It finishes by redrawing the chest.
        /// </summary>
        private void EveryDayInit()
        {
            List<TaskSaveData> m_ltSortTaskTodayData = Singleton<TaskManager>.Instance.SortTaskTodayData();
            foreach (HotFixTaskEveryDayItem report in m_ltHotFixTaskEveryDayItem)
            {
                for (int i = 0; i < report.ltHotFixTaskRewardItem.Count; i++)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(report.ltHotFixTaskRewardItem[i].m_aObj);
                }
                report.ltHotFixTaskRewardItem.Clear();
                Singleton<ResouceLoadManager>.Instance.DestroyObj(report.m_aObj);
            }
            m_ltHotFixTaskEveryDayItem.Clear();

            for (int i = 0; i < m_ltSortTaskTodayData.Count; i++)
            {
                DesignTaskDailyData aDesignTaskDailyData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskDailyData>(T_DesignData.TaskMain,
                    m_ltSortTaskTodayData[i].m_nSN);
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_taskui/EveryDay_Item.prefab", m_aEveryDay_Content.transform);
                HotFixTaskEveryDayItem aHotFixTaskEveryDayItem = new HotFixTaskEveryDayItem(aObj.transform);
                aHotFixTaskEveryDayItem.OnItem_ButtonLingJiangClickEvent = OnItem_ButtonLingJiangClickEvent;
                aHotFixTaskEveryDayItem.OnItem_ButtonTiaoZhuanClickEvent = OnItem_ButtonTiaoZhuanClickEvent;
                float fBili = (float)m_ltSortTaskTodayData[i].m_nCurCount / (float)aDesignTaskDailyData.nFinishCondition_Count;
                string strName = Singleton<GameRunTimeData>.Instance.GetLanguageData(aDesignTaskDailyData.nShowNameID) + string.Format(" {0}/{1}", m_ltSortTaskTodayData[i].m_nCurCount, aDesignTaskDailyData.nFinishCondition_Count);
                aHotFixTaskEveryDayItem.SetData(strName, fBili, m_ltSortTaskTodayData[i].eState, m_ltSortTaskTodayData[i].m_nSN);
                m_ltHotFixTaskEveryDayItem.Add(aHotFixTaskEveryDayItem);
            }
            InitBaoXiang();
        }

        /// <summary>
        /// Closes the window before raising a jump event chosen by task type. Hero quality types go
        /// to the hero event with the sn. Skill types and TriggerSkill go to the skill event, and
        /// AeobanActivityUse sends 0 there. Temple, viewer and observer types go to the stage
        /// event. Challenge types, goods quality and DriftGet each have their own event. Any other
        /// type shows language entry 30029 instead.
        /// </summary>
        private void OnItem_ButtonTiaoZhuanClickEvent(int sn, T_TaskType eType)
        {
            Close();
            switch (eType)
            {
                case T_TaskType.APromoteHeroQuality:
                    this.TiaoZhuanHeroUIEvent?.Invoke(sn);
                    break;
                case T_TaskType.APromoteSkillLv:
                case T_TaskType.PromoteSkillLvNum:
                    this.TiaoZhuanSkillUIEvent?.Invoke(sn);
                    break;
                case T_TaskType.ParticipateTemple:
                    this.TiaoZhuanChuangGuanUIEvent?.Invoke();
                    break;
                case T_TaskType.TempleFailureNum:
                    this.TiaoZhuanChuangGuanUIEvent?.Invoke();
                    break;
                case T_TaskType.AchieveQualityGoods:
                    this.TiaoZhuanKaiBaoUIEvent?.Invoke();
                    break;
                case T_TaskType.TempleSuccessNum:
                    this.TiaoZhuanChuangGuanUIEvent?.Invoke();
                    break;
                case T_TaskType.TempleDestroyMonsterNum:
                    this.TiaoZhuanChuangGuanUIEvent?.Invoke();
                    break;
                case T_TaskType.TriggerSkill:
                    this.TiaoZhuanSkillUIEvent?.Invoke(sn);
                    break;
                case T_TaskType.PromoteHeroQualityNum:
                    this.TiaoZhuanHeroUIEvent?.Invoke(sn);
                    break;
                case T_TaskType.ViewerGet:
                    this.TiaoZhuanChuangGuanUIEvent?.Invoke();
                    break;
                case T_TaskType.ObserverGet:
                    this.TiaoZhuanChuangGuanUIEvent?.Invoke();
                    break;
                case T_TaskType.AeobanActivityUse:
                    this.TiaoZhuanSkillUIEvent?.Invoke(0);
                    break;
                case T_TaskType.ChallengeLv:
                case T_TaskType.ChallengeDialogue:
                    this.TiaoZhuanTiaoZhanUIEvent?.Invoke();
                    break;
                case T_TaskType.DriftGet:
                    this.TiaoZhuanDriftingBottleUIEvent?.Invoke();
                    break;
                default:
                    Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30029));
                    break;
            }
        }

        /// <summary>
        /// Shows either the claimed or the claim chest button from the saved received flag. It
        /// counts finished tasks, caps the count at nNeedFinishTaskNum, and sets the text and fill
        /// from that value. For example, with 5 needed and 7 done, it shows "5 / 5" with a fill of
        /// 1 and an interactable button. With 3 done, it shows "3 / 5" with a fill of 0.6 and the
        /// button disabled.
        /// </summary>
        private void InitBaoXiang()
        {
            int num = 0;
            List<TaskSaveData> aList = Singleton<GameData>.Instance.GetAllTodayTaskData();
            aBaoXiang_ButtonYiLingjiang.gameObject.SetActive(Singleton<GameData>.Instance.m_aSaveData.bMeiRiBaoXiangReceive);
            m_aBaoXiang_ButtonLingjiang.gameObject.SetActive(!Singleton<GameData>.Instance.m_aSaveData.bMeiRiBaoXiangReceive);
            for (int i = 0; i < aList.Count; i++)
            {
                if (aList[i].eState == T_State.Succeed || aList[i].eState == T_State.SucceedGained)
                    num++;
            }
            if (num > Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum)
                num = Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum;
            m_aBaoXiang_JinDu.text = num.ToString() + " / " + Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum.ToString();
            aBaoXiang_JinDuTiao.fillAmount = (float)num / Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum;
            if (num >= Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum)
            {
                m_aBaoXiang_ButtonLingjiang.interactable = true;
            }
            else
            {
                m_aBaoXiang_ButtonLingjiang.interactable = false;
            }
        }

        /// <summary>
        /// Subscribes the three server reply handlers and both currency refresh commands.
        /// RemoveListener unregisters the same five pairs.
        /// </summary>
        protected override void AddListener()
        {
            base.AddListener();
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)Proto.HotFix.HotFixCmdEnum.TaskDailyGetRewardS2C, OnHandleTaskDailyGetReward);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)Proto.HotFix.HotFixCmdEnum.TaskMainGetRewardS2C, OnHandleTaskMainGetReward);
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)Proto.HotFix.HotFixCmdEnum.TaskDailyGetBoxRewardS2C, OnHandleTaskDailyGetBoxReward);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnHandleRefreshGoldAndDiamonds, HotFixCommandType.CmdType_RefreshGold);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnHandleRefreshGoldAndDiamonds, HotFixCommandType.CmdType_RefreshDiamonds);
        }

        /// <summary>
        /// Also removes the red-point callbacks that OnUIOpen registered, so a closed window no
        /// longer receives them.
        /// </summary>
        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)Proto.HotFix.HotFixCmdEnum.TaskDailyGetRewardS2C, OnHandleTaskDailyGetReward);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)Proto.HotFix.HotFixCmdEnum.TaskMainGetRewardS2C, OnHandleTaskMainGetReward);
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)Proto.HotFix.HotFixCmdEnum.TaskDailyGetBoxRewardS2C, OnHandleTaskDailyGetBoxReward);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnHandleRefreshGoldAndDiamonds, HotFixCommandType.CmdType_RefreshGold);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnHandleRefreshGoldAndDiamonds, HotFixCommandType.CmdType_RefreshDiamonds);

            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.task.everyday", RedEveryDayFunc);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack("Lobby.task.main", RedMainFunc);
        }

        private void OnHandleRefreshGoldAndDiamonds(HotFixIEngineCommandData cmd)
        {
            UpDataJinBiZuanshi();
        }

        /// <summary>
        /// Saves the server's chest-received flag, then redraws the chest buttons and bar. The
        /// daily red count is the number of succeeded daily tasks, plus one when the chest is
        /// finished but unclaimed.
        /// </summary>
        private void OnHandleTaskDailyGetBoxReward(NetEngine.MSGProtoBuf obj)
        {
            Proto.HotFix.TaskDailyGetBoxReward_S2C message = Proto.HotFix.TaskDailyGetBoxReward_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.m_aSaveData.bMeiRiBaoXiangReceive = message.BoxHadReward;

            InitBaoXiang();

            int num = Singleton<GameData>.Instance.GetTaskEverydaySucceedNum();
            if (MyTools.CheckMeiRiBaoXiangFinishAndUnclaimed()) num++;
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.task.everyday", num);

            Singleton<StatisticsManager>.Instance.TrackEvent("Key_DailyBaoXiang", null);
        }

        /// <summary>
        /// When Remove is set, the claimed main task is deleted from the save and the accepted
        /// follow-up task is stored. Otherwise the claimed task's new count and status are saved in
        /// place. The list, currency and main red count are then rebuilt. The analytics event
        /// carries the sn, plus the task name only when design data is found for it.
        /// </summary>
        private void OnHandleTaskMainGetReward(NetEngine.MSGProtoBuf obj)
        {
            Proto.HotFix.TaskMainGetReward_S2C message = Proto.HotFix.TaskMainGetReward_S2C.Parser.ParseFrom(obj.Bytes);
            if (message.Remove)
            {
                Singleton<GameData>.Instance.RemoveMainTaskSaveDataBySN(message.Vo.Sn);
                Singleton<GameData>.Instance.InitMainTaskSaveData(message.AcceptVO.Sn, message.AcceptVO.Count,message.AcceptVO.Status);
            }
            else
            {
                Singleton<GameData>.Instance.InitMainTaskSaveData(message.Vo.Sn, message.Vo.Count, message.Vo.Status);
            }
            MainInit();

            UpDataJinBiZuanshi();

            int num = Singleton<GameData>.Instance.GetTaskMainSucceedNum();
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.task.main", num);

            Dictionary<string, object> message2 = new Dictionary<string, object>();
            message2.Add("TaskMainSn", message.Vo.Sn);
            DesignTaskDailyData aDesignTaskDailyData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskDailyData>(T_DesignData.TaskMain, message.Vo.Sn);
            if (aDesignTaskDailyData != null)
                message2.Add("TaskMainName", Singleton<GameRunTimeData>.Instance.GetLanguageData(aDesignTaskDailyData.nShowNameID));
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_TaskMain", message2);
        }

        /// <summary>
        /// Stores the server's updated daily task, then rebuilds the daily list (which redraws the
        /// chest) and the currency. It recomputes the daily red count the same way as the chest
        /// reply, then sends a daily-task analytics event with the sn and, when found, the name.
        /// </summary>
        private void OnHandleTaskDailyGetReward(NetEngine.MSGProtoBuf obj)
        {
            Proto.HotFix.TaskVO m_nSaveData = Proto.HotFix.TaskDailyGetReward_S2C.Parser.ParseFrom(obj.Bytes).Vo;
            Singleton<GameData>.Instance.InitDailyTaskSaveData(m_nSaveData.Sn, m_nSaveData.Count, m_nSaveData.Status);
            EveryDayInit();
            UpDataJinBiZuanshi();
            int num = Singleton<GameData>.Instance.GetTaskEverydaySucceedNum();
            if (MyTools.CheckMeiRiBaoXiangFinishAndUnclaimed()) num++;
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.task.everyday", num);

            Dictionary<string, object> message = new Dictionary<string, object>();
            message.Add("TaskDailySn", m_nSaveData.Sn);
            DesignTaskDailyData aDesignTaskDailyData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskDailyData>(T_DesignData.TaskMain, m_nSaveData.Sn);
            if (aDesignTaskDailyData != null)
                message.Add("TaskDailyName", Singleton<GameRunTimeData>.Instance.GetLanguageData(aDesignTaskDailyData.nShowNameID));
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_TaskDaily", message);
        }

        /// <summary>
        /// Daily claim: sends a TaskDailyGetReward request for the sn, answered in
        /// OnHandleTaskDailyGetReward.
        /// </summary>
        private void OnItem_ButtonLingJiangClickEvent(int sn)
        {
            Proto.HotFix.TaskDailyGetReward_C2S message = new Proto.HotFix.TaskDailyGetReward_C2S();
            message.Sn = sn;
            byte[] msgBody = HotFixTools.NetMessageToBytes(message);
            NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.TaskDailyGetRewardC2S, msgBody);
        }

        /// <summary>
        /// Main claim overload: bMain only selects this overload. It sends a TaskMainGetReward
        /// request for the sn, answered in OnHandleTaskMainGetReward.
        /// </summary>
        private void OnItem_ButtonLingJiangClickEvent(int sn, bool bMain)
        {
            Proto.HotFix.TaskMainGetReward_C2S message = new Proto.HotFix.TaskMainGetReward_C2S();
            message.Sn = sn;
            byte[] msgBody = HotFixTools.NetMessageToBytes(message);
            NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.TaskMainGetRewardC2S, msgBody);
        }

        /// <summary>
        /// Sets the window to the menu level and resolves its UI path from the "hotfixtask" key.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixtask");
        }
    }
}
