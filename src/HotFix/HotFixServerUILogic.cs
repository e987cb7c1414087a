/*
 * Server picker window built from a JSON array. On each OnUIOpen it destroys the previous item
 * objects and creates one ServerItem prefab per array element under ServerContent. Each item is
 * labelled with its serverName and tagged with its index. All items share the content's
 * ToggleGroup. When one item turns on, it reports its index to the window, which forwards the
 * index through OnItem_ToggleValueChangedEventEvent and then closes. SetData must be called before
 * opening, because the rebuild reads jsonData.
 */
using Proto.HotFix;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixServerItem : HotFixUICom
    {
        public Toggle aItem_Toggle;
        public Text aItem_Text;
        public int idx;

        public Action<int> OnItem_ToggleValueChangedEvent=null;

        public HotFixServerItem(Transform aTrans):base(aTrans)
        {

        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aItem_Toggle = Find("Item_Toggle").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(aItem_Toggle, OnItem_ToggleValueChanged);
            aItem_Text = Find("Item_Text").GetComponent<Text>();
        }

        public  void SetData(string sName,int idx)
        {
            aItem_Text.text = sName;
            // idx is the item's position in the JSON array, so the third server reports 2.
            this.idx = idx;
        }
        void OnItem_ToggleValueChanged(bool arg0)
        {
            // Only the switch to on reports. The ToggleGroup turning the old item off fires false
            // and is ignored, so one pick sends one index.
            if(arg0)
            {
                OnItem_ToggleValueChangedEvent?.Invoke(idx);
            }
        }
    }


    public class HotFixServerUILogic : HotFixUIBase
    {
        public Transform aServerContent;
        public List<HotFixServerItem> ltHotFixServerItem = new List<HotFixServerItem>();
        private LitJson.JsonData jsonData;

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aServerContent = Find("ServerContent");
        }

        public void SetData(LitJson.JsonData jsonData)
        {
            this.jsonData = jsonData;
        }
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }

        private void DevInit()
        {
            for (int i = 0; i < ltHotFixServerItem.Count; i++)
            {
                // Old items are destroyed first so that reopening does not stack duplicates under
                // ServerContent.
                Singleton<ResouceLoadManager>.Instance.DestroyObj(ltHotFixServerItem[i].m_aObj);
            }
            ltHotFixServerItem.Clear();
            for (int i = 0; i < jsonData.Count; i++)
            {
                GameObject aGameObjectn = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_loginui/ServerItem.prefab", aServerContent);
                HotFixServerItem aComClass = new HotFixServerItem(aGameObjectn.transform);
                aComClass.OnItem_ToggleValueChangedEvent = OnItem_ToggleValueChangedEvent;
                aComClass.SetData(jsonData[i]["serverName"].ToString(), i);
                // Putting every item in the content's ToggleGroup keeps a single server selected
                // at a time.
                aComClass.aItem_Toggle.group = aServerContent.gameObject.GetComponent<ToggleGroup>();
                ltHotFixServerItem.Add(aComClass);
            }
        }

        public Action<int> OnItem_ToggleValueChangedEventEvent = null;
        private void OnItem_ToggleValueChangedEvent(int obj)
        {
            OnItem_ToggleValueChangedEventEvent?.Invoke(obj);
            // Subscribers run before Close, while the window is still open.
            Close();
        }

        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixserver");
        }

    }
}
