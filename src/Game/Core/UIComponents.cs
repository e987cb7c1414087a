/*
 * MonoBehaviour parts for UI: a scale tween driven from Update, a notch height trim, reward item
 * labels, and two skill buttons for the skill-selection screen. Each button hooks its Button click
 * in Awake and forwards it to a public callback field that the owner sets after creation. Children
 * are found by fixed names such as "Icon" and "Text_Num". Animations use unscaled time, so they
 * keep running while the game is paused.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// 界面上挂的主工程组件：子节点按名字在 Awake 里找

/// <summary>
/// 缩放动画：正放从 fFrom 到 fTo，倒放回来；Play 来回循环（宝箱抖动）
/// </summary>
public class TweenPlayer : MonoBehaviour
{
    public float fFrom = 1f;
    public float fTo = 1.1f;
    public float fDuration = 0.3f;

    // 当前进度 0..1，方向 1 正放 -1 倒放 0 停止
    private float m_fProgress;
    private int m_nDir;
    private bool m_bLoop;
    private Action m_aOnFinish;

    public static void PlayTween(GameObject aObj, Action aOnFinish)
    {
        // Requires a TweenPlayer on aObj; plays once from the current progress and calls aOnFinish
        // at the end.
        aObj.GetComponent<TweenPlayer>().Run(1, false, aOnFinish);
    }

    public static void PlayTweenBack(GameObject aObj, Action aOnFinish)
    {
        aObj.GetComponent<TweenPlayer>().Run(-1, false, aOnFinish);
    }

    public void Play()
    {
        // Loops with no finish callback until Stop is called.
        Run(1, true, null);
    }

    public void Stop()
    {
        m_nDir = 0;
        m_fProgress = 0;
        // Resets the scale to fFrom immediately.
        Apply();
    }

    void Run(int nDir, bool bLoop, Action aOnFinish)
    {
        m_nDir = nDir;
        m_bLoop = bLoop;
        m_aOnFinish = aOnFinish;
    }

    void Update()
    {
        if (m_nDir == 0)
        {
            return;
        }
        // Unscaled time keeps the tween running at timeScale 0; with fDuration 0.3, a 60 fps frame
        // adds about 0.056.
        m_fProgress = Mathf.Clamp(m_fProgress + m_nDir * Time.unscaledDeltaTime / fDuration, 0f, 1f);
        Apply();
        if ((m_nDir > 0 && m_fProgress >= 1f) || (m_nDir < 0 && m_fProgress <= 0f))
        {
            if (m_bLoop)
            {
                // In loop mode the direction flips at each end and the callback is never called.
                m_nDir = -m_nDir;
                return;
            }
            m_nDir = 0;
            // The direction is cleared before the callback, so the callback can start a new run.
            m_aOnFinish?.Invoke();
        }
    }

    void Apply()
    {
        // Linear interpolation: progress 0.5 between 1 and 1.1 gives 1.05.
        float fScale = fFrom + (fTo - fFrom) * m_fProgress;
        transform.localScale = new Vector3(fScale, fScale, fScale);
    }
}

/// <summary>
/// 刘海屏适配：界面高度让出顶部刘海
/// </summary>
public class Checkliuhai : MonoBehaviour
{
    public float fLiuHaiHeight;
    private float m_fFullHeight = -1;

    public void InitView()
    {
        RectTransform aRect = GetComponent<RectTransform>();
        // The original height is stored on the first call, so repeated calls subtract
        // fLiuHaiHeight once instead of accumulating.
        if (m_fFullHeight < 0)
        {
            m_fFullHeight = aRect.sizeDelta.y;
        }
        aRect.sizeDelta = new Vector2(aRect.sizeDelta.x, m_fFullHeight - fLiuHaiHeight);
    }
}

/// <summary>
/// 结算界面的一个奖励
/// </summary>
public class VictoryItemCom : MonoBehaviour
{
    public int m_nSN;
    public int m_nNum;

    public void SetData(int nSN, int nNum)
    {
        m_nSN = nSN;
        m_nNum = nNum;
        // Shown as "x" plus the count, e.g. x3.
        transform.Find("Text_Num").GetComponent<Text>().text = "x" + nNum;
    }
}

/// <summary>
/// 通用奖励界面的一个奖励
/// </summary>
public class CommoneRewardItem : MonoBehaviour
{
    public void SetData(string strName, int nNum)
    {
        transform.Find("Text_Name").GetComponent<Text>().text = strName;
        transform.Find("Text_Num").GetComponent<Text>().text = "x" + nNum;
    }
}

/// <summary>
/// 大乱斗选技能界面里已装配的技能格子（点击后回调，可抖动提示放入）
/// </summary>
public class LobbyMiniSkillButton : MonoBehaviour
{
    public SkillData m_aSkillData;
    public Action<SkillData, LobbyMiniSkillButton> OnButtonEvent;
    // 抖动的角度和时间
    public float fShakeAngle = 8f;
    private bool m_bShake;
    private float m_fShakeTime;

    void Awake()
    {
        // The callback is read at click time, so it can be set after Awake.
        GetComponent<Button>().onClick.AddListener(() => OnButtonEvent?.Invoke(m_aSkillData, this));
    }

    public void SetData(SkillData aSkillData)
    {
        m_aSkillData = aSkillData;
        Image aIcon = transform.Find("Icon").GetComponent<Image>();
        // A null skill hides the icon, leaving an empty slot.
        aIcon.gameObject.SetActive(aSkillData != null);
        if (aSkillData != null)
        {
            aIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aSkillData.SkillIconPath);
        }
    }

    public void PlayeShake(bool bShake)
    {
        m_bShake = bShake;
        m_fShakeTime = 0;
        if (!bShake)
        {
            // Stopping restores the rest rotation.
            transform.localRotation = Quaternion.identity;
        }
    }

    void Update()
    {
        if (m_bShake)
        {
            m_fShakeTime += Time.unscaledDeltaTime;
            // Swings ±fShakeAngle degrees on z; sin(t×30) completes a cycle about every 0.21 s.
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, (float)Math.Sin(m_fShakeTime * 30f) * fShakeAngle));
        }
    }
}

/// <summary>
/// 大乱斗选技能界面里可选的技能
/// </summary>
public class LobbySkillButton : MonoBehaviour
{
    public SkillData m_aSkillData;
    public Action<LobbySkillButton> OnUserButtonEvent;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() => OnUserButtonEvent?.Invoke(this));
    }

    public void SetData(int nSN)
    {
        m_aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSN);
        // The icon and name come from the skill's design data.
        transform.Find("Icon").GetComponent<Image>().sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(m_aSkillData.SkillIconPath);
        transform.Find("Name").GetComponent<Text>().text = m_aSkillData.m_strSkillName;
    }
}
