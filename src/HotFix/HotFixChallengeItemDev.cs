/*
 * Shows one challenge entry in a list. DevInit stores the challenge data, writes a description
 * from its optional positive, negative and completion parts, shows nW as the level text and shows
 * the lock flag only for locked challenges. Clicks on the item's own button are forwarded, with
 * the item and the challenge ID, to whoever set OnClickBtnEvent.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

namespace HotFix
{
    public class HotFixChallengeItemDev : HotFixUICom
    {
        public Action<HotFixChallengeItemDev,int> OnClickBtnEvent;


        public Text m_aDes;
        public Image m_aFlag;
        public Text m_aLv;
        public Button m_aButton;
        ChallengeData m_aChallengeData;
        public HotFixChallengeItemDev(Transform sTrans)
    : base(sTrans)
        {
      
        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aButton = m_aObj.GetComponent<Button>();





            m_aDes = Find("Text", null).GetComponent<Text>();
            m_aFlag = Find("Image", null).GetComponent<Image>();
      
            m_aLv = Find("Text (1)", null).GetComponent<Text>();


            // Clearing the listeners first keeps a repeat of this setup from registering
            // OnClickBtn twice on the same button.
            m_aButton.onClick.RemoveAllListeners();
            m_aButton.onClick.AddListener(OnClickBtn);
        }


        protected override void Init()
        {
            base.Init();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Release()
        {
            base.Release();
        }

        public void DevInit(ChallengeData a)
        {
            m_aChallengeData = a;

            // Each missing part is written as its label followed by 无, and the three parts are
            // joined with no separator; for example, a challenge with only a negative part named X
            // gives 正向：无负向：X达成条件：无.
            string strShow = "";

            if (a.m_aPlus != null)
            {
                strShow += "正向："+a.m_aPlus.strShowName;
            }
            else
            {
                strShow += "正向：无";
            }

            if (a.m_aSub != null)
            {
                strShow += "负向：" + a.m_aSub.strShowName;
            }
            else
            {
                strShow += "负向：无";
            }

            if (a.m_aFinishCondition != null)
            {
                strShow += "达成条件："+a.m_aFinishCondition.strShowName;
            }
            else
            {
                strShow += "达成条件：无";
            }

            m_aDes.text = strShow;

            m_aLv.text = a.nW.ToString();

            m_aFlag.gameObject.SetActive(a.eChallengeState== T_State.Lock);

        }
        public void OnClickBtn()
        {
            // DevInit must have run first, since the ID comes from the stored challenge data.
            OnClickBtnEvent?.Invoke(this, m_aChallengeData.nID);
        }
    }
}
