/*
 * Shows a popup for one skill card and lets the player place that skill into one of four slots.
 * InitLoadSucceeObj binds the background button, the four slot buttons and the card widgets, then
 * runs the guide check. SetData must be called after loading. It stores the skill SN, paints the
 * slot icons from the currently selected skill list, and fills the card through SetSkillCardData.
 * A slot click closes the window and raises OnShangZhenUI_SkillClickEvent with the stored SN and a
 * zero-based slot index; a background click raises OnShangZhenUI_BGClickEvent and then closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixShangZhenUI : HotFixUIBase
    {
        private GameObject m_aShangZhenUI_BG;
        private Text m_aLv_Text;
        private Image m_aIcon_Image;
        private Text m_aSkillCard_name;
        private Text m_aSkillCard_miaoShu;
        private Slider m_aSkillCard_numSlider;
        private Text m_anumSlider_num;
        /// <summary>
        /// SN of the skill shown on the card; SetData sets it, and every slot click passes it back.
        /// </summary>
        private int m_nSN;

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aShangZhenUI_BG = Find("ShangZhenUI_BG").gameObject;
            // Listeners are cleared before one is added, so each button keeps a single handler if
            // the objects are bound again.
            m_aShangZhenUI_BG.GetComponent<Button>().onClick.RemoveAllListeners();
            m_aShangZhenUI_BG.GetComponent<Button>().onClick.AddListener(OnShangZhenUI_BGClick);
            GameObject aSkillObj;
            aSkillObj = Find("ShangZhenUI_Skill_1").gameObject;
            aSkillObj.GetComponent<Button>().onClick.RemoveAllListeners();
            aSkillObj.GetComponent<Button>().onClick.AddListener(OnShangZhenUI_Skill_1Click);
            // Slots are added in order 1 to 4, so list index i is slot i + 1; SetData and the
            // click handlers rely on this order.
            m_aShangZhenUI_Skill.Add(aSkillObj);
            aSkillObj = Find("ShangZhenUI_Skill_2").gameObject;
            aSkillObj.GetComponent<Button>().onClick.RemoveAllListeners();
            aSkillObj.GetComponent<Button>().onClick.AddListener(OnShangZhenUI_Skill_2Click);
            m_aShangZhenUI_Skill.Add(aSkillObj);
            aSkillObj = Find("ShangZhenUI_Skill_3").gameObject;
            aSkillObj.GetComponent<Button>().onClick.RemoveAllListeners();
            aSkillObj.GetComponent<Button>().onClick.AddListener(OnShangZhenUI_Skill_3Click);
            m_aShangZhenUI_Skill.Add(aSkillObj);
            aSkillObj = Find("ShangZhenUI_Skill_4").gameObject;
            aSkillObj.GetComponent<Button>().onClick.RemoveAllListeners();
            aSkillObj.GetComponent<Button>().onClick.AddListener(OnShangZhenUI_Skill_4Click);
            m_aShangZhenUI_Skill.Add(aSkillObj);

            //技能卡牌UI
            m_aLv_Text = Find("Lv_Text").GetComponent<Text>();
            m_aIcon_Image = Find("Icon_Image").GetComponent<Image>();
            m_aSkillCard_name = Find("SkillCard_name").GetComponent<Text>();
            m_aSkillCard_miaoShu = Find("SkillCard_miaoShu").GetComponent<Text>();
            m_aSkillCard_numSlider = Find("SkillCard_numSlider").GetComponent<Slider>();
            m_anumSlider_num = Find("numSlider_num").GetComponent<Text>();



            CheckGuideOnUIOpen();
        }
        /// <summary>
        /// 背景按钮
        /// </summary>
        private void OnShangZhenUI_BGClick()
        {
            OnShangZhenUI_BGClickEvent?.Invoke();
            // The listener runs before Close, while the window is still open.
            Close();
        }
        #region  上阵按钮点击回掉
        private void OnShangZhenUI_Skill_4Click()
        {
            // Unlike the background handler, this closes the window before the listener runs; slot
            // 4 reports index 3.
            Close();
            OnShangZhenUI_SkillClickEvent?.Invoke(m_nSN, 3);
        }

        private void OnShangZhenUI_Skill_3Click()
        {
            Close();
            OnShangZhenUI_SkillClickEvent?.Invoke(m_nSN, 2);
        }

        private void OnShangZhenUI_Skill_2Click()
        {
            Close();
            OnShangZhenUI_SkillClickEvent?.Invoke(m_nSN, 1);
        }

        private void OnShangZhenUI_Skill_1Click()
        {
            Close();
            OnShangZhenUI_SkillClickEvent?.Invoke(m_nSN, 0);
        }

        #endregion
        public Action<int, int> OnShangZhenUI_SkillClickEvent = null;
        public Action OnShangZhenUI_BGClickEvent = null;
        private List<GameObject> m_aShangZhenUI_Skill = new List<GameObject>();
        /// <summary>
        /// Slot sprites are reset first and then overwritten with selected-skill icons, so no icon
        /// from an earlier call remains.
        /// </summary>
        public void SetData(int nSN)
        {
            m_nSN = nSN;
            List<int> curList = Singleton<GameData>.Instance.GetCurSelectSkill();
            SkillData data;
            // Slot 0 gets the zhu_ji_neng frame, and slots 1 to 3 get the fu_ji_neng frame from
            // the same atlas.
            for (int i = 0; i < 4; i++)
            {
                if (i != 0)
                {
                    m_aShangZhenUI_Skill[i].GetComponent<Image>().sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas("Assets/Art/pgbundle/Altas/package_altascommone1new/newCommone_1.spriteatlas:fu_ji_neng");
                }
                else
                {
                    m_aShangZhenUI_Skill[i].GetComponent<Image>().sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas("Assets/Art/pgbundle/Altas/package_altascommone1new/newCommone_1.spriteatlas:zhu_ji_neng");
                }
            }
            // Entry i of the selected list is drawn in slot i, so the list must hold at most four
            // entries. An SN with no skill data keeps the frame from the loop above; for example,
            // a two-entry list repaints only slots 0 and 1.
            for (int i = 0; i < curList.Count; i++)
            {
                data = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(curList[i]);
                if (data == null)
                {
                    continue;
                }
                m_aShangZhenUI_Skill[i].GetComponent<Image>().sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(data.SkillIconPath);
            }
            // The card reads m_nSN, which must be stored before this call.
            SetSkillCardData();
        }
        /// <summary>
        /// 设置技能卡牌信息
        /// </summary>
        public void SetSkillCardData()
        {
            SkillData data = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(m_nSN);
            if (data==null)
            {
                Close();
                return;
            }
            // The level indexes the upgrade tables as nlv - 1, so level 1 reads entry 0; the level
            // must be at least 1 and inside the table.
            int nlv = Singleton<GameData>.Instance.GetSkillLvBySN(m_nSN);
            m_aLv_Text.text = nlv.ToString();
            m_aIcon_Image.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(data.SkillIconPath);
            m_aSkillCard_name.text = data.m_strSkillName;
            m_aSkillCard_miaoShu.text = MyTools.GetSkillShortDescribe(data, nlv);
            int nNumNow = Singleton<GameData>.Instance.GetSkillCardNumBySN(data.m_nSN);
            int NumMax = 0;
            // Each quality has its own table, and the entry's m_nKey is the card count needed to
            // level up.
            switch (data.m_eQuality)
            {
                case T_Quality.TQ_PuTong:
                    NumMax = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1PuTongSkillLvUpCardNumAndGold[nlv - 1].m_nKey;
                    break;
                case T_Quality.TQ_XiYou:
                    NumMax = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1XiYouSkillLvUpCardNumAndGold[nlv - 1].m_nKey;
                    break;
                case T_Quality.TQ_ShiShi:
                    NumMax = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ShiShiSkillLvUpCardNumAndGold[nlv - 1].m_nKey;
                    break;
                case T_Quality.TQ_ChuanShuo:
                    NumMax = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ChuanShuoSkillLvUpCardNumAndGold[nlv - 1].m_nKey;
                    break;
                default:
                    break;
            }
            m_anumSlider_num.text = nNumNow.ToString() + "/" + NumMax.ToString();
            // Progress is have/need; for example, 3 of 10 cards shows "3/10" and puts the slider
            // at 0.3. Unity's Slider clamps values to its min and max.
            m_aSkillCard_numSlider.value = (float)nNumNow / (float)NumMax;
        }

        public override void Init()
        {
            base.Init();

            // Puts the window on the menu level and looks up its UI path by the key
            // "hotfixshangzhenui".
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixshangzhenui");
        }

        public override void Open()
        {
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
        /// <summary>
        /// 检查引导
        /// </summary>
        private void CheckGuideOnUIOpen()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bGuideover)
                return;
            if (PublicConst.m_eCurGuideStep == T_GuideStep.TG_FreeEatShowExit)
            {
                HotFixSingleton<HotFixUIManager>.Instance.GuideNewGoToNext();
            }
        }
    }
}
