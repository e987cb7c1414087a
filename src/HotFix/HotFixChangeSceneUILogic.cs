/*
 * Shows a loading overlay at message-box level and closes it by itself after fAllTime (one second)
 * of unscaled time. UpdateTick adds up elapsed time; once it reaches the limit, the counter is
 * reset and the window closes.
 */
using UnityEngine;
using UnityEngine.UI;


namespace HotFix
{
    /// <summary>
    /// 载入UI
    /// </summary>
    public class HotFixChangeSceneUILogic : HotFixUIBase
    {
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_MsgBox;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixchangesceneui");
        }
        float fTime = 0;
        float fAllTime = 1;
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
        }
        public override void Open()
        {
            base.Open();
        }
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
            // Unscaled time is used, so the overlay still closes while the game's time scale is
            // zero. The deltaTime argument is not used for the count.
            fTime += Time.unscaledDeltaTime;
            if (fTime >= fAllTime)
            {
                // The counter is reset before closing, so the next opening waits the full second
                // again.
                fTime = 0;
                Close();
            }
        }
    }
}
