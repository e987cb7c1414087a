/*
 * Shows a skill's icon on a small button: the icon image is bound on load, and SetData either
 * loads the skill's atlas sprite or hides the icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixMiniSkillButton : HotFixUICom
    {
        public Image m_aSkillIcon;
        public Button m_aButton;
        public SkillData m_aSkillData;
        private int nLv;
        public HotFixMiniSkillButton(Transform sTrans):base(sTrans) { }
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aSkillIcon = Find("Image").GetComponent<Image>();
        }
        public void SetData(SkillData aSkillData)
        {
            m_aSkillData = aSkillData;
            // A null skill hides the icon and leaves m_aSkillData null; otherwise the skill's
            // level is also looked up by its SN and kept in nLv.
            if(aSkillData!=null)
            {
                m_aSkillIcon.sprite = UIManager.Instance.SetSpriteFromSpriteAtlas(aSkillData.SkillIconPath);
                nLv = GameData.Instance.GetSkillLvBySN(m_aSkillData.m_nSN);
                m_aSkillIcon.gameObject.SetActive(true);
            }
            else
            {
                m_aSkillIcon.gameObject.SetActive(false);
            }
        }
    }
}
