/*
 * Shows one drifting bottle from the save data as a UI item with a sprite, a countdown text and a
 * tap handler. SetData binds the save record, loads its sprite from the design table and works out
 * the remaining time. UpdateTick then redoes that time calculation on every tick, against the save
 * list's matching entry. When the time is up, it raises TimeOverEvent and shows "领取". Otherwise it
 * grows the image as the deadline nears and prints hours, minutes and seconds.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixDriftingBottleItem : HotFixUICom
    {
        public HotFixDriftingBottleItem(Transform aTrans) : base(aTrans) { }


        /// <summary>
        /// Raised with this item when the bottle image is tapped.
        /// </summary>
        public Action<HotFixDriftingBottleItem> OnImageButtonClickEvent = null;
        public DriftingBottleSaveData aDriftingBottleSaveData;
        public Image m_aImage;
        public Text m_aRemainingTime;
        public Button m_aImageButton;
        /// <summary>
        /// Remaining time: the configured minutes minus the time elapsed since the start. It is
        /// negative once overdue, and it keeps its old value if no save entry matches.
        /// </summary>
        public TimeSpan m_aTimeSpan;
        public DesignDriftingBottleData m_aDesignDriftingBottleData; //配置表里的数据
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aImage = Find("Image").GetComponent<Image>();
            m_aRemainingTime = Find("Text").GetComponent<Text>();
            // The "Image" child carries both the Image and the Button components.
            m_aImageButton = Find("Image").GetComponent<Button>();
            m_aImageButton.ButtonAddListener(OnImageButtonClick);
        }

        void OnImageButtonClick()
        {
            OnImageButtonClickEvent?.Invoke(this);

        }
        public Action<Transform> TimeOverEvent = null;
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);

            // Entries are matched by m_nOnlySn; if several match, the last one wins.
            foreach (DriftingBottleSaveData item in Singleton<GameData>.Instance.m_aSaveData.m_ltDriftingBottleSaveData)
            {
                if (item.m_nOnlySn == aDriftingBottleSaveData.m_nOnlySn)
                {

                    DesignDriftingBottleData _aDesignDriftingBottleData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignDriftingBottleData>(T_DesignData.T_DesignData_DriftingBottleData, item.m_nItemSN);
                    TimeSpan timeSpan = DateTime.Now - DateTime.FromBinary(item.m_tStartTime);
                    TimeSpan needTime = TimeSpan.FromMinutes(_aDesignDriftingBottleData.nTime);
                    m_aTimeSpan = needTime - timeSpan;
                }
            }


            // This branch runs on every tick while the time is up, so TimeOverEvent fires
            // repeatedly.
            if (m_aTimeSpan.Ticks <= 0)
            {
                TimeOverEvent?.Invoke(m_aObj);
                m_aRemainingTime.text = "领取";
            }
            else
            {
                SetScale(m_aTimeSpan, m_aImage.gameObject);
                // Strips one leading zero, so "05" becomes "5" and "00" becomes "0". "hh" is only
                // the hours component, so whole days are not shown.
                Regex re = new Regex(@"^0?");                
                m_aRemainingTime.text = string.Format(re.Replace(m_aTimeSpan.ToString("hh"), "") + "小时" + re.Replace(m_aTimeSpan.ToString("mm"), "") + "分" + re.Replace(m_aTimeSpan.ToString("ss"), "") + "秒");
            }
        }

        public void SetScale(TimeSpan time, GameObject a)
        {
            // The scale is 0.4 × (b + 1). At b = 0.5 the scale is 0.6, and at b = 1 it is 0.8.
            // Once b passes 1 the scale jumps to full size. Zero ticks makes b infinite, which
            // also gives full size.
            float b = ((PublicConst.OneHour / 1.5f) / time.Ticks);
            a.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f) * b + new Vector3(0.4f, 0.4f, 0.4f);

            if (b > 1)
            {
                a.transform.localScale = Vector3.one;
            }
        }
        public void SetData(DriftingBottleSaveData aDriftingBottleSaveData)
        {
            this.aDriftingBottleSaveData = aDriftingBottleSaveData;

            m_aDesignDriftingBottleData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignDriftingBottleData>(T_DesignData.T_DesignData_DriftingBottleData, aDriftingBottleSaveData.m_nItemSN);
            if (m_aDesignDriftingBottleData != null)
                m_aImage.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(m_aDesignDriftingBottleData.sPath);
            foreach (DriftingBottleSaveData item in Singleton<GameData>.Instance.m_aSaveData.m_ltDriftingBottleSaveData)
            {
                if (item.m_nOnlySn == aDriftingBottleSaveData.m_nOnlySn)
                {

                    DesignDriftingBottleData _aDesignDriftingBottleData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignDriftingBottleData>(T_DesignData.T_DesignData_DriftingBottleData, item.m_nItemSN);
                    TimeSpan timeSpan = DateTime.Now - DateTime.FromBinary(item.m_tStartTime);
                    TimeSpan needTime = TimeSpan.FromMinutes(_aDesignDriftingBottleData.nTime);
                    m_aTimeSpan = needTime - timeSpan;
                }
            }

            // Exactly zero remaining counts as unfinished here, while UpdateTick treats zero as
            // over.
            if (m_aTimeSpan.Ticks >= 0)
                SetScale(m_aTimeSpan, m_aImage.gameObject);
            else
            {
                m_aImage.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(m_aDesignDriftingBottleData.sFinishPath);
            }
            m_aRemainingTime.gameObject.SetActive(true);
        }
    }
}
