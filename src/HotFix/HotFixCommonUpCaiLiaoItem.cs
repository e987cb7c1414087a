/*
 * Wraps one material row of the upgrade popup, holding an icon and a count text that SetData
 * fills.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixCommonUpCaiLiaoItem : HotFixUICom
    {
        public Image aCaiLiaoRealIcon;
        public Text aCaiLiaoNum;

        public void SetData(string sIconPath, string sCaiLiaoNum)
        {
            aCaiLiaoRealIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sIconPath);
            // The count string is passed as a format string, so it is expected to carry no brace
            // placeholders.
            aCaiLiaoNum.text = string.Format(sCaiLiaoNum);
        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aCaiLiaoRealIcon = Find("CaiLiaoRealIcon").GetComponent<Image>();
            aCaiLiaoNum = Find("CaiLiaoNum").GetComponent<Text>();
        }

        /// <summary>
        /// Binds to an already instantiated row transform; the widget fields come from
        /// InitLoadSucceeObj.
        /// </summary>
        public HotFixCommonUpCaiLiaoItem(Transform aTran)
            : base(aTran)
        {
        }
    }
}
