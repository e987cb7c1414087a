/*
 * Drives one skill card cell in a scrolling list. ScrollCellContent takes the cell's SkillCardData
 * and index and calls SetData. SetData reads static skill data and save data to fill the name,
 * background, level, icon, description, card-count progress, lock overlay and upgrade marker. The
 * card button raises OnClickHotFixSkillCardButtonEvent with the card and its unlocked flag, and
 * the public upgrade, break and ShangZhen methods pass the SN on to their listeners. Fields such
 * as nLv, nCardNum and bHave keep the values from the last SetData for listeners to read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
   public class HotFixSkillCardButton:HotFixUICom
    {
        //技能卡牌
        public Button m_aSkillCard;
        //技能卡牌_名字
        public Text m_aSkillCard_Name;
        //技能卡牌_icon
        public Image m_aSkillCard_Icon;
        //技能卡牌_LV
        public Text m_aSkillCard_LV;
        //技能卡牌_描述
        public Text m_aSkillCard_MiaoShu;
        //技能卡牌_数量滑动条
        public Slider m_aSkillCard_NumSlider;
        //技能卡牌_数量
        public Text m_aSkillCard_CardNumber;
        //技能卡牌父类空间
        public GameObject m_aG_SkillCard;
        //技能卡牌选择图片
        public GameObject m_aSkillCard_SelectImage;
        //当前技能等级
        public int nLv = 0;
        //当前技能拥有卡牌数量
        public int nCardNum = 0;
        //技能sn
        public int m_nSN = 0;

        //技能静态数据
        public SkillData m_aSkillData = null;
        //技能卡牌可升级标识
        GameObject aSkillCard_CanUp;
        // 技能未解锁图片
        public GameObject aSkillCard_Null;
        //是否拥有这个技能
        public bool bHave;
        // 技能卡牌数据
        public SkillCardData m_aSkillCardData;
        public int idx;
        public bool bEmpty = false;
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
           
            m_aSkillCard_Name = Find("SkillCard_Name").GetComponent<Text>();
            m_aSkillCard_Icon = Find("SkillCard_Icon").GetComponent<Image>();
            m_aSkillCard_LV = Find("SkillCard_LV").GetComponent<Text>();
            m_aSkillCard_MiaoShu = Find("SkillCard_MiaoShu").GetComponent<Text>();
            m_aSkillCard_NumSlider = Find("SkillCard_NumSlider").GetComponent<Slider>();
            m_aSkillCard_CardNumber = Find("SkillCard_CardNumber").GetComponent<Text>();

            // The root object itself is the card button, unlike the other widgets, which are found
            // by child name.
            m_aSkillCard = m_aObj.GetComponent<Button>();
            m_aSkillCard.onClick.RemoveAllListeners();
            m_aSkillCard.onClick.AddListener(SkillCardButtonOnClick);

            m_aSkillCard_SelectImage = Find("SkillCard_Select").gameObject;
            aSkillCard_CanUp= Find("SkillCard_CanUp").gameObject;
            aSkillCard_Null = Find("SkillCard_Null").gameObject;
            m_aG_SkillCard = FindChildByNameVague("G_SkillCard").gameObject;
           
        }

        public Action<object> OnClickScrollItemCallEvent = null;

        public Action<int> OnClickShangZhenButtonEvent = null;

        /// <summary>
        /// 技能卡牌点击
        /// </summary>
        public Action<HotFixSkillCardButton,bool> OnClickHotFixSkillCardButtonEvent = null;

        /// <summary>
        /// 技能卡牌升级回掉
        /// </summary>
        public Action<int> OnShengJiClickEvent = null;

        /// <summary>
        /// 技能卡牌突破回掉
        /// </summary>
        public Action<int> OnTuPoClickEvent = null;
        public void OnButtonGroup_ShengJiClickEvent()
        {
            // Uses the SN from the loaded skill data, so SetData must have found data first;
            // OnButtonGroup_TuPoClickEvent uses m_nSN instead.
            OnShengJiClickEvent?.Invoke(m_aSkillData.m_nSN);
        }
        public void OnButtonGroup_TuPoClickEvent()
        {
            OnTuPoClickEvent?.Invoke(m_nSN);
        }
           
        public void ButtonShangZhenOnClick()
        {
            OnClickShangZhenButtonEvent?.Invoke(m_nSN);
        }
        /// <summary>
        /// 设置技能卡牌信息
        /// </summary>
        /// <param name="nSN">技能sn</param>
        public void SetData(int nSN)
        {
            m_nSN = nSN;
            // Renames the child with the SN, so SN 105 gives "G_SkillCard105".
            m_aG_SkillCard.name = "G_SkillCard" + nSN.ToString();
            m_aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSN);
            //读表技能为空 则返回
           
			bool bUnlock = Singleton<GameData>.Instance.HasSkillUnLock(nSN);

            // Lock state is applied before the null check, so the overlay is updated even when the
            // SN has no skill data.
            bHave = bUnlock;
            aSkillCard_Null.SetActive(!bUnlock);

            if (null ==m_aSkillData)
            {
                return;
            }


            // 设置技能卡牌背景色
            string szTempName = "Assets/Art/pgbundle/package_altas_hotfix_skillui/SkillUINew.spriteatlas:beijing";
            // The quality enum value plus one picks the background sprite; for example, quality
            // value 2 selects "beijing3".
            szTempName = szTempName + ((int)m_aSkillData.m_eQuality + 1).ToString();
            m_aObj.GetComponent<Image>().sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(szTempName);

            // 技能卡牌名
            m_aSkillCard_Name.text = m_aSkillData.m_strSkillName;
            nLv = Singleton<GameData>.Instance.GetSkillLvBySN(m_aSkillData.m_nSN);
            //技能卡牌等级
            m_aSkillCard_LV.text = nLv.ToString();
            //获取技能卡牌数量
            nCardNum = Singleton<GameData>.Instance.GetSkillCardNumBySN(m_aSkillData.m_nSN);
            //升级所需技能卡牌
            int SkillUpCardMaxNum = Int32.MaxValue;

            // The PuTong table's length bounds the check for every quality. With a 10-entry table,
            // level 11 gives i = 10, which shows "Max" with a full slider.
            int i = nLv - 1;
            if (i >= Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1PuTongSkillLvUpCardNumAndGold.Count)
            {
                m_aSkillCard_CardNumber.text = ("Max");
                m_aSkillCard_NumSlider.value = (1);
            }
            else
            {
                switch (m_aSkillData.m_eQuality)
                {
                    case T_Quality.TQ_PuTong:
                        SkillUpCardMaxNum = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1PuTongSkillLvUpCardNumAndGold[nLv - 1].m_nKey;
                        break;
                    case T_Quality.TQ_XiYou:
                        SkillUpCardMaxNum = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1XiYouSkillLvUpCardNumAndGold[nLv - 1].m_nKey;
                        break;
                    case T_Quality.TQ_ShiShi:
                        SkillUpCardMaxNum = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ShiShiSkillLvUpCardNumAndGold[nLv - 1].m_nKey;
                        break;
                    case T_Quality.TQ_ChuanShuo:
                        SkillUpCardMaxNum = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ChuanShuoSkillLvUpCardNumAndGold[nLv - 1].m_nKey;
                        break;
                    default:
                        break;
                }
                m_aSkillCard_CardNumber.text = (nCardNum.ToString() + "/" + SkillUpCardMaxNum.ToString());
                m_aSkillCard_NumSlider.value = (((float)nCardNum) / (float)SkillUpCardMaxNum);
            }


            bool bCanUp = MyTools.CheckSkillCanUpBySN(nSN);

            bool bCanTuPo = MyTools.CheckSkillCanTuPoBySN(nSN);

            // The marker shows if the skill can either level up or break through.
            aSkillCard_CanUp.SetActive(bCanUp | bCanTuPo);

            // The overrides below change only the description level and the nLv field; the level
            // text above already shows the saved level.
            if (PublicConst.m_eCurSceneType==T_CopeSceneType.TCST_RandomTrainScene || PublicConst.m_eCurSceneType == T_CopeSceneType.TCST_TimeLimitTrainScene)
            {
                nLv = 1;
            }

            if (PublicConst.m_eCurSceneType==T_CopeSceneType.TCST_EndlessScene && Singleton<RandomEventManager>.Instance.HasKey(T_Globe_Event.TGE_BuildMap_1000))
            {
                // In the endless scene with the TGE_BuildMap_1000 event key, the description uses
                // the skill's full level.
                nLv = MyTools.GetSkillFullLv(m_aSkillData.m_nSN);
            }
            //描述
            m_aSkillCard_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(m_aSkillData.SkillIconPath);
            m_aSkillCard_MiaoShu.text = MyTools.GetSkillShortDescribe(m_aSkillData, nLv);

            //是否装备
            List<int> t_skillList = Singleton<GameData>.Instance.GetCurSelectSkill();
        }

        private void SkillCardButtonOnClick()
        {
            // Sends this card and the unlocked flag from the last SetData.
            OnClickHotFixSkillCardButtonEvent?.Invoke(this,bHave);
        }

        /// <summary>
        /// Scroll list callback. a must be a SkillCardData, because the cast result is used without
        /// a null check; idx is kept for listeners.
        /// </summary>
        public void ScrollCellContent(object a, int idx)
        {
            //技能数据
            m_aSkillCardData = a as SkillCardData;
            bEmpty = m_aSkillCardData.bEmpty;


            this.idx = idx;
            //技能详情，
            SetData(m_aSkillCardData.nSN);
        }

        // 是否上锁
        public bool bLock = false;
        public HotFixSkillCardButton(Transform aTran):base(aTran)
        {

        }
    }
}
