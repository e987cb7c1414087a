/*
 * Shows a pop-up boss tip with a name, a description, an icon scaled five times and a tinted
 * background, sending Cmd_PauseGame with nPause 1 in OnUIOpen and -1 in Close. SetDataBefore
 * stores the callback, texts, icon path and color through SetData and then opens the window;
 * OnUIOpen applies them through DevInit, so the widgets are written only after opening. A click is
 * ignored until bCanClose is true, then runs the callback and Close.
 */
using Proto;
using Proto.HotFix;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixShowBossTipUILogic : HotFixUIBase
    {
        private Action OnClickCallEvent = null;

        #region 参数配置
        public string strName;
        public string Des1;
        public string strIcon;
        /// <summary>
        /// Background tint kept by SetData and passed to DevInit from OnUIOpen.
        /// </summary>
        Color m_aColor;
        #endregion
        public Image m_aBG;
        public Text m_aName;
        public Text m_aDes1;
        public Image m_aIcon;

        float fX = 0;
        bool bCanClose = false;

        bool bStart = false;
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aBG = Find("ShowBossTipsBG").GetComponent<Image>();
            m_aName = Find("BOSS name").GetComponent<Text>();
            m_aDes1 = Find("ShowBossTipsTextDes").GetComponent<Text>();
            m_aIcon = Find("BossIcon").GetComponent<Image>();
            // The listener sits on the root object, so a tap anywhere on the tip goes to
            // OnButtonClick.
            var aButton = m_aUIObj.GetComponent<Button>();
            HotFixTools.ButtonAddListener(aButton, OnButtonClick);
        }

        public void DevInit(string strName, string Des1, string strIcon,Color aColor)
        {
            m_aName.text = strName;
            m_aDes1.text = Des1;
            // Enlarges the icon five times on x and y while keeping z at 1.
            m_aIcon.transform.localScale = new Vector3(5f, 5f, 1);
            m_aIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(strIcon);
            m_aBG.color = aColor;
            m_aBG.gameObject.SetActive(true);
            // Resetting the gate and timer here restarts the 1.5 second wait on every open.
            bCanClose = false;
            fTime = 0;
        }

        float fTime = 0;
        /// <summary>
        /// Counts unscaled time, so the wait ignores Time.timeScale; once fTime reaches 1.5 clicks
        /// are accepted. It reads Time directly and takes no delta argument.
        /// </summary>
        public void Update()
        {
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

        /// <summary>
        /// Resets the click gate and timer but leaves the background position alone.
        /// </summary>
        private void OnEnable()
        {
            bCanClose = false;
            fTime = 0;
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
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixshowbosstips");
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            fX = m_aBG.transform.localPosition.x;
            DevInit(strName, Des1, strIcon, m_aColor);
            Cmd_PauseGame cmdData = new Cmd_PauseGame();
            cmdData.nPause = 1;
            Singleton<CommandManager>.Instance.VTriggerCommand(cmdData);
        }

        public override void Open()
        {
            base.Open();
        }

        /// <summary>
        /// SetData must come first: it only stores values, and OnUIOpen reads them to fill the
        /// widgets.
        /// </summary>
        public void SetDataBefore(Action _OnClickCallEvent, string _strIcon, string _strName, string _Des1,Color aColor)
        {
            SetData(_OnClickCallEvent, _strIcon, _strName, _Des1, aColor);
            Open();
        }

        public void SetData(Action _OnClickCallEvent, string _strIcon, string _strName, string _Des1,Color aColor)
        {
            OnClickCallEvent = _OnClickCallEvent;
            strName = _strName;
            Des1 = _Des1;
            strIcon = _strIcon;
            m_aColor = aColor;
        }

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
