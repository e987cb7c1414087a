/*
 * Drives a step-by-step tutorial overlay. A guide type selects a list of steps from runtime data,
 * and each step names a scene object to highlight, a speech-bubble side, text, whether a touch on
 * the target is required and whether the game should pause. Showing a step finds the target by
 * name, frames it with the highlight rectangle and lifts its parent with an override-sorting
 * Canvas. Steps advance by clicking the background or, for touch steps, by the
 * BehaviorTy_GuideGotoNext command. Running past the last step strips the added components, sends
 * a final pause command, records the guide type and closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace HotFix
{
    public class HotFixGuideNewUILogic : HotFixUIBase
    {
        /// <summary>
        /// 当前引导类型
        /// </summary>
        public T_GuideStep m_eCurStep;
        /// <summary>
        /// Highlight frame that is resized and moved onto the current target.
        /// </summary>
        public RectTransform m_aSelectObj;

        public GameObject m_aLeft;
        public Text m_aLeftText;

        public GameObject m_aRight;
        public Text m_aRightText;

        /// <summary>
        /// Hand pointer, shown only on steps that require touching the target.
        /// </summary>
        public GameObject m_aHandObj;

        public List<GuideDataList> m_ltGuideDataList;
        /// <summary>
        /// Guide type the loaded step list belongs to; set by DevChangeGuideStep and matched in
        /// GetGuideDataList. m_eCurStep is the type recorded on close.
        /// </summary>
        private T_GuideStep m_aCurGuideStep;

        /// <summary>
        /// Current target object. Its parent is the object that receives the temporary Canvas and
        /// GraphicRaycaster, so those must be removed from that parent when the target changes or
        /// the guide ends.
        /// </summary>
        private GameObject m_aCurSelectObj;
        /// <summary>
        /// Names of the current target. ShowGuideStep searches again only when either name differs
        /// or no target was found.
        /// </summary>
        private string m_strCurSelectName;
        private string m_strCurParentSelectName;
        private Text m_aCurText;
        /// <summary>
        /// Index into the current step list. It may pass the end, which GetGuideObjNameByStep
        /// reports as null.
        /// </summary>
        private int m_nCurStep;
        GuideDataList m_aGuideDataList;

        /// <summary>
        /// Seconds since the last step change or background click, counted in unscaled time; after
        /// one second bCanClick becomes true.
        /// </summary>
        private float m_fTime = 0f;
        private bool bCanClick = false;
        #region 重写
        public Text m_aTips;


        /// <summary>
        /// 点击背景按钮
        /// </summary>
        private Button m_BGBtn;

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aLeft = Find("Letf").gameObject;
            m_aLeftText = Find("Text", m_aLeft.transform).GetComponent<Text>();
            m_aRight = Find("Right").gameObject;
            m_aRightText = Find("Text", m_aRight.transform).GetComponent<Text>();
            m_aHandObj = Find("tishi").gameObject;
            m_aSelectObj = Find("SelectObj").GetComponent<RectTransform>();

            // Shares the runtime guide list; GetGuideDataList picks one entry from it per guide
            // type.
            m_ltGuideDataList = Singleton<GameRunTimeData>.Instance.m_ltGuideDataList;

            m_BGBtn = Find("bg").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_BGBtn, OnButtonClick);
        }

        public override void Init()
        {
            base.Init();

            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_LowLoading;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("guideui");
        }

        /// <summary>
        /// m_eCurStep must be set before the window opens, since opening starts the guide at step 0
        /// of that type.
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            PublicConst.m_bGuideOpen = true;

            DevInit(m_eCurStep);
        }

        public override void Open()
        {
            base.Open();
            PublicConst.m_bGuideOpen = true;
        }

        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
            // Unscaled time is not affected by Time.timeScale, so this timer still advances if
            // time is scaled down.
            m_fTime += Time.unscaledDeltaTime;
            if (!bCanClick && m_fTime > 1f)
            {
                bCanClick = true;
            }
        }

        public override void Close()
        {
            // Closing by any path marks the current guide type through AddGuideStep, unless
            // HavGuideStep already reports it.
            if (!HotFixSingleton<HotFixGameData>.Instance.HavGuideStep(m_eCurStep))
            {
                HotFixSingleton<HotFixGameData>.Instance.AddGuideStep(m_eCurStep);
            }

            if (null != m_aSelectObj)
            {
                m_aSelectObj.gameObject.SetActive(false);
            }
            if (null != m_aHandObj)
            {
                m_aHandObj.gameObject.SetActive(false);
            }
            base.Close();
            PublicConst.m_bGuideOpen = false;
        }
        /// <summary>
        /// Ends the guide. The target parent's GraphicRaycaster is destroyed before its Canvas
        /// because Unity's GraphicRaycaster requires a Canvas on the same object. Then a pause
        /// command with -100 is sent, the guide type is recorded, and the window closes.
        /// </summary>
        void OnClickEventCb()
        {
            if (null != m_aCurSelectObj && null != m_aCurSelectObj.transform.parent.gameObject)
            {
                GraphicRaycaster aGraphicRaycaster = m_aCurSelectObj.transform.parent.gameObject.GetComponent<GraphicRaycaster>();
                if (null != aGraphicRaycaster)
                {
                    UnityEngine.Object.DestroyImmediate(aGraphicRaycaster);
                }
                Canvas aCanvas = m_aCurSelectObj.transform.parent.gameObject.GetComponent<Canvas>();
                UnityEngine.Object.DestroyImmediate(aCanvas);
            }
            Cmd_PauseGame aCmd_PauseGame = new Cmd_PauseGame();
            aCmd_PauseGame.nPause = -100;
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_PauseGame);

            if (!Singleton<GameData>.Instance.m_aSaveData.m_ltGuideStep.Contains((int)m_eCurStep))
            {
                HotFixSingleton<HotFixGameData>.Instance.AddGuideStep(m_eCurStep);
            }
            Close();
        }
        /// <summary>
        /// Switches to another guide type while the window is open: the old type is recorded first,
        /// then the new one restarts at step 0.
        /// </summary>
        public void ChangeGuideStep(T_GuideStep eType)
        {
            if (!Singleton<GameData>.Instance.m_aSaveData.m_ltGuideStep.Contains((int)m_eCurStep))
            {
                HotFixSingleton<HotFixGameData>.Instance.AddGuideStep(m_eCurStep);
            }
            m_eCurStep = eType;

            DevChangeGuideStep(m_eCurStep);
        }

        protected override void AddListener()
        {
            base.AddListener();

            Singleton<CommandManager>.Instance.VAddListener(OnCmdGoToNext, CommandType.BehaviorTy_GuideGotoNext);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();

            Singleton<CommandManager>.Instance.VRemoveListener(OnCmdGoToNext, CommandType.BehaviorTy_GuideGotoNext);
        }

        /// <summary>
        /// Touch steps ignore background clicks and advance only through this command.
        /// </summary>
        void OnCmdGoToNext(IEngineCommandData cmd)
        {
            GotoNext();
        }
        public void DevInit(T_GuideStep eType)
        {
            DevChangeGuideStep(eType);
        }

        /// <summary>
        /// Resets the click timer and the step index, so every new guide type begins at its first
        /// step.
        /// </summary>
        public void DevChangeGuideStep(T_GuideStep eType)
        {
            m_fTime = 0f;
            bCanClick = false;
            m_aCurGuideStep = eType;
            GetGuideDataList(m_aCurGuideStep);

            m_nCurStep = 0;
            ShowGuideStep(m_nCurStep);
        }

        public void GotoNext()
        {
            // Past the last step, ShowGuideStep gets null and finishes the guide.
            m_nCurStep++;
            ShowGuideStep(m_nCurStep);
        }

        void ShowGuideStep(int nCurStep)
        {
            GuideData aGuideData = GetGuideObjNameByStep(nCurStep);
            if (null == aGuideData)
            {
                OnClickEventCb();
                return;
            }

            // Target lookup runs only when the step names a different object, or when the previous
            // lookup failed. Consecutive steps on the same object keep its Canvas.
            if (m_strCurSelectName != aGuideData.m_aSelectName || m_strCurParentSelectName != aGuideData.m_aParentSelectName || null == m_aCurSelectObj)
            {
                GameObject aNoAtHomeToUI = null;
                if (null != m_aCurSelectObj)
                {
                    // Remembers the old target's parent so its added components can be stripped if
                    // the new target lives elsewhere.
                    aNoAtHomeToUI = m_aCurSelectObj.transform.parent.gameObject;
                }
                m_strCurSelectName = aGuideData.m_aSelectName;
                m_strCurParentSelectName = aGuideData.m_aParentSelectName;
                if (!string.IsNullOrEmpty(m_strCurParentSelectName))
                {
                    // With a parent name, the parent is found first and the child is searched
                    // under it by name; if either is missing, the target becomes null.
                    GameObject aParentGameObj = GameObject.Find(aGuideData.m_aParentSelectName);
                    var aChild = null != aParentGameObj ? MyTools.FindChildByName(aParentGameObj.transform, aGuideData.m_aSelectName) : null;
                    m_aCurSelectObj = null != aChild ? aChild.gameObject : null;
                }
                else
                {
                    m_aCurSelectObj = GameObject.Find(aGuideData.m_aSelectName);
                }

                if (null != m_aCurSelectObj)
                {
                    RectTransform aRectTransform = m_aCurSelectObj.GetComponent<RectTransform>();
                    m_aSelectObj.gameObject.SetActive(true);
                    // The frame copies the target's rect width and height and its world position.
                    m_aSelectObj.sizeDelta = new Vector2(aRectTransform.rect.width, aRectTransform.rect.height);
                    m_aSelectObj.transform.position = m_aCurSelectObj.transform.position;
                    // The old parent keeps its Canvas when the new target shares it; otherwise the
                    // raycaster is removed first, then the Canvas.
                    if (aNoAtHomeToUI != null && aNoAtHomeToUI != m_aCurSelectObj.transform.parent.gameObject)
                    {
                        GraphicRaycaster aGraphicRaycaster = aNoAtHomeToUI.GetComponent<GraphicRaycaster>();
                        if (null != aGraphicRaycaster)
                        {
                            UnityEngine.Object.DestroyImmediate(aGraphicRaycaster);
                        }
                        Canvas aCanvas = aNoAtHomeToUI.GetComponent<Canvas>();
                        UnityEngine.Object.DestroyImmediate(aCanvas);
                    }
                    Canvas aCanvas2 = m_aCurSelectObj.transform.parent.gameObject.GetComponent<Canvas>();
                    if (null == aCanvas2)
                    {
                        aCanvas2 = m_aCurSelectObj.transform.parent.gameObject.AddComponent<Canvas>();
                    }
                    // overrideSorting makes this Canvas use its own sorting layer and order
                    // instead of its parent canvas's, lifting the target's branch to order 46 on
                    // the UI layer.
                    aCanvas2.overrideSorting = true;
                    aCanvas2.sortingLayerName = "UI";
                    aCanvas2.sortingOrder = 46;
                    
                }
                else
                {
                    // Target not found: hide the frame and remove the old parent's components with
                    // Destroy, which takes effect at the end of the frame rather than immediately.
                    m_aSelectObj.gameObject.SetActive(false);
                    if (aNoAtHomeToUI != null)
                    {
                        GraphicRaycaster aGraphicRaycaster = aNoAtHomeToUI.GetComponent<GraphicRaycaster>();
                        if (null != aGraphicRaycaster)
                        {
                            UnityEngine.Object.Destroy(aGraphicRaycaster);
                        }
                        Canvas aCanvas = aNoAtHomeToUI.GetComponent<Canvas>();
                        UnityEngine.Object.Destroy(aCanvas);
                    }
                }
            }
            // A nested Canvas needs its own GraphicRaycaster to receive pointer events, so one is
            // added to the target's parent to keep the lifted target pressable.
            if (aGuideData.bNeedTouch && null != m_aCurSelectObj)
            {
                if (m_aCurSelectObj.transform.parent.gameObject.GetComponent<GraphicRaycaster>() == null)
                {
                    GraphicRaycaster aGraphicRaycaster = m_aCurSelectObj.transform.parent.gameObject.AddComponent<GraphicRaycaster>();
                }
                m_aHandObj.SetActive(true);
                m_aHandObj.transform.position = m_aCurSelectObj.transform.position;
            }
            else
            {
                m_aHandObj.SetActive(false);
            }
            // Any direction other than Left or Right leaves the last chosen bubble and text box in
            // use.
            if (aGuideData.m_eDir == T_Dir.Left)
            {
                m_aRight.SetActive(false);
                m_aLeft.SetActive(true);
                m_aCurText = m_aLeftText;
            }
            else if (aGuideData.m_eDir == T_Dir.Right)
            {
                m_aRight.SetActive(true);
                m_aLeft.SetActive(false);
                m_aCurText = m_aRightText;
            }

            m_aCurText.text = aGuideData.m_aTalk;
            // Every shown step sends a pause command: 1 when the step asks for a pause, -1
            // otherwise.
            if (aGuideData.bPause)
            {
                Cmd_PauseGame aCmd_PauseGame = new Cmd_PauseGame();
                aCmd_PauseGame.nPause = 1;
                Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_PauseGame);
            }
            else
            {
                Cmd_PauseGame aCmd_PauseGame = new Cmd_PauseGame();
                aCmd_PauseGame.nPause = -1;
                Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_PauseGame);
            }
        }

        /// <summary>
        ///  获取指定类型对引导
        /// </summary>
        /// <param name="eType"></param>
        void GetGuideDataList(T_GuideStep eType)
        {
            // Matches on m_aCurGuideStep, which DevChangeGuideStep sets just before calling. If
            // several entries match, the last one wins; if none match, the previous list stays.
            foreach (var a in m_ltGuideDataList)
            {
                if (a.m_eType == m_aCurGuideStep)
                {
                    m_aGuideDataList = a;
                }
            }
        }

        GuideData GetGuideObjNameByStep(int nCurStep)
        {
            
            // Returns null for a missing list or for an index at or past the end; callers treat
            // null as the guide being over.
            if (m_aGuideDataList == null) return null;
            if (m_aGuideDataList.m_ltGuideData.Count > nCurStep)
            {
                return m_aGuideDataList.m_ltGuideData[nCurStep];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Background click. It resets the one-second timer, then advances only non-touch steps.
        /// Example: with three steps and m_nCurStep 2, the click makes it 3. That is past the end,
        /// so the guide finishes only if the list's bNeedClose is set; otherwise the overlay stays
        /// with the index past the end.
        /// </summary>
        public void OnButtonClick()
        {
            bCanClick = false;
            m_fTime = 0;
            GuideData aGuideData = GetGuideObjNameByStep(m_nCurStep);
            if (aGuideData == null)
            {
                return;
            }
            // Touch steps wait for BehaviorTy_GuideGotoNext instead.
            if (aGuideData.bNeedTouch)
            {

            }
            else
            {
                m_nCurStep++;
                if (m_aGuideDataList.m_ltGuideData.Count > m_nCurStep)
                {
                    ShowGuideStep(m_nCurStep);
                }
                else
                {
                    if (m_aGuideDataList.bNeedClose)
                    {
                        OnClickEventCb();
                    }
                }
            }
        }
        #endregion
    }
}
