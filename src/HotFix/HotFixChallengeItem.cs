/*
 * Wraps one instantiated challenge entry prefab. InitLoadSucceeObj finds its frame image, texts
 * and buttons by child name. SetData fills the texts from prepared strings plus a quality-based
 * reward line, and ChangeChallengeState sets the start button's label and interactivity. Clicks on
 * the start or chest button go back to the owner with this item and nID, through two public Action
 * fields the owner assigns. SetData writes to the components that InitLoadSucceeObj looks up, so
 * those must be in place before it runs.
 */
using Proto.HotFix;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    /// <summary>
    /// 挑战Item
    /// </summary>
    public class HotFixChallengeItem : HotFixUICom
    {
        public Image aChallenge_ImageKuang;
        /// <summary>
        /// 发车Button
        /// </summary>
        public Button aChallenge_ButtonStart;
        /// <summary>
        /// Challenge id passed to both click events so the owner can tell entries apart.
        /// </summary>
        public int nID;

        /// <summary>
        /// 正向因子
        /// </summary>
        private Text aForward_Text;

        /// <summary>
        /// 负向因子Text
        /// </summary>
        private Text aNegative_Text;

        /// <summary>
        /// 达成条件Text
        /// </summary>
        private Text aReachCondition_Text;

        /// <summary>
        /// 挑战状态
        /// </summary>
        private T_State m_eChallengeState;

        /// <summary>
        /// 起始Text
        /// </summary>
        private Text aStartText;

        /// <summary>
        /// 奖励系数Text
        /// </summary>
        private Text reward_text;

        /// <summary>
        /// 挑战品质 Text
        /// </summary>
        public Text  aChallenge_Qua;
        public HotFixChallengeItem(Transform aTrans) : base(aTrans)
        {
            
        }

        public void SetData(string sKuangPath, 
            string sForward, 
            string sNegative, 
            string sReachCondition,
            int       nID,
            T_State eChallengeState,
            string sBaoXiangPath,
            T_Quality eQua)
        {
            this.nID = nID;
            // The quality name text is computed first but written into aChallenge_Qua only at the
            // end of this method.
            string sQuaPath = MyTools.GetChallengeNameByQua(eQua);
            // sKuangPath is an atlas path with the sprite name appended, resolved by UIManager
            // into the frame sprite.
            aChallenge_ImageKuang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sKuangPath);
            aForward_Text.text = sForward;
            aNegative_Text.text = sNegative;
            // Language entry 30038 is used as a format string, and the quality's rewardScale goes
            // into its first placeholder.
            string sTmpLan = Singleton<GameRunTimeData>.Instance.GetLanguageData(30038);
            DesignChallangeQuality q = Singleton<GameRunTimeData>.Instance.GetChallangeQualityByQua(eQua);
            string s = string.Format(sTmpLan, q.rewardScale.ToString());
            // The formatted reward line is passed through MyTools.GetQualityString with the same
            // quality before display.
            reward_text.text    = MyTools.GetQualityString(eQua, s);
            aReachCondition_Text.text =sReachCondition;
            // State is applied after the texts, so the start button's label and interactivity
            // reflect eChallengeState.
            ChangeChallengeState(eChallengeState);
            aChallenge_Qua.text = sQuaPath;
        }

        public void ChangeChallengeState(T_State eChallengeState)
        {
            m_eChallengeState = eChallengeState;
            // Received only disables the button. The switch below has no case for it, so
            // aStartText keeps whatever label it already had.
            if (eChallengeState == T_State.E_State_Received)
            {
                aChallenge_ButtonStart.interactable = false;
            }
            // Only GoIng and Complete change the label; GoIng is the only state that re-enables
            // the button.
            switch (eChallengeState)
            {
                case T_State.E_State_GoIng:
                    aStartText.text = "发车";
                    aChallenge_ButtonStart.interactable = true;
                    break;
                case T_State.E_State_Complete:
                    aStartText.text = "已完成";
                    aChallenge_ButtonStart.interactable = false;
                    break;
            }
        }
        
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aChallenge_ImageKuang = Find("Challenge_ImageKuang").GetComponent<Image>();
            aChallenge_ButtonStart = Find("CommonButton_B").GetComponent<Button>();
            // The start button is kept in a field; the chest button is looked up only to attach
            // its listener.
            HotFixTools.ButtonAddListener(aChallenge_ButtonStart, OnChallenge_ButtonStartClick);
            HotFixTools.ButtonAddListener(Find("BaoXiangButton").GetComponent<Button>(), OnBaoXiangButtonClick);
            // The label is searched under the start button's transform, so it is that button's
            // child Text.
            aStartText = Find("Text", aChallenge_ButtonStart.transform).GetComponent<Text>();
            aForward_Text = Find("Forward_Text").GetComponent<Text>();
            aNegative_Text = Find("Negative_Text").GetComponent<Text>();
            aReachCondition_Text = Find("ReachCondition_Text").GetComponent<Text>();
            reward_text = Find("reward_text").GetComponent<Text>();
            aChallenge_Qua = Find("Challenge_Qua").GetComponent<Text>();
        }

        private void OnChallenge_ButtonStartClick()
        {
            // If the owner never assigned the event, the click does nothing.
            if (null != OnChallenge_ButtonStartClickEvent)
            {
                OnChallenge_ButtonStartClickEvent(this, nID);
            }
        }

        private void OnBaoXiangButtonClick()
        {
            if (null != OnBaoXiangButtonClickEvent)
            {
                OnBaoXiangButtonClickEvent(this, nID);
            }
        }

        /// <summary>
        /// Assigned by the owner after SetData; both events receive this item and its nID.
        /// </summary>
        public System.Action<HotFixChallengeItem, int> OnChallenge_ButtonStartClickEvent = null;
        public System.Action<HotFixChallengeItem, int> OnBaoXiangButtonClickEvent = null;
    }
}
