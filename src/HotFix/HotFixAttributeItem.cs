/*
 * Wraps one attribute row's icon, name and value widgets, found by child name once the object has
 * loaded, and fills them from SetData.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixAttributeItem : HotFixUICom
    {
        public Image m_aShuXing_Icon;
        public Text m_aShuXing_Name;
        public Text m_aShuXing_CurValue;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aShuXing_Icon = Find("ShuXing_Icon").GetComponent<Image>();
            m_aShuXing_Name = Find("ShuXing_Name").GetComponent<Text>();
            m_aShuXing_CurValue = Find("ShuXing_CurValue").GetComponent<Text>();
        }

        /// <summary>
        /// Writes through the fields found in InitLoadSucceeObj, so that method must have run
        /// first.
        /// </summary>
        public void SetData(string path, string name, float value, bool bValue)
        {
            m_aShuXing_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(path);
            m_aShuXing_Name.text = name;

            // bValue true shows the raw number; otherwise value is treated as a fraction and shown
            // as a rounded percentage, e.g. 0.256 becomes 25.6, formatted with "0" as "26%".
            if (bValue)
                m_aShuXing_CurValue.text = value.ToString();

            else
            {
                m_aShuXing_CurValue.text = (value * 100).ToString("0") + "%";
            }
        }

        public HotFixAttributeItem(Transform aTrans) : base(aTrans)
        {
        }
    }
}
