/*
 * Fills one attribute row with a name, the current value and the value after the upgrade;
 * InitLoadSucceeObj binds the three texts and SetData writes them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
   public class HotFixSkillBreakShuXing:HotFixUICom
    {
        //属性名
        public Text m_aShuXing_name;
        //属性值
        public Text m_aShuXing_value;
        //属性升级后值
        public Text m_aShuXing_upgradeValue;
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aShuXing_name = Find("ShuXing_name").GetComponent<Text>();
            m_aShuXing_value = Find("ShuXing_value").GetComponent<Text>();
            m_aShuXing_upgradeValue = Find("ShuXing_upgradeValue").GetComponent<Text>();
        }
        public void SetData(string strName,bool bShowInitValue,float fInitValue,float fAddValue)
        {
            m_aShuXing_name.text = strName;
            // The flag only shows or hides the current value; its text is written either way.
            m_aShuXing_value.gameObject.SetActive(bShowInitValue);
            m_aShuXing_value.text = fInitValue.ToString();
            // Shows the sum of the two values; for example, 10 and 2.5 give "12.5".
            m_aShuXing_upgradeValue.text = (fInitValue + fAddValue).ToString();
        }

        public HotFixSkillBreakShuXing(Transform sTrans):base(sTrans)
        {

        }
    }
}
