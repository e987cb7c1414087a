/*
 * Wraps one stat row of the upgrade popup, holding a name, an optional current value and the value
 * after upgrading. SetData fills them and shows the current-value part only for skill level-up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixCommonUpTiaoMuIten : HotFixUICom
    {
        public Text aTiaoMuItemName;
        /// <summary>
        /// This node is active only for SkillShengJi, the one type that shows a current value next
        /// to the new one.
        /// </summary>
        public GameObject aHideOrNot;
        public Text aUpTiaoMuNowValue;
        public Text aUpTiaoMuUpValue;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aTiaoMuItemName = Find("TiaoMuItemName").GetComponent<Text>();
            aHideOrNot = Find("HideOrNot").gameObject;
            aUpTiaoMuNowValue = Find("UpTiaoMuNowValue").GetComponent<Text>();
            aUpTiaoMuUpValue = Find("UpTiaoMuUpValue").GetComponent<Text>();
        }

        /// <summary>
        /// Callers for skill break and hero level-up omit aNow, leaving the current value at its
        /// default of null.
        /// </summary>
        public void SetData(string sName, string aAfter, T_UpType eType, string aNow = null)
        {
            aUpTiaoMuUpValue.text = aAfter;
            aHideOrNot.SetActive(eType == T_UpType.SkillShengJi);
            aUpTiaoMuNowValue.text = aNow;
            aTiaoMuItemName.text = sName;
        }

        public HotFixCommonUpTiaoMuIten(Transform transform)
            : base(transform)
        {
        }
    }
}
