/*
 * Wraps one button on the lobby's bottom bar that has a red dot. The click callback comes from the
 * constructor and runs on each click unless SetLock has locked the button. SetRedPointShow turns
 * the dot on or off.
 */
namespace HotFix
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 主界面底部按钮
    /// </summary>
    public class LobbyBottomBtnCom : HotFixUICom
    {
        public Action OnBtnClickEvent = null;
        private bool bLock = false;
        public GameObject m_aRedPoint;
        public Button m_aButton;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aRedPoint = Find("RedPoint", null).gameObject;
            m_aButton = Find("Button", null).GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aButton, OnBtnClick);
        }

        private void OnBtnClick()
        {
            // A locked button drops clicks silently; the callback stays attached and works again
            // after SetLock(false).
            if (bLock)
            {
                return;
            }
            OnBtnClickEvent?.Invoke();
        }

        public void SetRedPointShow(bool bShow)
        {
            m_aRedPoint.SetActive(bShow);
        }

        public void SetLock(bool _bLock)
        {
            bLock = _bLock;
        }

        public LobbyBottomBtnCom(Transform aTran, Action _OnBtnClickEvent) : base(aTran)
        {
            // The callback is assigned after the base constructor has run.
            OnBtnClickEvent = _OnBtnClickEvent;
        }
    }
}
