/*
 * A panel whose ButtonFirst shows the HideHide group with the player id and server id, and whose
 * ButtonBack hides it again. Other buttons build a GM_C2S message from fixed text or from the
 * input fields and send it over TcpSocket under GmC2S; Clear deletes the access_token key from
 * PlayerPrefs. Each tick a label shows one of three texts, chosen by the challenge state and
 * PublicConst.bLoopNormal.
 */
using Proto.HotFix;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixWaiGuaUILogic : HotFixUIBase
    {
        #region 界面申明
        public Button aButtonFirst;
        public GameObject aHideHide;
        public Button aButtonBack;
        public InputField aInputField_1;
        public InputField aInputField_2;
        public InputField aInputField_3;
        public Button aButtonAdd;
        public InputField aInputField_4;
        public InputField aInputField_5;

        public Text apidtext;
        public Text aserverid;

        public Text ChuanGuanFlag;
        #endregion
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Top;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixwaiguaui");
        }
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aButtonFirst = Find("ButtonFirst").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aButtonFirst, OnButtonFirstClick);
            aHideHide = Find("HideHide").gameObject;
            aButtonBack = Find("ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aButtonBack, OnButtonBackClick);

            aInputField_1 = Find("InputField").GetComponent<InputField>();
            aInputField_2 = Find("InputField_2").GetComponent<InputField>();
            aInputField_3 = Find("InputField_3").GetComponent<InputField>();
            aInputField_4 = Find("InputField_4").GetComponent<InputField>();
            aInputField_5 = Find("InputField_5").GetComponent<InputField>();
            aButtonAdd = Find("ButtonAdd").GetComponent<Button>();

            // Fields start at "0", so an unedited Add sends "REWARD_ADD 0 0 0 0".
            aInputField_1.text = "0";
            aInputField_2.text = "0";
            aInputField_3.text = "0";
            aInputField_4.text = "0";
            aInputField_5.text = "0";
            HotFixTools.ButtonAddListener(aButtonAdd, OnButtonAddClick);

            ChuanGuanFlag = Find("ChuanGuanFlag").GetComponent<Text>();

            apidtext = Find("pidtext").GetComponent<Text>();
            aserverid = Find("serverid").GetComponent<Text>();
            // These three buttons are wired only when GetComponent returns a Button.
            var aAddAllSkill = Find("AddAllSkill").GetComponent<Button>();
            if(aAddAllSkill!=null)
            {
                HotFixTools.ButtonAddListener(aAddAllSkill, OnButtonAddAllSkill);
            }
            var aButtonCommon = Find("ButtonCommon").GetComponent<Button>();
            if (aButtonCommon != null)
            {
                HotFixTools.ButtonAddListener(aButtonCommon, OnButtonCommon);
            }
            var aButtonClear = Find("Clear").GetComponent<Button>();
            if (aButtonClear != null)
            {
                HotFixTools.ButtonAddListener(aButtonClear, OnButtonClear);
            }
        }

        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
            // Checked in priority order: an active challenge wins over PublicConst.bLoopNormal,
            // and the third text is the fallback.
            if (Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData!= null)
            {
                ChuanGuanFlag.text = "挑战中";
            }
            else if (PublicConst. bLoopNormal)
            {
                ChuanGuanFlag.text = "循环玩";
            }
            else
            {
                ChuanGuanFlag.text = "闯关";
            }
        }
        private void OnButtonClear()
        {
            PlayerPrefs.DeleteKey("access_token");
        }
        private void OnButtonCommon()
        {
            GM_C2S aGM_C2S = new GM_C2S();
            // Field 4 is sent verbatim as the whole parameter string.
            aGM_C2S.Params = aInputField_4.text;
            byte[] byteData = HotFixTools.NetMessageToBytes(aGM_C2S);
            NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.GmC2S, byteData);
        }
        private void OnButtonAddAllSkill()
        {
            GM_C2S aGM_C2S = new GM_C2S();
            aGM_C2S.Params = "SKILL_ADD_ALL";
            byte[] byteData = HotFixTools.NetMessageToBytes(aGM_C2S);
            NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.GmC2S, byteData);
        }
        private void OnButtonAddClick()
        {
            GM_C2S aGM_C2S = new GM_C2S();
            // Joins fields 1, 2, 3 and 5 with spaces after REWARD_ADD; field 4 is not used here.
            // E.g. 1, 1001, 5 and 0 give "REWARD_ADD 1 1001 5 0".
            aGM_C2S.Params = "REWARD_ADD " + aInputField_1.text + " " + aInputField_2.text + " " + aInputField_3.text + " " + aInputField_5.text;
            byte[] byteData = HotFixTools.NetMessageToBytes(aGM_C2S);
            NetEngine.TcpSocket.Instance.SendMessage((int)HotFixCmdEnum.GmC2S, byteData);
        }

        private void OnButtonBackClick()
        {
            aHideHide.SetActive(false);
        }

        /// <summary>
        /// The id texts are refilled every time the group is shown, so they show the current
        /// GameData values.
        /// </summary>
        private void OnButtonFirstClick()
        {
            aHideHide.SetActive(true);
            apidtext.text = string.Format("pid:{0}", Singleton<GameData>.Instance.GetPId());
            aserverid.text = string.Format("serverID:{0}", Singleton<GameData>.Instance.ServerId);
        }
    }
}
