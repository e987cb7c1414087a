/*
 * Loading screen window on the Loading layer. Open sets PublicConst.bShowLoading and Close clears
 * it. OnUIOpen shows a tip from GameRunTimeData and resets the progress, and UpdateTick fills the
 * slider over fAllTime seconds. A sprite animation object held in m_aCurSpriteAni is destroyed on
 * both open and close.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class LoaingUILogic : HotFixUIBase
    {
        public float fAllTime=1;
        public List<Sprite> ltSprite = new List<Sprite>();
        public Slider m_Slider;
        public Text m_aTips;
        public Image m_BG;
        public float fTime;

        private GameObject m_aCurSpriteAni;
        public RectTransform m_aCurSpriteAniParent;
        public RectTransform m_aFill;
        float fX = 0;
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Loading;

            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("loading");
        }


        public override void Open()
        {
            base.Open();
            PublicConst.bShowLoading = true;
        }
        public override void Close()
        {
            base.Close();
            if(null!=m_aCurSpriteAni)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_aCurSpriteAni.transform);
                // Clearing the reference after destroying keeps the next OnUIOpen or Close from
                // destroying the object again.
                m_aCurSpriteAni = null;
            }
            PublicConst.bShowLoading = false;
        }

        protected override void AddListener()
        {
            base.AddListener();
         
        }
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            m_aTips.text = Singleton<GameRunTimeData>.Instance.GetTips();
            // The timer resets on each open so the bar starts from zero instead of continuing from
            // the last load.
            fTime = 0;
            m_Slider.value = 0;
            if (null != m_aCurSpriteAni)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_aCurSpriteAni.transform);
                m_aCurSpriteAni = null;
            }
        }
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
            fTime += Time.deltaTime;
            // Progress is elapsed time divided by fAllTime. With fAllTime at 1, the slider shows
            // 0.25 after 0.25 s and stays at 1 after 1 s because of the clamp.
            float value= fTime / fAllTime;
            value = Mathf.Clamp(value, 0, 1);
            m_Slider.value = Mathf.Clamp(value, 0, 1);
         
        }

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_Slider = Find("Slider").GetComponent<Slider>();
            m_aTips = Find("Text").GetComponent<Text>();
            // The background Image sits on the window root itself, not on a child.
            m_BG = m_aUIObj.transform.GetComponent<Image>();


        }
    }

}
