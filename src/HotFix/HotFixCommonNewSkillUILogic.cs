/*
 * Shows a one-shot popup for a newly obtained skill and lets the player dismiss it through a
 * single button. InitLoadSucceeObj binds the child widgets and the button handler, SetData fills
 * them from a SkillData, and clicking the button fires OnNewSkillLingQuClickEvent and then closes
 * the window.
 */
using System;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixCommonNewSkillUILogic : HotFixUIBase
    {
        public Text aSkillCard_Name;
        public Text aSkillCard_MiaoShu;
        public Image aSkillCard_Icon;
        public Button aNewSkillLingQu;
        public Image aKuang;
        /// <summary>
        /// Optional callback for the button; it is null until a caller assigns it, and the click
        /// handler checks for null before invoking it.
        /// </summary>
        public Action OnNewSkillLingQuClickEvent = null;

        public void SetData(SkillData a)
        {
            aSkillCard_Name.text = a.m_strSkillName;
            // The level comes from the player's saved data, not from the SkillData row, so the
            // short text reflects the level the player currently owns.
            var lv = Singleton<GameData>.Instance.GetSkillLvBySN(a.m_nSN);
            aSkillCard_MiaoShu.text = MyTools.GetSkillShortDescribe(a, lv);
            aSkillCard_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(a.SkillIconPath);
            // The frame sprite path depends only on the skill's quality, so two skills of the same
            // quality share one frame.
            aKuang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(MyTools.GetSkillKuangPathByQua(a.m_eQuality));
        }

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aNewSkillLingQu = Find("NewSkillLingQu").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aNewSkillLingQu, OnNewSkillLingQuClick);
            aSkillCard_Name = Find("SkillCard_Name").GetComponent<Text>();
            aSkillCard_MiaoShu = Find("SkillCard_MiaoShu").GetComponent<Text>();
            aSkillCard_Icon = Find("SkillCard_Icon").GetComponent<Image>();
            // The frame image sits on the "SkillCard" node itself, which is why aKuang is looked
            // up by that name rather than a dedicated child.
            aKuang = Find("SkillCard").GetComponent<Image>();
        }

        private void OnNewSkillLingQuClick()
        {
            // The callback runs before Close, so subscribers still see this window open while they
            // react.
            OnNewSkillLingQuClickEvent?.Invoke();
            Close();
        }

        public override void Init()
        {
            base.Init();
            // Registered at menu level, the same level the talent detail window uses.
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixcommonnewskillui");
        }
    }
}
