/*
 * Wraps a reward row view, binding its two text labels and filling them with an item name and a
 * count.
 */
using UnityEngine.UI;
using UnityEngine;

namespace HotFix
{
    class HotFixCommoneRewardItem : HotFixUICom
    {
        public Text m_aNameText;
        public Text m_aNum;
        public HotFixCommoneRewardItem(Transform sTrans) : base(sTrans) { }
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            // Labels are found by child name, so SetData needs InitLoadSucceeObj to have run
            // first.
            m_aNameText = Find("Text (1)").GetComponent<Text>();
            m_aNum = Find("Text (2)").GetComponent<Text>();
        }
        protected override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public override void Close()
        {
            base.Close();
        }
        public void SetData(string strName, int nNum)
        {
            m_aNameText.text = strName;
            m_aNum.text = nNum.ToString();
        }
    }
}
