/*
 * Drives one talent reward card in the chest-opening screen, with a nested skill-talent item under
 * the front face. SetData resets the card face down, reads the skill and talent design data, fills
 * both names and the nested item, and records the talent quality. OnBackBtnClick uses that quality
 * to pick the flip path. Gold talents get the back-face tween, the fanpai object and a 1 s pause
 * before the root tween, while other qualities go straight to the root tween; in both cases the
 * front replaces the back 0.25 s later. OnShowOverEvent reports the card to its owner as soon as
 * the click is accepted.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixBaoxiangTalentCom : HotFixUICom
    {
        public Action OnShowOverEvent=null;

        public Text m_aSkillName;
        public Text m_aTalentName;
        public GameObject m_aUp;

        int m_nSkillSN;
        int m_nTalentSN;
        int m_nStep;

        DG.Tweening.DOTweenAnimation m_aDOTweenAnimationR;
        DG.Tweening.DOTweenAnimation m_aDOTweenAnimationS;
    

        /// <summary>
        /// Built over the CurSkill_TianFuItem child of the front face, so it is only visible once
        /// OnShow activates that face.
        /// </summary>
        public HotFixSkillTianFuUICom m_aHotFixSkillTianFuUICom;// 当前技能


        public GameObject m_aForwad;
        public Button m_aBack;
        public GameObject m_aFanpai;

        public GameObject aTianFUXin;

        /// <summary>
        /// Written by SetData and read only by OnBackBtnClick to choose between the gold flip and
        /// the plain flip.
        /// </summary>
        T_Quality m_eQua;

        /// <summary>
        /// Same guard as in the hero card: only the first click after SetData starts a flip.
        /// </summary>
        bool bBack = false;


        public HotFixBaoxiangTalentCom(Transform sTrans)
    : base(sTrans)
    {
      
    }
        #region 初始化，打开、关闭、释放方法
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aForwad = Find("Forwad", null).gameObject;
            m_aSkillName = Find("skillname", null).GetComponent<Text>();
            m_aTalentName = Find("tianfuname", null).GetComponent<Text>();
            m_aUp = Find("Image", null).gameObject;
            m_aFanpai = Find("fanpai", null).gameObject;
            Transform aTra = Find("CurSkill_TianFuItem", m_aForwad.transform);
            m_aHotFixSkillTianFuUICom = new HotFixSkillTianFuUICom(aTra);

            m_aBack = Find("Back", null).GetComponent<Button>();


            m_aDOTweenAnimationR = m_aObj.GetComponent<DG.Tweening.DOTweenAnimation>();
            m_aDOTweenAnimationS = m_aBack.gameObject.GetComponent<DG.Tweening.DOTweenAnimation>();

            HotFixTools.ButtonAddListener(m_aBack, OnBackBtnClick);

            aTianFUXin = Find("TianFUXin", null).gameObject;


        }

        protected override void Init()
        {
            base.Init();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Release()
        {
            base.Release();
        }
        public void OnBackBtnClick()
        {
            if (bBack) return;
            bBack = true;

            if (m_eQua == T_Quality.Gold)
            {
                m_aDOTweenAnimationS.DORestart(false);
                m_aFanpai.SetActive(true);
                AddDelayTimeEvent(DelayRota, 1);
            }
            else
            {
                // Called directly with null, so non-gold cards start the root tween in the same
                // frame as the click.
                DelayRota(null);
            }
            
            // Fires at click time for every quality, before OnShow runs, so the owner's countdown
            // advances before the front face is visible.
            OnShowOverEvent?.Invoke();
        }

        private void DelayRota(object obj)
        {
            m_aDOTweenAnimationR.DORestart(false);
            AddDelayTimeEvent(OnShow, 0.25f);
        }

        private void OnShow(object obj)
        {
            m_aForwad.SetActive(true);
            m_aBack.gameObject.SetActive(false);
        }
        private void OnShowName(object obj)
        {
            AddDelayTimeEvent(OnShowName1, 0);
        }

        private void OnShowName1(object obj)
        {
        }
        #endregion
        #region 实现逻辑

        /// <summary>
        /// bCanClick is passed on to the nested item, and the window's guide path passes false.
        /// Returns whether the card is new or upgraded; for example, bUp false and bNew true gives
        /// true.
        /// </summary>
        public bool SetData(int nSkillSN, int nTalentSN, int nStep, bool bUp,  bool bNew, bool bCanClick = true)
        {
            m_aFanpai.SetActive(false);
            m_aForwad.SetActive(false);
            m_aBack.gameObject.SetActive(true);
            bBack = false;
            m_nSkillSN = nSkillSN;
            m_nTalentSN = nTalentSN;
            m_nStep = nStep;

            SkillData aCsSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSkillSN);

            DesignTalentData aDesignTalentData =
               Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.Talent, nTalentSN);

            m_eQua = aDesignTalentData.eQuality;

            m_aSkillName.text = aCsSkillData.m_strSkillName;
            m_aTalentName.text = aDesignTalentData.strShowName;



            m_aSkillName.text = aCsSkillData.m_strSkillName;
            // The talent name set just above is replaced here by its quality-coloured form.
            m_aTalentName.text = MyTools.GetQualityString(m_eQua, aDesignTalentData.strShowName);
            m_aHotFixSkillTianFuUICom.SetData(nTalentSN,
                nSkillSN,
                nStep,bCanClick,false// 是否需要技能详情显示
                );
            // The Image child is shown as a marker when bUp is true, and TianFUXin is shown when
            // bNew is true.
            m_aUp.gameObject.SetActive(bUp);

            aTianFUXin.SetActive(bNew);

            bool b = bNew || bUp;
            return b;
        }
        #endregion
    }

}
