/*
 * Renders one talent row: after the prefab loads it caches the row's name Text and icon Image from
 * named children, and SetData writes the label, tints it white or gray by the flag, and swaps in
 * the icon sprite.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixHeroTalentItem : HotFixUICom
    {
        public Text m_aTalent_GameObject_Name;
        public Image aTalentGameObject_Icon;
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aTalent_GameObject_Name = Find("Talent_GameObject_Name").GetComponent<Text>();
            aTalentGameObject_Icon = Find("TalentGameObject_Icon").GetComponent<Image>();
        }

        /// <summary>
        /// Needs InitLoadSucceeObj to have run first, since both cached components are read here; a
        /// false flag gives the gray, not-yet-reached look.
        /// </summary>
        public void SetData(string name, string icon, bool bNameColor)
        {
            m_aTalent_GameObject_Name.text = name;
            if (bNameColor)
            {
                m_aTalent_GameObject_Name.color = Color.white;
            }
            else
            {
                m_aTalent_GameObject_Name.color = Color.gray;
            }
            aTalentGameObject_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(icon);
        }
        public HotFixHeroTalentItem(Transform aTrans) : base(aTrans) { }
    }
}
