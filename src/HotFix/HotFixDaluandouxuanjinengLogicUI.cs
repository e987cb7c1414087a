using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    /// <summary>
    /// Skill-pick window. It shows the player's five current slots, up to four offered skills and a
    /// god-skill slot, then reports the choice to MainUI. The game stays paused while it is open.
    /// </summary>
    public class HotFixDaluandouxuanjinengLogicUI : HotFixUIBase
    {



        public Action<T_GuideStep> OnOpenGuideEvent = null;

        // 生命周期函数
        public HotFixDaluandouxuanjinengLogicUI() : base()
        {

        }

        /// <summary>
        /// 显示选技能界面
        /// </summary>
        /// <param name="ltCurSkillData"></param>
        /// <param name="ltSkillData"></param>
        /// <param name="bKill"></param>
        /// <param name="bGodSkill"></param>
        /// <param name="bNormalSkill"></param>
        public void HandleShowDaLuanDouSelectSkill(List<int> ltCurSkillData, List<int> ltSkillData, bool bKill, bool bGodSkill, bool bNormalSkill)
        {
            // Arguments go into the *Logic fields. OnUIOpen copies them into the working fields
            // through DevInit, so they take effect only when the window opens.
            SetData(ltCurSkillData, ltSkillData, bKill, bGodSkill, bNormalSkill);
            Open();
        }
        //UI控件、组件
        public List<LobbyMiniSkillButton> ltSelectSkill = new List<LobbyMiniSkillButton>();
        /// <summary>
        /// Four offered-skill buttons, so ltRandomSN must not hold more than four entries.
        /// </summary>
        public List<LobbySkillButton> ltSkillBtn = new List<LobbySkillButton>();
        public List<Text> m_ltNewBuffCountText = new List<Text>();

        public MainUI m_aMainUI;
        public List<int> ltSelectSNLogic;
        public List<int> ltRandomSNLogic;

        public int nLayer;
        /// <summary>
        /// Entry i drives ltSelectSkill[i] and m_ltNewBuffCountText[i], and 0 marks an empty slot.
        /// More than five entries would index past the five slot buttons.
        /// </summary>
        private List<int> ltSelectSN = new List<int>();
        private List<int> ltRandomSN = new List<int>();
        /// <summary>
        /// Index of the first empty normal slot, or -1 when every slot is filled. OnShangZhenBtn
        /// fills this slot.
        /// </summary>
        private int nEmpetNormalSkillIndex = -1;

        public bool bVictory;
        public bool bKillLogic;
        public bool bGodSkillLogic;
        public bool bNormalSkillLogic;
        public LobbySkillButton m_aCurSkill;
        LobbySkillButton m_aCurSelectSkill;
        public UnityEngine.GameObject m_aLeftDownTweenPlayer;

        public UnityEngine.UI.Text m_aButtonText;
        public UnityEngine.GameObject m_aButton;
        public UnityEngine.UI.Text TopText;

        public UnityEngine.GameObject m_aShangzhengBtn;
        //统计数据
        bool bKill = false;
        bool bGodSkill = false;
        bool bNormalSkill = false;

        public LobbyMiniSkillButton m_aGodSkill;
        /// <summary>
        /// 界面第一次访问
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            //寻找所有组件
            ltSelectSkill.Add(Find("MiniSkillButton1").GetComponent<LobbyMiniSkillButton>());
            ltSelectSkill.Add(Find("MiniSkillButton2").GetComponent<LobbyMiniSkillButton>());
            ltSelectSkill.Add(Find("MiniSkillButton3").GetComponent<LobbyMiniSkillButton>());
            ltSelectSkill.Add(Find("MiniSkillButton4").GetComponent<LobbyMiniSkillButton>());
            ltSelectSkill.Add(Find("MiniSkillButton5").GetComponent<LobbyMiniSkillButton>());
            m_aCurSkill = Find("DaLuanDou_SkillButton").GetComponent<LobbySkillButton>();
            m_aLeftDownTweenPlayer = Find("Down").gameObject;

            ltSkillBtn.Add(Find("SkillButton").GetComponent<LobbySkillButton>());
            ltSkillBtn.Add(Find("SkillButton1").GetComponent<LobbySkillButton>());
            ltSkillBtn.Add(Find("SkillButton2").GetComponent<LobbySkillButton>());
            ltSkillBtn.Add(Find("SkillButton3").GetComponent<LobbySkillButton>());

            m_ltNewBuffCountText.Add(Find("m_ltNewBuffCountText1").GetComponent<UnityEngine.UI.Text>());
            m_ltNewBuffCountText.Add(Find("m_ltNewBuffCountText2").GetComponent<UnityEngine.UI.Text>());
            m_ltNewBuffCountText.Add(Find("m_ltNewBuffCountText3").GetComponent<UnityEngine.UI.Text>());
            m_ltNewBuffCountText.Add(Find("m_ltNewBuffCountText4").GetComponent<UnityEngine.UI.Text>());
            m_ltNewBuffCountText.Add(Find("m_ltNewBuffCountText5").GetComponent<UnityEngine.UI.Text>());
            m_aButtonText = Find("aButtonText").GetComponent<Text>();
            m_aButton = Find("CommonButton_DaLuanDou").gameObject;
            TopText = Find("TopText").GetComponent<Text>();
            m_aShangzhengBtn = Find("aShangzhengBtn").gameObject;
            m_aGodSkill = Find("MiniSkillButtonShen").GetComponent<LobbyMiniSkillButton>();
        }

        public void Start()
        {
            foreach (LobbyMiniSkillButton item in ltSelectSkill)
            {
                item.OnButtonEvent = OnMiniSkillButtonClick;
            }

            m_aGodSkill.OnButtonEvent = OnGodMiniSkillButtonClick;
            foreach (LobbySkillButton item in ltSkillBtn)
            {
                item.OnUserButtonEvent = OnUserButtonEvent;
            }
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="_ltSelectSN"></param>
        /// <param name="_ltRandomSN"></param>
        /// <param name="_bKill"></param>
        /// <param name="_bGodSkill"></param>
        /// <param name="_bNormalSkill"></param>
        public void DevInit(List<int> _ltSelectSN, List<int> _ltRandomSN, bool _bKill, bool _bGodSkill, bool _bNormalSkill)
        {
            if (PublicConst.m_eCurSceneType == T_CopeSceneType.T_CopeSceneType_Stage)
            {

                // In the stage scene only, the skip button shows the remaining skip count and
                // hides once it reaches 0. OnNotSelect spends one skip.
                if (PublicConst.DouTiaoguoCount <= 0)
                {
                    m_aButton.SetActive(false);
                }
                else
                {
                    m_aButton.SetActive(true);
                    String c = Localization.Get("IDS_Lobby_chuangguan_18");
                    m_aButtonText.text = string.Format(c, PublicConst.DouTiaoguoCount);
                }
                
            }
            ltRandomSN = _ltRandomSN;
            ltSelectSN = _ltSelectSN;
            bKill = _bKill;
            bGodSkill = _bGodSkill;
            bNormalSkill = _bNormalSkill;

            InitSkill();
        }

        public void InitSkill()
        {
            // Reset on every open so an empty slot from an earlier open is not reused.
            nEmpetNormalSkillIndex = -1;
            bool bHaveEmpty = false;
            foreach (LobbySkillButton item in ltSkillBtn)
            {
                item.gameObject.SetActive(false);
            }
            for (int i = 0; i < ltSelectSN.Count; i++)
            {
                int nSN = ltSelectSN[i];
                if (nSN != 0)
                {
                    SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSN);
                    ltSelectSkill[i].SetData(aSkillData);

                    // In ChallengeTop the buff-count texts keep their previous state. Elsewhere
                    // they read held/limit, e.g. "2/5".
                    if (PublicConst.m_eCurSceneType != T_CopeSceneType.T_CopeSceneType_ChallengeTop)
                    {
                        BaseSkill aFind = Singleton<PlayerManager>.Instance.PlayerControlCom.GetSkillBySN(nSN);
                        if (aFind != null)
                        {
                            m_ltNewBuffCountText[i].gameObject.SetActive(true);
                            m_ltNewBuffCountText[i].text = aFind.GetAllBuffCount().ToString() + "/" + PublicConst.NewBuffCount.ToString();
                        }
                        else
                        {
                            m_ltNewBuffCountText[i].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    if (bHaveEmpty == false)
                    {
                        bHaveEmpty = true;
                        nEmpetNormalSkillIndex = i;
                    }

                    if (ltSelectSkill.Count > i)
                        ltSelectSkill[i].SetData(null);
                }


            }

            // The place button shows in god-skill mode, or in normal mode only when some slot is
            // empty.
            if (bGodSkill)
            {
                m_aShangzhengBtn.SetActive(bGodSkill);
            }
            else
            {
                if (bHaveEmpty)
                {
                    m_aShangzhengBtn.SetActive(true);
                }
                else
                {
                    m_aShangzhengBtn.SetActive(false);
                }
            }
            for (int i = 0; i < ltRandomSN.Count; i++)
            {
                ltSkillBtn[i].SetData(ltRandomSN[i]);
                ltSkillBtn[i].gameObject.SetActive(true);
            }
            // Later assignments win. Normal-skill text beats god-skill text, which beats kill
            // text, which beats the default.
            if (bKill)
            {
                TopText.text = StringData.daluandou_7;
            }
            else
            {
                TopText.text = StringData.daluandou_6;
            }
            if (bGodSkill)
            {
                TopText.text = StringData.daluandou_8;
            }
            if (bNormalSkill)
            {
                TopText.text = StringData.daluandou_9;
            }

        }

        /// <summary>
        /// 检查是否已经有了
        /// </summary>
        /// <param name="nSN">技能sn</param>
        /// <returns></returns>
        bool CheckSameSkill(int nSN)
        {
            // Checks against the slot list given at open, not against slots changed since then.
            if (ltSelectSN.Contains(nSN))
                return true;


            return false;
        }

        /// <summary>
        /// Puts the chosen offered skill into the god slot, or into the first empty normal slot.
        /// Does nothing when no normal slot is empty or no skill has been chosen.
        /// </summary>
        public void OnShangZhenBtn()
        {
            if (bGodSkill)
            {
                OnGodMiniSkillButtonClick(null, m_aGodSkill);
            }
            else
            {
                if (nEmpetNormalSkillIndex < 0)
                    return;
                OnMiniSkillButtonClick(null, ltSelectSkill[nEmpetNormalSkillIndex]);
            }

        }
        void OnGodMiniSkillButtonClick(SkillData obj, LobbyMiniSkillButton aLobbyMiniSkillButton)
        {
            if (bNormalSkill)
            {
                Cmd_MidTips cmd_MidTips = new Cmd_MidTips();
                cmd_MidTips.str = "普通技能不能放在这里";
                Singleton<CommandManager>.Instance.VQueueCommand(cmd_MidTips);
                return;
            }
            // Nothing happens until an offered skill has been chosen through OnUserButtonEvent.
            if (null != m_aCurSelectSkill)
            {
                SkillData middle = aLobbyMiniSkillButton.m_aSkillData;
                aLobbyMiniSkillButton.SetData(m_aCurSelectSkill.m_aSkillData);
                // The SN is read before OnCancelButton clears m_aCurSelectSkill.
                int newData = m_aCurSelectSkill.m_aSkillData.m_nSN;
                OnCancelButton();
                OnSelectGodSkillEvent(newData);
            }
        }
        void OnMiniSkillButtonClick(SkillData obj, LobbyMiniSkillButton aLobbyMiniSkillButton)
        {

            if (bGodSkill)
            {
                Cmd_MidTips cmd_MidTips = new Cmd_MidTips();
                cmd_MidTips.str = "神技不能放在这里";
                Singleton<CommandManager>.Instance.VQueueCommand(cmd_MidTips);
                return;
            }

            if (null != m_aCurSelectSkill)
            {

                // A skill already in the player's slots cannot be placed again. The message box
                // shows and nothing changes.
                if (CheckSameSkill(m_aCurSelectSkill.m_aSkillData.m_nSN))
                {
                    //弹出对话框
                    Singleton<UIManager>.Instance.OpenMessageBoxOne(StringData.daluandou_5, null);
                    return; //啥事不做的
                }

                // In the stage scene a filled slot cannot be overwritten. Only empty slots accept
                // a skill.
                if (PublicConst.m_eCurSceneType == T_CopeSceneType.T_CopeSceneType_Stage)
                {
                    if (aLobbyMiniSkillButton.m_aSkillData != null)
                    {
                        Cmd_MidTips cmd_MidTips = new Cmd_MidTips();
                        cmd_MidTips.str = Localization.Get("IDS_Lobby_chuangguan_21");
                        Singleton<CommandManager>.Instance.VQueueCommand(cmd_MidTips);
                        return; //啥事不做的
                    }
                }


                SkillData middle = aLobbyMiniSkillButton.m_aSkillData;
                aLobbyMiniSkillButton.SetData(m_aCurSelectSkill.m_aSkillData);

                // Sends all five slots in order, with 0 for empty ones and the newly placed skill
                // in the clicked slot. The replaced skill is not sent.
                List<int> skillData = new List<int>();
                for (int i = 0; i < ltSelectSkill.Count; i++)
                {
                    if (ltSelectSkill[i].m_aSkillData == null)
                    {
                        skillData.Add(0);
                    }
                    else
                    {
                        skillData.Add(ltSelectSkill[i].m_aSkillData.m_nSN);
                    }
                }

                OnCancelButton();

                //发送选择技能事件
                OnSelectSkillEvent(skillData);
            }

        }

        /// <summary>
        /// Spends one skip in every scene and reports null instead of a slot list.
        /// </summary>
        public void OnNotSelect()
        {
            PublicConst.DouTiaoguoCount--;
            OnSelectSkillEvent(null);
        }


        public void OnCancelButton()
        {
            m_aCurSelectSkill = null;
            m_aCurSkill.gameObject.SetActive(false);
            foreach (LobbyMiniSkillButton item in ltSelectSkill)
            {
                item.PlayeShake(false);
            }

            m_aGodSkill.PlayeShake(false);


            TweenPlayer.PlayTweenBack(m_aLeftDownTweenPlayer, null);
        }
        /// <summary>
        /// Remembers the picked offered skill and shakes the slots it may go into. That is the god
        /// slot in god-skill mode, otherwise all normal slots.
        /// </summary>
        void OnUserButtonEvent(LobbySkillButton obj)
        {
            m_aCurSelectSkill = obj;
            m_aCurSkill.SetData(m_aCurSelectSkill.m_aSkillData.m_nSN);
            m_aCurSkill.gameObject.SetActive(true);
            if (bGodSkill)
            {
                m_aGodSkill.PlayeShake(true);
            }
            else
            {
                foreach (LobbyMiniSkillButton item in ltSelectSkill)
                {
                    item.PlayeShake(true);
                }
            }

            TweenPlayer.PlayTween(m_aLeftDownTweenPlayer, null);
            // Listeners receive T_GuideStep_strsxd on every pick, not only the first.
            OnOpenGuideEvent?.Invoke(T_GuideStep.T_GuideStep_strsxd);
        }

        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixdaluandou");
        }
        void OnSelectGodSkillEvent(int obj)
        {
            // Passes the flag given at open, not the working copy.
            m_aMainUI.OnSelectGodSkillEvent(obj, bGodSkillLogic);
            this.Close();
        }
        void OnSelectSkillEvent(List<int> obj)
        {
            m_aMainUI.OnDaluandouSelectSkill(obj, bNormalSkillLogic);
            this.Close();
        }

        public void SetData(List<int> _ltSelectSN, List<int> _ltRandomSN, bool _bKill, bool _bGodSkill, bool _bNormalSkill)
        {
            ltSelectSNLogic = _ltSelectSN;
            ltRandomSNLogic = _ltRandomSN;
            bKillLogic = _bKill;
            bGodSkillLogic = _bGodSkill;
            bNormalSkillLogic = _bNormalSkill;
        }

        /// <summary>
        /// Sends pause 1 on every open and Close sends -1, so each open needs a matching Close.
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit(ltSelectSNLogic, ltRandomSNLogic, bKillLogic, bGodSkillLogic, bNormalSkillLogic);
            Cmd_PauseGame cmd_PauseGame = new Cmd_PauseGame();
            cmd_PauseGame.nPause = 1;
            Singleton<CommandManager>.Instance.VTriggerCommand(cmd_PauseGame);
            if (PublicConst.m_eCurSceneType == T_CopeSceneType.T_CopeSceneType_Stage)
            {
                // In the stage scene, opens guide step strsbqllfs until step strsxd is recorded.
                if (!Singleton<GameData>.Instance.HavGuideStep((int)T_GuideStep.T_GuideStep_strsxd))
                {
                    m_aMainUI.OpenGuideNewUILogic(true, T_GuideStep.T_GuideStep_strsbqllfs);
                }
            }

        }

        public void OpenGuideStep(T_GuideStep t_GuideStep)
        {
            if (!Singleton<GameData>.Instance.HavGuideStep((int)t_GuideStep))
            {
                m_aMainUI.OpenGuideNewUILogic(true, t_GuideStep);
            }
        }
        /// <summary>
        /// Both selection paths and the skip end here, so the unpause always follows a choice.
        /// </summary>
        public override void Close()
        {
            base.Close();
            Cmd_PauseGame cmd_PauseGame = new Cmd_PauseGame();
            cmd_PauseGame.nPause = -1;
            Singleton<CommandManager>.Instance.VTriggerCommand(cmd_PauseGame);
        }
    }
}
