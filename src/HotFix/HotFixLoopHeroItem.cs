/*
 * Fills one reusable cell of a scrolling hero list. ScrollCellContent takes a HeroCardData and the
 * cell index, then SetData reads save state from GameData and design tables from GameRunTimeData.
 * From these it shows the icon, ownership marker, level and progress toward the next level. A
 * click on the icon raises OnHero_IconClickEvent with m_nSN and the cell. The cell of the
 * currently selected hero raises OnHotFixLoopHeroItemInitEvent while it is filled. SetData also
 * records whether the next level's experience and gold costs are met, in public fields that other
 * code reads.
 */
namespace HotFix
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 英雄CardItem
    /// </summary>
    public class HotFixLoopHeroItem : HotFixUICom
    {
        /// <summary>
        /// SetData sets these to true when the experience or gold cost is met; SetData never
        /// assigns false to them.
        /// </summary>
        public bool bNeedItem = false;
        public bool bNeedGold = false;
        public float fNeedItem = 0f;
        /// <summary>
        /// Copied from the gold cost of the hero's next level each time SetData gets past the
        /// max-level check.
        /// </summary>
        public float fNeedGole = 0f;


        #region 组件
        public Image m_aHero_Icon;
        public Button m_aHero_Icon_Button;
        public Text m_aHero_Lv;
        public Slider m_aHero_Slider;
        public Text m_aHero_Slider_Num;
        public GameObject m_aHero_CanUpIcon;
        public GameObject m_aHero_GroupBtn;

        /// <summary>
        /// 点击的物体编号
        /// </summary>
        public int m_nSN;
        public int idx;
        public int needItemsn;

        /// <summary>
        /// 是否是空
        /// </summary>
        public bool bEmpty;

        public GameObject m_aKuang;

        public GameObject aHero_JiaoBiao;

        public GameObject aHero_Have;
        #region 事件
        /// <summary>
        /// item
        /// </summary>
        public Action<int, HotFixLoopHeroItem> OnHero_IconClickEvent = null;

        public Action<HotFixLoopHeroItem> OnHotFixLoopHeroItemInitEvent = null;
        #endregion
        #region 回调方法
        /// <summary>
        /// item
        /// </summary>
        public void OnHero_IconClick()
        {
            OnHero_IconClickEvent?.Invoke(m_nSN, this);
        }
        #endregion
        #endregion
        /// <summary>
        /// 数据
        /// </summary>
        public HeroCardData m_aHeroCardData;
        #region 方法
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aKuang = Find("Hero_Kuang", null).gameObject;
            m_aHero_Icon = Find("Hero_Icon", null).GetComponent<Image>();
            m_aHero_Icon_Button = Find("Hero_Icon", null).GetComponent<Button>();
            // The icon's Button routes clicks to OnHero_IconClick, which passes the current m_nSN
            // along.
            HotFixTools.ButtonAddListener(m_aHero_Icon_Button, OnHero_IconClick);
            m_aHero_Lv = Find("Hero_Lv", null).GetComponent<Text>();
            m_aHero_Slider = Find("Hero_Slider", null).GetComponent<Slider>();
            m_aHero_Slider_Num = Find("Hero_Slider_Num", null).GetComponent<Text>();
            m_aHero_CanUpIcon = Find("Hero_CanUpIcon", null).gameObject;
            m_aHero_GroupBtn = Find("Hero_GroupBtn", null).gameObject;
            aHero_JiaoBiao = Find("Hero_JiaoBiao", null).gameObject;

            aHero_Have = Find("Hero_Have", null).gameObject;

        }
        public void SetData(int nSN)
        {
            // The button group shows only on the cell whose hero matches GameData's selected hero.
            m_aHero_GroupBtn.SetActive(nSN == GameData.Instance.SelectHeroSN);

            if (nSN == GameData.Instance.SelectHeroSN)
            {
                // This fires before m_nSN is assigned below, so a handler reading m_nSN still sees
                // the previous hero's number.
                OnHotFixLoopHeroItemInitEvent?.Invoke(this);
            }
            // Visibility is reset to the owned-hero layout first, because a scrolled cell may
            // still show the state of an earlier hero.
            aHero_Have.SetActive(false);
            m_aHero_Lv.gameObject.SetActive(true);
            m_aHero_Slider.gameObject.SetActive(true);
            m_aHero_Slider_Num.gameObject.SetActive(true);

            m_aHero_CanUpIcon.SetActive(false);
            m_nSN = nSN;
            bool bIsHave = GameData.Instance.HaveHero(nSN) ;
            DesignPlayerPawnData aDesignPlayerPawnData = GameRunTimeData.Instance.m_aAllHeroData[nSN];
            m_aHero_Icon.sprite = UIManager.Instance.SetSpriteFromSpriteAtlas(aDesignPlayerPawnData.m_aStrIcon);
            m_aHero_Icon.color = Color.white;
            aHero_JiaoBiao.SetActive(bIsHave);

            // For a hero the player does not own, the Have marker shows and level and progress
            // stay hidden, and no cost check runs.
            if (!bIsHave)
            {
                aHero_Have.SetActive(true);
                m_aHero_Lv.gameObject.SetActive(false);
                m_aHero_Slider.gameObject.SetActive(false);
                m_aHero_Slider_Num.gameObject.SetActive(false);
                return;
            }

            HeroSaveData aHeroSaveData = GameData.Instance.GetHeroBySN(nSN);
            if (aHeroSaveData != null) this.m_aHero_Lv.text = aHeroSaveData.nLv.ToString();
            // With no upgrade item list in the design data, the level text is set but the slider
            // and text keep whatever they showed before.
            if (aDesignPlayerPawnData.ltUpItem == null) return;

            // Level n uses entry n-1 of ltHeroLvUpNeed. With 10 entries, a level-11 hero gives 10
            // >= 10 and shows "max" with a full slider.
            if (aHeroSaveData.nLv - 1 >= GameRunTimeData.Instance.m_aConfigSkillHeroData.ltHeroLvUpNeed.Count)
            {
                m_aHero_Slider_Num.text = "max";
                m_aHero_Slider.value = 1f;
                return;
            }
            List<CommonItemClass> ltItem = GameRunTimeData.Instance.m_aConfigSkillHeroData.ltHeroLvUpNeed[aHeroSaveData.nLv - 1].ltItem;
            int nExpNeed = 0;
            int nNeedGold = 0;
            // A BuildActiveSkill entry gives the experience needed and a Gold entry gives the gold
            // needed. If a type appears more than once, the last one wins.
            for (int i = 0; i < ltItem.Count; i++)
            {
                switch (ltItem[i].type)
                {
                    case T_ItemType.T_ItemType_BuildActiveSkill:
                        nExpNeed = (int)ltItem[i].num;
                        break;
                    case T_ItemType.T_ItemType_Gold:
                        nNeedGold = (int)ltItem[i].num;
                        break;
                    default:
                        break;
                }
            }

            HeroSaveData aHeroSaveData2 = GameData.Instance.GetHeroBySN(nSN);
            int nHave = 0;
            if (aHeroSaveData2 != null)
            {
                nHave = aHeroSaveData2.nExp;
            }
            m_aHero_Slider_Num.text = nHave.ToString()+"/"+ nExpNeed.ToString();
            // Progress is the experience held over the experience needed; 30 of 60 gives 0.5.
            m_aHero_Slider.value = (float)nHave / (float)nExpNeed;
            long nGold = GameData.Instance.GoldNum;

            fNeedGole = nNeedGold;
            // Integer division makes nHave / nExpNeed >= 1 the same as nHave >= nExpNeed (59/60 is
            // 0, 60/60 is 1). The upgrade icon also needs enough gold and a hero level below the
            // current world level from GetCurDesignWordLv.
            if (((nHave / nExpNeed) >= 1) && (nGold >= nNeedGold) && (aHeroSaveData.nLv < GameRunTimeData.Instance.GetCurDesignWordLv().nLv))
            {
                m_aHero_CanUpIcon.SetActive(true);
            }
            if (((nHave / nExpNeed) >= 1))
            {
                bNeedItem =true;
            }
            if (nGold >= nNeedGold)
            {
                bNeedGold = true;
            }

        }
        #endregion
        public HotFixLoopHeroItem(Transform aTrans) : base(aTrans)
        {
            
        }
        #region ScrollView

        /// <summary>
        /// The list passes each cell's data as object. It is cast to HeroCardData, and its nSN
        /// drives SetData; idx keeps the cell's position.
        /// </summary>
        public void ScrollCellContent(object a, int idx)
        {
            m_aHeroCardData = a as HeroCardData;
            bEmpty = m_aHeroCardData.bEmpty;
            this.idx = idx;
            SetData(m_aHeroCardData.nSN);
        }
        #endregion
    }
}
