/*
 * Displays one day of the sign-in list. SetData shows the reward, either as a hero mini portrait
 * for BuildActiveSkill rewards or as a common reward item, and then sets the buttons from the
 * sign-in state. The button press only sends a claim request for nDay over TCP and changes nothing
 * on screen. The item changes when the window gets the reply and calls UpdateState.
 */
namespace HotFix
{
    using Proto.HotFix;
    using UnityEngine;
    using UnityEngine.UI;

    public class HotFixSigninItem : HotFixUICom
    {
        public Text m_aName;
        public Button m_aButton;
        public Button m_aButtona;
        public Text m_aButtonTxt;
        private HotFixCommonRewardItem m_aHotFixCommonRewardItem;
        private SigninSaveData.T_State m_eSigninStateEnum;
        public Transform MiniIconObj;
        public Image MiniIcon;
        /// <summary>
        /// The day number is sent with claim requests and used by the window to find this item when
        /// a reply arrives.
        /// </summary>
        public int nDay;
        private T_ItemType eType;

        public void UpdateState(int eSigninStateEnum)
        {
            m_eSigninStateEnum = (SigninSaveData.T_State)eSigninStateEnum;
            ChangeBtnState();
        }

        public void SetData(int _nDay, int eSigninStateEnum, T_ItemType _eType, int nSN, int nNum)
        {
            this.nDay = _nDay;
            this.eType = _eType;
            // For this reward type, nSN names a hero design entry whose mini icon is shown, and
            // nNum is not used.
            if (eType == T_ItemType.T_ItemType_BuildActiveSkill)
            {
                m_aHotFixCommonRewardItem.m_aObj.gameObject.SetActive(false);
                MiniIconObj.gameObject.SetActive(true);
                DesignPlayerPawnData aDesignPlayerPawnData = GameRunTimeData.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.BuildActiveSkill, nSN);
                MiniIcon.sprite = UIManager.Instance.SetSpriteFromSpriteAtlas(aDesignPlayerPawnData.strMiniIcon);
            }
            else
            {
                m_aHotFixCommonRewardItem.m_aObj.gameObject.SetActive(true);
                MiniIconObj.gameObject.SetActive(false);
                m_aHotFixCommonRewardItem.SetData(nSN, nNum);
            }
            // The day number is put in front of language text 30036 to build the label.
            m_aName.text = this.nDay.ToString() + GameRunTimeData.Instance.GetLanguageData(30036);
            m_eSigninStateEnum = (SigninSaveData.T_State)eSigninStateEnum;
            ChangeBtnState();
        }

        private void ChangeBtnState()
        {
            // None hides the claim button and shows the alternate one. CanGetRw shows an enabled
            // claim button. GetedRw and UncanGetRw show it disabled with different language texts.
            // Any other value leaves both buttons as they were.
            switch (m_eSigninStateEnum)
            {
                case SigninSaveData.T_State.None:
                    m_aButton.interactable = false;
                    m_aButton.gameObject.SetActive(false);
                    m_aButtona.gameObject.SetActive(true);
                    break;
                case SigninSaveData.T_State.CanGetRw:
                    m_aButton.interactable = true;
                    m_aButton.gameObject.SetActive(true);
                    m_aButtona.gameObject.SetActive(false);
                    m_aButtonTxt.text = GameRunTimeData.Instance.GetLanguageData(30037);
                    break;
                case SigninSaveData.T_State.GetedRw:
                    m_aButton.interactable = false;
                    m_aButton.gameObject.SetActive(true);
                    m_aButtona.gameObject.SetActive(false);
                    m_aButtonTxt.text = GameRunTimeData.Instance.GetLanguageData(30033);
                    break;
                case SigninSaveData.T_State.UncanGetRw:
                    m_aButton.interactable = false;
                    m_aButton.gameObject.SetActive(true);
                    m_aButtona.gameObject.SetActive(false);
                    m_aButtonTxt.text = GameRunTimeData.Instance.GetLanguageData(30034);
                    break;
            }
        }
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            this.m_aButton = Find("CommonButton_faguang_Y", null).GetComponent<Button>();
            // The label is looked up under the claim button's transform, not from the item root.
            this.m_aButtonTxt = Find("Text", this.m_aButton.transform).GetComponent<Text>();
            this.m_aButtona = Find("CommonButton_faguang_B", null).GetComponent<Button>();
            Text txtTips = Find("Text", this.m_aButtona.transform).GetComponent<Text>();
            // The alternate button's text is set once here and never changes.
            txtTips.text = GameRunTimeData.Instance.GetLanguageData(30035);

            this.m_aName = Find("DayName", null).GetComponent<Text>();
            Transform aItemCom = Find("Itemcom", null);
            m_aHotFixCommonRewardItem = new HotFixCommonRewardItem(aItemCom);
            // Only the claim button gets a listener; the alternate button does nothing when
            // pressed.
            HotFixTools.ButtonAddListener(this.m_aButton, OnClickBtn);


            MiniIconObj = Find("ImageMask", null);
            MiniIcon = Find("minilihui", MiniIconObj).GetComponent<Image>();
        }

        /// <summary>
        /// 点击按钮
        /// </summary>
        private void OnClickBtn()
        {
            // The request carries only the day; the claimed state waits for the server's reply.
            SigninGetReward_C2S m_aSigninGetReward_C2S = new SigninGetReward_C2S();
            m_aSigninGetReward_C2S.NDay = nDay;

            NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.SigninGetRewardC2S, m_aSigninGetReward_C2S);
        }
        public HotFixSigninItem(Transform aTrans) :base(aTrans)
        {
        }
    }
}
