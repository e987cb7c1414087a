/*
 * Drives one hero reward card in the chest-opening screen. The card starts face down. A press on
 * its back plays the back-face tween and shows the fanpai object, then after 1 s it restarts the
 * root tween, and 0.25 s later the front face replaces the back. SetData must run after
 * InitLoadSucceeObj has found the prefab objects, and it resets the card to face down so the card
 * can be shown again. When the front appears, OnShowOverEvent tells the owner that one card has
 * finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    class HotFixBaoxiangHeroCom : HotFixUICom
    {
        /// <summary>
        /// The owning window sets this; it is invoked once per reveal, at the end of OnShow, about
        /// 1.25 s after the click.
        /// </summary>
        public Action OnShowOverEvent=null;

        public Text m_aText;
        public Image aImage;
        public GameObject m_aForwad;
        public Button m_aBack;

        DG.Tweening.DOTweenAnimation m_aDOTweenAnimationR;
        DG.Tweening.DOTweenAnimation m_aDOTweenAnimationS;
        GameObject m_aFanpai;
        /// <summary>
        /// Guards the flip sequence: it is true from the first click until SetData clears it, so
        /// repeated clicks (including the window pressing every card) cannot schedule a second
        /// reveal or fire OnShowOverEvent twice.
        /// </summary>
        bool bBack = false;

        public HotFixBaoxiangHeroCom(Transform sTrans)
    : base(sTrans)
        {
           
        }


        protected override void Init()
        {
            base.Init();
        }

        public override void Close()
        {
            base.Close();
        }


      

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aText = Find("Text", null).GetComponent<Text>();
            aImage = Find("Image", null).GetComponent<Image>();
            m_aForwad = Find("Forwad", null).gameObject;
            m_aFanpai = Find("fanpai", null).gameObject;
            m_aBack = Find("Back", null).GetComponent<Button>();


            m_aDOTweenAnimationR = m_aObj.GetComponent<DG.Tweening.DOTweenAnimation>();
            m_aDOTweenAnimationS = m_aBack.gameObject.GetComponent<DG.Tweening.DOTweenAnimation>();

            HotFixTools.ButtonAddListener(m_aBack, OnBackBtnClick);
        }

     
        public void OnBackBtnClick()
        {
            if (bBack) return;
            bBack = true;
            m_aDOTweenAnimationS.DORestart(false);
            m_aFanpai.SetActive(true);
            // The delays chain as click, 1 s wait, root tween, 0.25 s wait, then the front face is
            // shown.
            AddDelayTimeEvent(DelayRota, 1);
            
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
            OnShowOverEvent?.Invoke();
        }
        #region 实现逻辑
        public override void Release()
        {
            base.Release();
        }

        public void SetData( int nSN)
        {
            m_aForwad.SetActive(false);
            m_aFanpai.SetActive(false);
            m_aBack.gameObject.SetActive(true);
            bBack = false;
            // nSN indexes the runtime hero table directly; GetQualityString wraps the name by
            // quality, and the icon comes from the sprite atlas.
            DesignPlayerPawnData aCsHeroData = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[nSN];
            m_aText.text = MyTools.GetQualityString(aCsHeroData.m_eQuality, Singleton<GameRunTimeData>.Instance.GetLanguageData(aCsHeroData.nShowNameID));
            aImage.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aCsHeroData.m_aStrIcon);

        }


        #endregion
    }
}
