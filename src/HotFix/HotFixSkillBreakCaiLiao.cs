/*
 * Fills one material row: InitLoadSucceeObj binds the icon, name and count widgets, and SetData
 * writes the name, the have/need count and, optionally, the icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
   public class HotFixSkillBreakCaiLiao:HotFixUICom
    {
        //材料icon
        public Image m_aCaiLiao_Icon;
        //材料名
        public Text m_aCaiLiao_Name;
        //材料数量
        public Text m_aCaiLiao_num;
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aCaiLiao_Icon = Find("CaiLiao_Icon").GetComponent<Image>();
            m_aCaiLiao_Name = Find("CaiLiao_Name").GetComponent<Text>();
            m_aCaiLiao_num = Find("CaiLiao_num").GetComponent<Text>();
        }
        public void SetData(string sName,int nHave,int nNeed,Image iIcon = null)
        {
            m_aCaiLiao_Name.text = sName;
            // The count is written as have/need; for example, 3 and 5 give "3/5".
            m_aCaiLiao_num.text = nHave.ToString() + "/" + nNeed.ToString(); 
            // Only the sprite is copied from the given Image. With no Image passed, the previous
            // sprite stays.
            if (null != iIcon)
                m_aCaiLiao_Icon.sprite = iIcon.sprite;
        }

        public HotFixSkillBreakCaiLiao(Transform sTrans):base(sTrans)
        {

        }
    }
}
