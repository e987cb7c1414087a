/*
 * Shows a pop-up tip with a name and one description line, sends Cmd_PauseGame with nPause 1 in
 * OnUIOpen and -1 in Close, and ignores clicks until 1.5 seconds of unscaled time have passed.
 * Callers use SetDataBefore, which opens the window and then stores the click callback and texts
 * through SetData, which calls DevInit. A click after the delay runs the callback and then Close.
 * The background's x position captured in OnUIOpen is written back each time the tip is filled or
 * enabled.
 */
using Proto.HotFix;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixRandomRoomTipUILogic : HotFixUIBase
    {
        /// <summary>
        /// Invoked by OnCloseEvent before Close; may be null, in which case only Close runs.
        /// </summary>
        private Action OnClickCallEvent = null;

        #region 参数配置

        public string strName;
        public string Des1;
        public string Des2;
        public string Des3;
        #endregion
        public Image m_aBG;
        public Text m_aName;
        public Text m_aDes1;

        /// <summary>
        /// Background x read in OnUIOpen; DevInit and OnEnable move the background back to it.
        /// </summary>
        float fX = 0;
        /// <summary>
        /// Gate for OnButtonClick: false after DevInit and OnEnable, set true by UpdateTick once
        /// the delay has passed.
        /// </summary>
        bool bCanClose = false;

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            // The click listener sits on the root object, so a tap anywhere on the tip goes to
            // OnButtonClick.
            var aButton = m_aUIObj.GetComponent<Button>();
            HotFixTools.ButtonAddListener(aButton, OnButtonClick);
            m_aBG = Find("RandomRoomTipsBG").GetComponent<Image>();
            m_aName = Find("RandomRoomTipsName").GetComponent<Text>();
            m_aDes1 = Find("RandomRoomTipsDes").GetComponent<Text>();
        }

        /// <summary>
        /// Only strName and Des1 reach the widgets; resetting bCanClose and fTime restarts the 1.5
        /// second wait every time the tip is refilled.
        /// </summary>
        public void DevInit(string strName, string Des1, string Des2, string Des3)
        {
            m_aName.text = strName;
            m_aDes1.text = Des1;
            bCanClose = false;
            m_aBG.transform.localPosition = new Vector3(fX, m_aBG.transform.localPosition.y, m_aBG.transform.localPosition.z);
            m_aBG.gameObject.SetActive(true);
            fTime = 0;
        }
        float fTime = 0;
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
            // Uses Time.unscaledDeltaTime rather than the deltaTime argument, so the wait ignores
            // Time.timeScale; at 60 frames per second about 90 ticks pass before bCanClose turns
            // true.
            fTime += Time.unscaledDeltaTime;
            if (fTime >= 1.5f)
            {
                bCanClose = true;
            }
        }

        void SetCanClose()
        {
            bCanClose = true;
        }

        private void OnEnable()
        {
            bCanClose = false;
            m_aBG.transform.localPosition = new Vector3(fX, m_aBG.transform.localPosition.y, m_aBG.transform.localPosition.z);
        }
        public void OnButtonClick()
        {
            if (!bCanClose)
                return;
            OnCloseEvent();
        }


        /// <summary>
        /// Hides the background before base.Close, then sends nPause -1 as the counterpart of the
        /// nPause 1 sent in OnUIOpen.
        /// </summary>
        public override void Close()
        {
            m_aBG.gameObject.SetActive(false);
            base.Close();
            Cmd_PauseGame cmdData = new Cmd_PauseGame();
            cmdData.nPause = -1;
            Singleton<CommandManager>.Instance.VTriggerCommand(cmdData);
        }
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_PopUI;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixrandomroomtips");
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            fX = m_aBG.transform.localPosition.x;
            Cmd_PauseGame cmdData = new Cmd_PauseGame();
            cmdData.nPause = 1;
            Singleton<CommandManager>.Instance.VTriggerCommand(cmdData);
        }

        public override void Open()
        {
            base.Open();
        }



        /// <summary>
        /// Opens first and fills afterwards, so DevInit runs after Open returns; the boss tip
        /// stores its data before opening instead.
        /// </summary>
        public void SetDataBefore(Action _OnClickCallEvent, string _strName, string _Des1, string _Des2, string _Des3)
        {
            Open();
            SetData(_OnClickCallEvent, _strName, _Des1, _Des2, _Des3);
        }

        public void SetData(Action _OnClickCallEvent, string _strName, string _Des1, string _Des2, string _Des3)
        {
            OnClickCallEvent = _OnClickCallEvent;
            strName = _strName;
            Des1 = _Des1;
            Des2 = _Des2;
            Des3 = _Des3;
            DevInit(strName, Des1, Des2, Des3);
        }

        /// <summary>
        /// The callback runs before Close sends nPause -1.
        /// </summary>
        private void OnCloseEvent()
        {
            if (OnClickCallEvent != null)
            {
                OnClickCallEvent();
            }
            Close();
        }

    }

}
