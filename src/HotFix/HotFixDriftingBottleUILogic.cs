/*
 * Shows the drifting-bottle screen. Each saved bottle gets a prefab instance placed along one of
 * four marker tracks according to how much of its wait time remains, and bottles whose wait is
 * over sit in the beach group. InitDriftingBottle rebuilds every instance from the saved bottle
 * list; it runs when the window opens and again after a pickup reply from the server. Clicking a
 * ready bottle sends a pickup request, and the reply handler updates saved data, rebuilds the
 * bottles and refreshes the lobby red-dot count. UpdateTick forwards to every bottle item, and an
 * item's time-over callback moves it onto the beach.
 */
using NetEngine;
using Proto;
using Proto.HotFix;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixDriftingBottleUILogic : HotFixUIBase
    {

        /// <summary>
        /// Created and initialized when the window prefab finishes loading, in InitLoadSucceeObj.
        /// </summary>
        public HotFixRandomRewardUILogic m_aHotFixRewardUILogic;
        //返回按钮
        public Button m_aDriftingBottle_ButtonBack;
        /// <summary>
        /// Items built by the last InitDriftingBottle call. Their game objects are destroyed and
        /// the list is cleared before each rebuild, and UpdateTick ticks each entry.
        /// </summary>
        List<HotFixDriftingBottleItem> m_ltHotFixDriftingBottleItem = new List<HotFixDriftingBottleItem>();
        //活动界面关闭时事件
        public Action OnHotFixDriftingBottleUICloseEvent = null;
        /// <summary>
        /// Parent for bottles whose wait has ended, either at build time in SetPositon or later
        /// through TimeOverEvent.
        /// </summary>
        public GameObject m_aBeach_Group;
        /// <summary>
        /// Track for the first saved bottle: six markers in the order hours_1, 2, 3, 6, 12, 21.
        /// Index k is the point SetPositon reaches exactly at its k-th time threshold, OneHour
        /// through TwentyOneHour.
        /// </summary>
        public List<GameObject> m_aQuaHours = new List<GameObject>();
        /// <summary>
        /// Tracks for the second, third and fourth saved bottles, filled in the same six-marker
        /// order as m_aQuaHours.
        /// </summary>
        public List<GameObject> aQuaHours_1 = new List<GameObject>();
        public List<GameObject> aQuaHours_2 = new List<GameObject>();
        public List<GameObject> aQuaHours_3 = new List<GameObject>();
        #region 重写

        /// <summary>
        /// Runs once the window prefab is loaded. The marker lists must be filled here before
        /// InitDriftingBottle runs, because SetPositon indexes them directly from 0 to 5.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aHotFixRewardUILogic = new HotFixRandomRewardUILogic();
            m_aHotFixRewardUILogic.Init();

            //返回按钮
            m_aDriftingBottle_ButtonBack = Find("CommonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aDriftingBottle_ButtonBack, OnDriftingBottle_ButtonBackClick);
            // Order matters: SetPositon interpolates between consecutive entries, so the insertion
            // order defines the path a bottle follows as its remaining time shrinks.
            m_aQuaHours.Add(Find("hours_1").gameObject);
            m_aQuaHours.Add(Find("hours_2").gameObject);
            m_aQuaHours.Add(Find("hours_3").gameObject);
            m_aQuaHours.Add(Find("hours_6").gameObject);
            m_aQuaHours.Add(Find("hours_12").gameObject);
            m_aQuaHours.Add(Find("hours_21").gameObject);
            m_aBeach_Group = Find("Beach_Group").gameObject;
            aQuaHours_1.Add(Find("hours1_1").gameObject);
            aQuaHours_1.Add(Find("hours1_2").gameObject);
            aQuaHours_1.Add(Find("hours1_3").gameObject);
            aQuaHours_1.Add(Find("hours1_6").gameObject);
            aQuaHours_1.Add(Find("hours1_12").gameObject);
            aQuaHours_1.Add(Find("hours1_21").gameObject);
            aQuaHours_2.Add(Find("hours2_1").gameObject);
            aQuaHours_2.Add(Find("hours2_2").gameObject);
            aQuaHours_2.Add(Find("hours2_3").gameObject);
            aQuaHours_2.Add(Find("hours2_6").gameObject);
            aQuaHours_2.Add(Find("hours2_12").gameObject);
            aQuaHours_2.Add(Find("hours2_21").gameObject);
            aQuaHours_3.Add(Find("hours3_1").gameObject);
            aQuaHours_3.Add(Find("hours3_2").gameObject);
            aQuaHours_3.Add(Find("hours3_3").gameObject);
            aQuaHours_3.Add(Find("hours3_6").gameObject);
            aQuaHours_3.Add(Find("hours3_12").gameObject);
            aQuaHours_3.Add(Find("hours3_21").gameObject);
          

        }
        protected override void AddListener()
        {
            base.AddListener();

            // Pickup replies arrive as server messages; this registration is paired with the
            // removal in RemoveListener.
            HotFixSingleton<HotFixLogicManager>.Instance.AddHandleMessage((int)HotFixCmdEnum.DriftingBottlePickupS2C, OnHandleDriftingBottlePickup);
        }
        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixLogicManager>.Instance.RemoveHandleMessage((int)HotFixCmdEnum.DriftingBottlePickupS2C, OnHandleDriftingBottlePickup);
        }

        private void OnHandleDriftingBottlePickup(MSGProtoBuf obj)
        {
            // The reply carries the bottle record (Id, Sn, CreateTime) that GameData stores.
            // Rebuilding afterwards makes the screen match the updated save list, and the red-dot
            // count is recomputed from that same data.
            DriftingBottlePickup_S2C aDriftingBottlePickup_S2C = DriftingBottlePickup_S2C.Parser.ParseFrom(obj.Bytes);
            Singleton<GameData>.Instance.UpDateDriftingBottleItem(aDriftingBottlePickup_S2C.Vo.Id, aDriftingBottlePickup_S2C.Vo.Sn, aDriftingBottlePickup_S2C.Vo.CreateTime);
            InitDriftingBottle();
            int nCurNum = Singleton<GameData>.Instance.GetCanReceiveDriftingBottleNum();
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.driftingbottle", nCurNum);
        }

        private void OnDriftingBottle_ButtonBackClick()
        {
            // Listeners are notified before the window closes.
            OnHotFixDriftingBottleUICloseEvent?.Invoke();
            Close();
        }

        public override void Init()
        {
            base.Init();

            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixDriftingBottleui");
        }

        public override void Open()
        {
            base.Open();
     
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            //漂流瓶界面UI打开事件统计
            Dictionary<string, object> args1 = new Dictionary<string, object>();
            args1.Add("Systemname", "漂流瓶");
            Singleton<StatisticsManager>.Instance.TrackEvent("Key_LobbySystem", args1);
            InitDriftingBottle();

        }

        /// <summary>
        /// Rebuilds the whole set from save data rather than patching it, so it can be called
        /// repeatedly. Old instances are destroyed first so none are left behind.
        /// </summary>
        public void InitDriftingBottle()
        {
            foreach (var a in m_ltHotFixDriftingBottleItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(a.m_aObj);
            }
            m_ltHotFixDriftingBottleItem.Clear();
            List<DriftingBottleSaveData> ltDriftingBottleSaveData = Singleton<GameData>.Instance.m_aSaveData.m_ltDriftingBottleSaveData;
            for (int i = 0; i < ltDriftingBottleSaveData.Count; i++)
            {
                GameObject aGameObject = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_driftingbottleui/DriftingBottle.prefab");
                // SetParent keeps the world scale by default, so local scale is reset to one a few
                // lines below.
                aGameObject.transform.SetParent(m_aUIObj.transform);
                DesignDriftingBottleData aDesignDriftingBottleData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignDriftingBottleData>(T_DesignData.DriftingBottle, ltDriftingBottleSaveData[i].m_nItemSN);
                // Remaining wait is the design time in minutes minus the time since the saved
                // start. Example: nTime 120 with the bottle started 30 minutes ago gives 90
                // minutes left; a bottle started 3 hours ago gives -60 minutes, which SetPositon
                // treats as finished.
                TimeSpan timeSpan = DateTime.Now - DateTime.FromBinary(ltDriftingBottleSaveData[i].m_tStartTime);
                TimeSpan aTimeSpan = TimeSpan.FromMinutes(aDesignDriftingBottleData.nTime);
                timeSpan = aTimeSpan - timeSpan;
                aGameObject.transform.localScale = Vector3.one;
                // Only the first four saved bottles have a track. Any further bottle keeps the
                // position it got from reparenting under the window root.
                switch (i)
                {
                    case 0:
                        SetPositon(timeSpan, aGameObject, m_aQuaHours);
                        break;
                    case 1:
                        SetPositon(timeSpan, aGameObject, aQuaHours_1);
                        break;
                    case 2:
                        SetPositon(timeSpan, aGameObject, aQuaHours_2);
                        break;
                    case 3:
                        SetPositon(timeSpan, aGameObject, aQuaHours_3);
                        break;
                    default:
                        break;
                }
                // Moving it to the last sibling draws it above the other children of whichever
                // parent it now has.
                aGameObject.transform.SetAsLastSibling();
                HotFixDriftingBottleItem temHotFixDriftingBottleItem = new HotFixDriftingBottleItem(aGameObject.transform);
                // Callbacks are attached before SetData hands the item its saved record.
                temHotFixDriftingBottleItem.OnImageButtonClickEvent = OnImageButtonClickEvent;
                temHotFixDriftingBottleItem.TimeOverEvent = TimeOverEvent;
                temHotFixDriftingBottleItem.SetData(ltDriftingBottleSaveData[i]);
                m_ltHotFixDriftingBottleItem.Add(temHotFixDriftingBottleItem);
            }

        }

        private void TimeOverEvent(Transform obj)
        {
            // Called by an item when its time is over; reparenting to the beach group takes it off
            // its track.
            obj.SetParent(m_aBeach_Group.transform);
        }

        private void OnImageButtonClickEvent(HotFixDriftingBottleItem aHotFixDriftingBottleItem)
        {
            // Only a bottle whose item countdown has reached zero or below may be picked up. The
            // request carries the bottle's unique number and the reward quality is logged as a
            // statistic, while the screen itself changes only when the reply arrives.
            if (aHotFixDriftingBottleItem.m_aTimeSpan.Ticks <= 0)
            {
                DriftingBottlePickup_C2S pakage = new DriftingBottlePickup_C2S();
                pakage.Id = aHotFixDriftingBottleItem.aDriftingBottleSaveData.m_nOnlySn;
                byte[] sendBytes = HotFixTools.NetMessageToBytes(pakage);
                NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.DriftingBottlePickupC2S, sendBytes);
                Dictionary<string, object> args1 = new Dictionary<string, object>();
                args1.Add("eQua", aHotFixDriftingBottleItem.m_aDesignDriftingBottleData.eQua);
                Singleton<StatisticsManager>.Instance.TrackEvent("Key_GetDriftingBottleRW", args1);
            }
            else
            {
                // Not ready yet: shows a single-button message using language entry 30010.
                Singleton<UIManager>.Instance.OpenMessageBoxOne(Singleton<GameRunTimeData>.Instance.GetLanguageData(30010));
            }
        }
        /// <summary>
        /// Places bottle a on a track by remaining time. Zero or less moves it to the beach; up to
        /// OneHour it sits on marker 0; beyond that it is linearly interpolated between the two
        /// markers whose thresholds bracket the time. Remaining time above TwentyOneHour matches no
        /// branch and leaves the position unchanged.
        /// </summary>
        public void SetPositon(TimeSpan time, GameObject a, List<GameObject> ltGameObject)
        {
            TimeSpan timeNow = time;
            if (timeNow.Ticks <= 0)
            {
                a.transform.SetParent(this.m_aBeach_Group.transform);
                // Reparenting keeps world scale, so local scale is reset to keep the bottle at its
                // prefab size on the beach.
                a.transform.localScale = Vector3.one;
            }
            else if (timeNow.Ticks <= PublicConst.OneHour)
            {
                a.transform.position = ltGameObject[0].transform.position;
            }
            else if (timeNow.Ticks <= PublicConst.TwoHour)
            {
                // Fraction through this band: at exactly OneHour it is 0 (marker 0), and at
                // TwoHour it is 1 (marker 1).
                float fLength = (float)(timeNow.Ticks - PublicConst.OneHour) / (float)(PublicConst.TwoHour - PublicConst.OneHour);
                a.transform.position = (ltGameObject[1].transform.position - ltGameObject[0].transform.position) * fLength + ltGameObject[0].transform.position;
            }
            else if (timeNow.Ticks <= PublicConst.ThreeHour)
            {
                float fLength2 = (float)(timeNow.Ticks - PublicConst.TwoHour) / (float)(PublicConst.ThreeHour - PublicConst.TwoHour);
                a.transform.position = (ltGameObject[2].transform.position - ltGameObject[1].transform.position) * fLength2 + ltGameObject[1].transform.position;
            }
            else if (timeNow.Ticks <= PublicConst.SixHour)
            {
                // Example: a remaining time halfway between ThreeHour and SixHour gives fLength3 =
                // 0.5, placing the bottle at the midpoint of markers 2 and 3.
                float fLength3 = (float)(timeNow.Ticks - PublicConst.ThreeHour) / (float)(PublicConst.SixHour - PublicConst.ThreeHour);
                a.transform.position = (ltGameObject[3].transform.position - ltGameObject[2].transform.position) * fLength3 + ltGameObject[2].transform.position;
            }
            else if (timeNow.Ticks <= PublicConst.TwelveHour)
            {
                float fLength4 = (float)(timeNow.Ticks - PublicConst.SixHour) / (float)(PublicConst.TwelveHour - PublicConst.SixHour);
                a.transform.position = (ltGameObject[4].transform.position - ltGameObject[3].transform.position) * fLength4 + ltGameObject[3].transform.position;
            }
            else if (timeNow.Ticks <= PublicConst.TwentyOneHour)
            {
                float fLength5 = (float)(timeNow.Ticks - PublicConst.TwelveHour) / (float)(PublicConst.TwentyOneHour - PublicConst.TwelveHour);
                a.transform.position = (ltGameObject[5].transform.position - ltGameObject[4].transform.position) * fLength5 + ltGameObject[4].transform.position;
            }
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Forwards the frame delta to every bottle item built by InitDriftingBottle.
        /// </summary>
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
            foreach (HotFixDriftingBottleItem aActivityItem in m_ltHotFixDriftingBottleItem)
            {
                aActivityItem.Tick(deltaTime);
            }
        }
        #endregion
    }
}
