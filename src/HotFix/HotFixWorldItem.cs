/*
 * Wraps one list cell holding a single Text found by child name after load; SetData writes the
 * given string into it unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixWorldItem : HotFixUICom
    {
        public Text m_aItem_Text;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aItem_Text = Find("Item_Text").GetComponent<Text>();
        }
        public void SetData(string a)
        {
            m_aItem_Text.text = a;
        }
        public HotFixWorldItem(Transform aTrans) : base(aTrans)
        {
        }
    }
}
