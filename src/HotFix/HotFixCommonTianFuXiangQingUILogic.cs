/*
 * Shows a detail popup for either a talent tied to a skill or a special buff. A caller runs
 * SetData first, which stores the serial numbers and level and resolves the quality. OnUIOpen then
 * fills the shared item widget, the description and the quality text. Closing, either through the
 * background button or any other caller of Close, may open guide step 8 while the guide is still
 * unfinished.
 */
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixCommonTianFuXiangQingUILogic : HotFixUIBase
    {
        private HotFixSkillTianFuUICom aHotFixSkillTianFuUICom;
        public Button aTianFu_ImageBG;
        public Text a_Qua;
        public Text m_aDes;
        /// <summary>
        /// Stays NONE until SetData resolves a quality from the talent or buff table.
        /// </summary>
        private T_Quality eQua = T_Quality.NONE;
        private int nLv;
        /// <summary>
        /// Serial number of either a talent or a special buff; nSkillSN decides which table DevInit
        /// reads it from.
        /// </summary>
        public int nSN;
        public int nSkillSN;

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            var transform0 = Find("CurSkill_TianFuItem");
            aHotFixSkillTianFuUICom = new HotFixSkillTianFuUICom(transform0);
            aTianFu_ImageBG = Find("TianFu_ImageBG").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aTianFu_ImageBG, OnTianFu_ImageBGClick);
            a_Qua = Find("_Qua").GetComponent<Text>();
            m_aDes = Find("TianFu_TextXiangQing").GetComponent<Text>();
        }

        private void OnTianFu_ImageBGClick()
        {
            Close();
        }

        /// <summary>
        /// The guide check runs after base.Close, so a guide window opened there is not affected by
        /// this window's teardown.
        /// </summary>
        public override void Close()
        {
            base.Close();
            CheckGuidOnClose();
        }

        private void CheckGuidOnClose()
        {
            // Once the saved data marks the guide as finished, closing never opens guide windows
            // again.
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover)
            {
                return;
            }

            // Step 8 is opened only if it has not already been recorded, so repeated closes do not
            // reopen it.
            var HaveFlag = Singleton<GameData>.Instance.HavGuideStep((int) T_GuideStep.eStep8);
            if (!HaveFlag)
            {
                HotFixSingleton<HotFixUIManager>.Instance.OpenaGuideNewUILogic(true, T_GuideStep.eStep8);
            }
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }

        /// <summary>
        /// Reads state stored by SetData, so SetData has to be called before the window opens.
        /// </summary>
        private void DevInit()
        {
            // A zero nSkillSN selects the special buff path; any other value treats nSN as a
            // talent of that skill and uses nLv for its description.
            if (nSkillSN != 0)
            {
                aHotFixSkillTianFuUICom.SetData(nSN, nSkillSN, nLv, false, true);
                var aDesignTalentData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.Talent, nSN);
                m_aDes.text = MyTools.GetTalentDescribe(aDesignTalentData, nLv);
            }
            else
            {
                aHotFixSkillTianFuUICom.SetData(nSN, false, true);
                var aDesignSpecialBuffData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SpecialBuffData>(T_DesignData.SpecialBuff, nSN);
                m_aDes.text = MyTools.GetBuffDataDescribe(aDesignSpecialBuffData);
            }

            var nQu = (int) eQua;
            // The language id is offset by the quality's integer value, so a quality whose value
            // is 2 reads entry 30045.
            string sQuality = MyTools.GetQualityString(this.eQua, Singleton<GameRunTimeData>.Instance.GetLanguageData(30043 + nQu));
            this.a_Qua.text = sQuality;
        }

        public void SetData(int _nSN, int _nSkillSN, int _nLv)
        {
            nSN = _nSN;
            nSkillSN = _nSkillSN;
            nLv = _nLv;
            // The talent table is checked first; only when it has no row for nSN is the special
            // buff table used for the quality.
            var aTalent = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.Talent, nSN);
            if (aTalent != null)
            {
                eQua = aTalent.eQuality;
            }
            else
            {
                var aBuff = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SpecialBuffData>(T_DesignData.SpecialBuff, nSN);
                eQua = aBuff.m_eQuality;
            }
        }

        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixcommontianfuui");
        }
    }
}
