/*
 * Drives the battle HUD. Init loads the prefab under UIRoot/HUDParent, wires its buttons and
 * registers eight command listeners, and Release removes the same eight. Battle commands open the
 * three-way choice panel, the talk button, tips and the result screens, and most finished choices
 * end in m_aHost.GotoNextScene. Tick refreshes HP and gold from the player given to InitPlayerUI.
 * While that player plays automatically, Tick also runs timers that pick the first choice, press
 * the talk button and close open tips. The result handlers share m_bResult and m_aServerResult, so
 * at most one settlement screen is requested per MainUI.
 */
using System;
using System.Collections.Generic;
using HotFix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家按了对话按钮（进了传送门、商品、中心区）
/// </summary>
public class Cmd_PlayerTalkBtnClick : IEngineCommandData
{
    /// <summary>
    /// Carries no fields; the command type alone tells listeners that the talk button was pressed,
    /// and OnTalkClick triggers it.
    /// </summary>
    public CommandType VGetCommandType() { return CommandType.E_PlayerTalkBtnClick; }
}

/// <summary>
/// 战斗界面：层数、血量、金币、提示；对话按钮；层间三选一；
/// 打开战斗里的热更界面（结算、选技能、随机房间提示）。
/// 玩家自动战斗时，选择在几秒后自动选第一个，提示自动关掉，对话按钮自动按下
/// </summary>
public class MainUI
{
    public const string UIPath = "Assets/Data/Battle/MainUI.prefab";
    /// <summary>
    /// Seconds the auto player waits before OnChoice(0) or AutoCloseTip fires; the talk button uses
    /// the shorter fAutoTalkTime.
    /// </summary>
    const float fAutoChoiceTime = 3f;
    const float fAutoTalkTime = 1f;

    private MainGameSceneLogic m_aHost;
    private PlayerControl m_aPlayer;
    private GameObject m_aUIObj;
    private Text m_aLayerText;
    private Text m_aHPText;
    private Text m_aGoldText;
    private Text m_aRoomText;
    private Text m_aTipsText;
    private Text m_aSkillText;
    private GameObject m_aTalkBtn;
    private GameObject m_aChoicePanel;
    private List<GameObject> m_ltChoiceBtn = new List<GameObject>();
    private List<Text> m_ltChoiceText = new List<Text>();
    /// <summary>
    /// Actions of the choice on screen, index-matched to the buttons; an empty list means no choice
    /// is pending, which both Tick and OnChoice test.
    /// </summary>
    private List<Action> m_ltChoice = new List<Action>();
    /// <summary>
    /// These timers grow in Tick and go back to 0 when their prompt opens; m_fTipTime is shared by
    /// the random-room, boss and skill-select tips.
    /// </summary>
    private float m_fChoiceTime;
    private float m_fTalkTime;
    private float m_fTipTime;
    /// <summary>
    /// Set once any settlement has been requested; later defeat commands and client-side victories
    /// then only pause the game.
    /// </summary>
    private bool m_bResult;

    private HotFixShowVictoryUILogic m_aShowVictory;
    private HotFixDaluandouxuanjinengLogicUI m_aDaluandou;
    private HotFixRandomRoomTipUILogic m_aRandomRoomTip;
    private HotFixShowBossTipUILogic m_aBossTip;
    private HotFixChangeSceneUILogic m_aChangeScene;
    private HotFixJuNeiChallengeLook m_aChallengeLook;
    // 随机房间提示打开过（它的界面加载过才能关）
    private bool m_bRandomRoomTip;
    /// <summary>
    /// Last skill-select command; AutoCloseTip reads its slots and candidates, so it is set in
    /// OnShowDaLuanDouSelectSkill before that panel can be auto-closed.
    /// </summary>
    private Cmd_ShowDaLuanDouSelectSkill m_aSelectSkill;
    /// <summary>
    /// Pending settlement from SetShowVictoryLogicUIData, waiting for the ranking carried by
    /// Cmd_PlayerVictory; it is cleared after being called once.
    /// </summary>
    private Action<int> m_aServerResult;

    public void Init(MainGameSceneLogic aHost)
    {
        m_aHost = aHost;
        // Needs an object tagged UIRoot with a HUDParent child in the scene; FindGameObjectWithTag
        // returns null otherwise and this line throws.
        Transform aParent = GameObject.FindGameObjectWithTag("UIRoot").transform.Find("HUDParent");
        m_aUIObj = Singleton<ResouceLoadManager>.Instance.LoadObj(UIPath, aParent);
        Transform t = m_aUIObj.transform;
        m_aLayerText = t.Find("Text_Layer").GetComponent<Text>();
        m_aHPText = t.Find("Text_HP").GetComponent<Text>();
        m_aGoldText = t.Find("Text_Gold").GetComponent<Text>();
        m_aRoomText = t.Find("Text_Room").GetComponent<Text>();
        m_aTipsText = t.Find("Text_Tips").GetComponent<Text>();
        m_aSkillText = t.Find("Text_SceneSkill").GetComponent<Text>();
        m_aTalkBtn = t.Find("Btn_Talk").gameObject;
        m_aChoicePanel = t.Find("Panel_Choice").gameObject;
        t.Find("Btn_Menu").GetComponent<Button>().onClick.AddListener(m_aHost.OpenMainMenu);
        m_aTalkBtn.GetComponent<Button>().onClick.AddListener(OnTalkClick);
        for (int i = 0; i < 3; i++)
        {
            // Copies the loop variable so each lambda keeps its own index 0, 1 or 2; capturing i
            // itself would make every button see its final value 3.
            int n = i;
            // Buttons are named Btn_Choice1 to Btn_Choice3, so list position n belongs to button
            // n+1.
            Transform aBtn = m_aChoicePanel.transform.Find("Btn_Choice" + (i + 1));
            aBtn.GetComponent<Button>().onClick.AddListener(() => OnChoice(n));
            m_ltChoiceBtn.Add(aBtn.gameObject);
            m_ltChoiceText.Add(aBtn.Find("Text").GetComponent<Text>());
        }

        m_aShowVictory = new HotFixShowVictoryUILogic();
        m_aShowVictory.Init();
        // Only ShowVictory and Daluandou receive a reference back to this object.
        m_aShowVictory.m_aMainUI = this;
        m_aDaluandou = new HotFixDaluandouxuanjinengLogicUI();
        m_aDaluandou.Init();
        m_aDaluandou.m_aMainUI = this;
        m_aRandomRoomTip = new HotFixRandomRoomTipUILogic();
        m_aRandomRoomTip.Init();
        m_aBossTip = new HotFixShowBossTipUILogic();
        m_aBossTip.Init();
        m_aChangeScene = new HotFixChangeSceneUILogic();
        m_aChangeScene.Init();
        m_aChallengeLook = new HotFixJuNeiChallengeLook();
        m_aChallengeLook.Init();
        ChallengeData aChallenge = Singleton<ChallengeDataManager>.Instance.m_aCurChallengeData;
        if (aChallenge != null)
        {
            // 挑战开局先看一眼这次挑战（品质框），确认后关掉
            string strKuang = "Assets/Art/pgbundle/Altas/package_altascommone2_copywutou/wutou.spriteatlas:kuang" + ((int)aChallenge.eQua + 1);
            // SetData 用到界面上的图，界面先打开
            m_aChallengeLook.Open();
            m_aChallengeLook.SetData(strKuang, strKuang);
            m_aChallengeLook.aJuNeiChallenge_ButtonQueRen.onClick.AddListener(m_aChallengeLook.Close);
        }

        CommandManager aCM = Singleton<CommandManager>.Instance;
        // Every listener added here has a matching VRemoveListener in Release; adding a command
        // type means editing both lists.
        aCM.VAddListener(OnShowGoToNextScene, CommandType.ShowGoToNextScene);
        aCM.VAddListener(OnShowDaLuanDouSelectSkill, CommandType.ShowDaLuanDouSelectSkill);
        aCM.VAddListener(OnPlayerVictory, CommandType.PlayerVictory);
        aCM.VAddListener(OnShowPlayerDefeat, CommandType.ShowPlayerDefeat);
        aCM.VAddListener(OnShowPlayerTalkBtn, CommandType.ShowPlayerTalkBtn);
        aCM.VAddListener(OnMidTips, CommandType.MidTips);
        aCM.VAddListener(OnShowTaFangSelectHero, CommandType.ShowTaFangSelectHero);
        aCM.VAddListener(OnShowTaFangSelectSkill, CommandType.ShowTaFangSelectSkill);
    }

    public void Release()
    {
        CommandManager aCM = Singleton<CommandManager>.Instance;
        aCM.VRemoveListener(OnShowGoToNextScene, CommandType.ShowGoToNextScene);
        aCM.VRemoveListener(OnShowDaLuanDouSelectSkill, CommandType.ShowDaLuanDouSelectSkill);
        aCM.VRemoveListener(OnPlayerVictory, CommandType.PlayerVictory);
        aCM.VRemoveListener(OnShowPlayerDefeat, CommandType.ShowPlayerDefeat);
        aCM.VRemoveListener(OnShowPlayerTalkBtn, CommandType.ShowPlayerTalkBtn);
        aCM.VRemoveListener(OnMidTips, CommandType.MidTips);
        aCM.VRemoveListener(OnShowTaFangSelectHero, CommandType.ShowTaFangSelectHero);
        aCM.VRemoveListener(OnShowTaFangSelectSkill, CommandType.ShowTaFangSelectSkill);
        m_aShowVictory.Release();
        m_aDaluandou.Release();
        // Set only by OpenRandomRoomTip, so the tip is released only if it was opened at least
        // once.
        if (m_bRandomRoomTip)
        {
            m_aRandomRoomTip.Release();
        }
        if (m_aBossTip.m_aBG != null)
        {
            // 它的 Close 要用到界面，没打开过的不用关
            m_aBossTip.Release();
        }
        m_aChangeScene.Release();
        m_aChallengeLook.Release();
        // Destroying the root also removes the labels and buttons found in Init, so none of them
        // may be touched after Release.
        UnityEngine.Object.Destroy(m_aUIObj);
    }

    private bool bAuto
    {
        // False until InitPlayerUI supplies a player, so no auto timer runs before that.
        get { return m_aPlayer != null && m_aPlayer.bUseAuto; }
    }

    public void Tick(float fUnscaledDeltaTime)
    {
        if (m_aPlayer != null)
        {
            // HP shows as rounded current/max; for example 123.6 of 500 becomes "124/500".
            m_aHPText.text = Mathf.RoundToInt(m_aPlayer.m_aPlayerData.CurHP) + "/" + Mathf.RoundToInt(m_aPlayer.m_aPlayerData.CurMaxHP);
            m_aGoldText.text = m_aPlayer.GetCurRunGold().ToString();
        }
        // The boss tip updates while it is open even in manual play, because this runs before the
        // auto check returns.
        if (m_aBossTip.bOpen)
        {
            m_aBossTip.Update();
        }
        if (!bAuto)
        {
            return;
        }
        // The += sits after the &&, so the timer grows only while a choice is pending. After 3
        // seconds of summed delta it picks index 0, and OnChoice empties the list, which stops
        // further picks.
        if (m_ltChoice.Count > 0 && (m_fChoiceTime += fUnscaledDeltaTime) >= fAutoChoiceTime)
        {
            OnChoice(0);
        }
        // Same pattern for the talk button: 1 second after it is shown it is pressed. OnTalkClick
        // hides it, so it fires once, and only OnShowPlayerTalkBtn resets the timer.
        if (m_aTalkBtn.activeSelf && (m_fTalkTime += fUnscaledDeltaTime) >= fAutoTalkTime)
        {
            OnTalkClick();
        }
        // One timer covers all three tips and restarts at 0 after firing, so a tip that is still
        // open gets another 3 seconds.
        if (m_aRandomRoomTip.bOpen || m_aDaluandou.bOpen || m_aBossTip.bOpen)
        {
            if ((m_fTipTime += fUnscaledDeltaTime) >= fAutoChoiceTime)
            {
                m_fTipTime = 0;
                AutoCloseTip();
            }
        }
    }

    /// <summary>
    /// Closes every open tip in one call; the random-room and boss tips go through their own button
    /// handlers, as if clicked.
    /// </summary>
    private void AutoCloseTip()
    {
        if (m_aRandomRoomTip.bOpen)
        {
            m_aRandomRoomTip.OnButtonClick();
        }
        if (m_aBossTip.bOpen)
        {
            m_aBossTip.OnButtonClick();
        }
        if (m_aDaluandou.bOpen)
        {
            // 把第一个候选技能放进第一个空格
            List<int> lt = new List<int>(m_aSelectSkill.ltCurSkillData);
            int nEmpty = lt.IndexOf(0);
            if (nEmpty >= 0 && m_aSelectSkill.ltSkillData.Count > 0)
            {
                lt[nEmpty] = m_aSelectSkill.ltSkillData[0];
            }
            m_aDaluandou.Close();
            // Passed on as a real selection, so the player's skills are rebuilt and the scene
            // advances.
            OnDaluandouSelectSkill(lt, m_aSelectSkill.bNormalSkill);
        }
    }

    /// <summary>
    /// HP, gold, auto play and the choice and skill actions below all dereference m_aPlayer, so
    /// this must run first.
    /// </summary>
    public void InitPlayerUI(PlayerControl aPlayer)
    {
        m_aPlayer = aPlayer;
    }

    public void SetLayer(int nLayer)
    {
        m_aLayerText.text = string.Format("第{0}层", nLayer);
    }

    public void SetRoomName(string strName)
    {
        m_aRoomText.text = strName;
    }

    //--------------------------------------------------------层间选择
    private void ShowChoice(List<string> ltName, List<Action> ltAction)
    {
        // Stores the caller's list itself, not a copy, and restarts the auto-choice timer.
        m_ltChoice = ltAction;
        m_fChoiceTime = 0;
        for (int i = 0; i < m_ltChoiceBtn.Count; i++)
        {
            // Buttons past the number of names are hidden and blanked; with two names only
            // Btn_Choice1 and Btn_Choice2 show.
            m_ltChoiceBtn[i].SetActive(i < ltName.Count);
            m_ltChoiceText[i].text = i < ltName.Count ? ltName[i] : "";
        }
        m_aChoicePanel.SetActive(true);
    }

    private void OnChoice(int nIndex)
    {
        // Ignores indexes without an action, including any click after the list has been emptied.
        if (nIndex >= m_ltChoice.Count)
        {
            return;
        }
        Action aChoice = m_ltChoice[nIndex];
        // Emptied before the action runs, so a second click or the auto timer in the same frame
        // cannot run it twice.
        m_ltChoice = new List<Action>();
        m_aChoicePanel.SetActive(false);
        // The reward is applied before the host changes scene.
        aChoice();
        m_aHost.GotoNextScene();
    }

    /// <summary>
    /// 过层的奖励三选一：特殊buff、buff 或某个技能的天赋
    /// </summary>
    private void OnShowGoToNextScene(IEngineCommandData cmd)
    {
        // Buff options come before talent options. The foreach variable a is a fresh variable on
        // each pass, so each lambda applies its own buff.
        Cmd_ShowGoToNextScene aCmd = cmd as Cmd_ShowGoToNextScene;
        List<string> ltName = new List<string>();
        List<Action> ltAction = new List<Action>();
        if (aCmd.ltBuffDataBase != null)
        {
            foreach (BuffDataRealBase a in aCmd.ltBuffDataBase)
            {
                ltName.Add(a.m_strBuffName);
                ltAction.Add(() => m_aPlayer.AddSpecialBuff(a));
            }
        }
        if (aCmd.ltCurRandomBuffData != null)
        {
            foreach (CurTalentBuffData a in aCmd.ltCurRandomBuffData)
            {
                // An entry with a buff is offered as that buff; otherwise one with talent data is
                // offered as a talent of skill nSkillSN. Entries with neither are dropped.
                if (a.m_aBuffDataRealBase != null)
                {
                    ltName.Add(a.m_aBuffDataRealBase.m_strBuffName);
                    ltAction.Add(() => m_aPlayer.AddSpecialBuff(a.m_aBuffDataRealBase));
                }
                else if (a.m_aDesignTalentData != null)
                {
                    ltName.Add(a.m_aDesignTalentData.strShowName);
                    ltAction.Add(() => AddTalent(a.nSkillSN, a.m_aDesignTalentData.m_nSN));
                }
            }
        }
        // With nothing to choose, the panel is skipped and the scene advances at once.
        if (ltAction.Count == 0)
        {
            m_aHost.GotoNextScene();
            return;
        }
        ShowChoice(ltName, ltAction);
    }

    // 塔防：三选一招一个英雄来守
    private void OnShowTaFangSelectHero(IEngineCommandData cmd)
    {
        List<string> ltName = new List<string>();
        List<Action> ltAction = new List<Action>();
        foreach (int nSN in (cmd as Cmd_ShowTaFangSelectHero).ltHero)
        {
            ltName.Add(Singleton<GameRunTimeData>.Instance.m_aAllHeroData[nSN].m_strItemName);
            // The host receives the SN from the command; the button text is that hero's table
            // name.
            ltAction.Add(() => m_aHost.AddTaFangHero(nSN));
        }
        ShowChoice(ltName, ltAction);
    }

    // 塔防：三选一，buff 加给玩家，技能装进玩家的第一个空技能格（没有空格就换掉最后一格）
    private void OnShowTaFangSelectSkill(IEngineCommandData cmd)
    {
        Cmd_ShowTaFangSelectSkill aCmd = cmd as Cmd_ShowTaFangSelectSkill;
        List<string> ltName = new List<string>();
        List<Action> ltAction = new List<Action>();
        // Buffs come first in button order, so the auto pick at index 0 takes a buff whenever the
        // command has one.
        foreach (BuffDataRealBase a in aCmd._ltBuffDataBase)
        {
            ltName.Add(a.m_strBuffName);
            ltAction.Add(() => m_aPlayer.AddSpecialBuff(a));
        }
        foreach (int nSN in aCmd.ltSkillData)
        {
            ltName.Add(Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSN).m_strSkillName);
            ltAction.Add(() =>
            {
                List<SkillData> lt = m_aPlayer.m_aPlayerData.m_ltSkillData;
                List<int> ltSN = new List<int>();
                // Slot 0 is skipped because RefreshSkill keeps it; empty slots become 0.
                for (int i = 1; i < lt.Count; i++)
                {
                    ltSN.Add(lt[i] != null ? lt[i].m_nSN : 0);
                }
                // Slots after 0 of [101, 0, 103] become [101, nSN, 103]. Full slots [101, 102]
                // become [101, nSN], replacing the last one. With no slots after 0 the list is
                // empty, so nSN is appended.
                int nFree = ltSN.IndexOf(0);
                if (nFree < 0)
                {
                    nFree = ltSN.Count - 1;
                }
                if (nFree < 0)
                {
                    ltSN.Add(nSN);
                }
                else
                {
                    ltSN[nFree] = nSN;
                }
                m_aPlayer.RefreshSkill(ltSN);
            });
        }
        ShowChoice(ltName, ltAction);
    }

    private void AddTalent(int nSkillSN, int nTalentSN)
    {
        // Raises the talent's step by one if the skill already has it, otherwise adds it at step
        // 1; does nothing if the player lacks a skill with nSkillSN.
        BaseSkill aSkill = m_aPlayer.GetSkillBySN(nSkillSN);
        if (aSkill != null)
        {
            RunTime_Talent aTalent = aSkill.m_ltRunTime_Talent.Find(t => t.nTalent == nTalentSN);
            if (aTalent != null)
            {
                aTalent.nStep++;
            }
            else
            {
                aSkill.m_ltRunTime_Talent.Add(new RunTime_Talent { nTalent = nTalentSN, nStep = 1 });
            }
        }
    }

    //--------------------------------------------------------选技能（大乱斗）
    private void OnShowDaLuanDouSelectSkill(IEngineCommandData cmd)
    {
        m_aSelectSkill = cmd as Cmd_ShowDaLuanDouSelectSkill;
        // Restarts the shared tip timer for this selection.
        m_fTipTime = 0;
        // Read before the handler call, which leaves m_aButton set. Wiring only on the first show
        // stops AddListener from stacking duplicate handlers on later shows.
        bool bFirst = m_aDaluandou.m_aButton == null;
        m_aDaluandou.HandleShowDaLuanDouSelectSkill(m_aSelectSkill.ltCurSkillData, m_aSelectSkill.ltSkillData, m_aSelectSkill.bKill, m_aSelectSkill.bGodSkill, m_aSelectSkill.bNormalSkill);
        if (bFirst)
        {
            // 界面第一次加载：接上格子和按钮（跳过、上阵、取消）
            m_aDaluandou.Start();
            m_aDaluandou.m_aButton.GetComponent<Button>().onClick.AddListener(m_aDaluandou.OnNotSelect);
            m_aDaluandou.m_aShangzhengBtn.GetComponent<Button>().onClick.AddListener(m_aDaluandou.OnShangZhenBtn);
            m_aDaluandou.m_aCurSkill.GetComponent<Button>().onClick.AddListener(m_aDaluandou.OnCancelButton);
        }
    }

    // 选好了技能格（null 为跳过）
    public void OnDaluandouSelectSkill(List<int> ltSkillSN, bool bNormalSkill)
    {
        // null means skip: the skills stay as they are, but the scene still advances.
        if (ltSkillSN != null)
        {
            m_aPlayer.RefreshSkill(ltSkillSN);
        }
        m_aHost.GotoNextScene();
    }

    // 神技放在第0格
    public void OnSelectGodSkillEvent(int nSkillSN, bool bGodSkill)
    {
        // lt is the player's own slot list, so writing lt[0] below changes slot 0 in place.
        // RefreshSkill then keeps that new slot 0 and rebuilds the later slots from ltSN, which
        // holds their unchanged SNs.
        List<SkillData> lt = m_aPlayer.m_aPlayerData.m_ltSkillData;
        List<int> ltSN = new List<int>();
        for (int i = 1; i < lt.Count; i++)
        {
            ltSN.Add(lt[i] != null ? lt[i].m_nSN : 0);
        }
        // An empty slot list gets a placeholder so that index 0 exists.
        if (lt.Count == 0)
        {
            lt.Add(null);
        }
        lt[0] = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSkillSN);
        m_aPlayer.RefreshSkill(ltSN);
        m_aHost.GotoNextScene();
    }

    //--------------------------------------------------------提示
    public void OpenGuideNewUILogic(bool bOpen, T_GuideStep eStep)
    {
        // false does nothing; the guide is opened only by queuing Cmd_OpenGuide.
        if (bOpen)
        {
            Cmd_OpenGuide aCmd = new Cmd_OpenGuide();
            aCmd.eStep = eStep;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
        }
    }

    public void OpenRandomRoomTip(string strName, string strDes, Action aClickCall)
    {
        m_fTipTime = 0;
        // Marks the tip as loaded so that Release knows to release it.
        m_bRandomRoomTip = true;
        m_aRandomRoomTip.SetDataBefore(aClickCall, strName, strDes, "", "");
    }

    // Boss 来了：暂停，提示 1.5 秒后可以点掉
    public void OpenBossTip(string strName, string strDes, string strIcon)
    {
        m_fTipTime = 0;
        // No click callback is given, and the text is tinted red (1, 0.2, 0.2).
        m_aBossTip.SetDataBefore(null, strIcon, strName, strDes, new Color(1f, 0.2f, 0.2f));
    }

    // 换场景（进下一层、进出随机房间）时的过场，一秒后自己关掉
    public void OpenChangeScene()
    {
        m_aChangeScene.Open();
    }

    public void ShowSceneRandomSkill(List<int> ltSkillSN)
    {
        List<string> ltName = new List<string>();
        foreach (int nSN in ltSkillSN)
        {
            SkillData aData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSN);
            if (aData != null)
            {
                ltName.Add(aData.m_strSkillName);
            }
        }
        // Unknown SNs are dropped, and an empty list clears the label.
        m_aSkillText.text = string.Join(" ", ltName);
    }

    private void OnMidTips(IEngineCommandData cmd)
    {
        m_aTipsText.text = (cmd as Cmd_MidTips).str;
    }

    private void OnShowPlayerTalkBtn(IEngineCommandData cmd)
    {
        // Restarts the auto-press delay whether the button is being shown or hidden.
        m_fTalkTime = 0;
        m_aTalkBtn.SetActive((cmd as Cmd_ShowPlayerTalkBtn).bShow);
    }

    private void OnTalkClick()
    {
        // Hidden first so the button cannot be pressed again while the command is handled.
        m_aTalkBtn.SetActive(false);
        Singleton<CommandManager>.Instance.VTriggerCommand(new Cmd_PlayerTalkBtnClick());
    }

    //--------------------------------------------------------结算
    public void SetShowVictoryLogicUIData(bool bVictory, int nLayer, List<RewardVO_Client> ltReward, ShengJiangOrEqual eShengJiang, bool bChallenge = false, T_Quality eChallengeQua = T_Quality.Non_Define, bool bFirstPass = false)
    {
        // With m_bResult set, a later defeat command only pauses, while the victory command still
        // delivers the ranking through m_aServerResult.
        m_bResult = true;
        m_aHost.bPuse = true;
        // 名次由随后的 Cmd_PlayerVictory 带来
        m_aServerResult = nPaiming => m_aShowVictory.OnShowVictoryUIEvent(nLayer, ltReward, nPaiming, bVictory, eShengJiang, bChallenge, eChallengeQua, bFirstPass);
    }

    // 没有服务器结算的玩法：用本局所得显示结算
    private void OnPlayerVictory(IEngineCommandData cmd)
    {
        // Pauses in every case, even when a settlement is already showing.
        m_aHost.bPuse = true;
        Cmd_PlayerVictory aCmd = cmd as Cmd_PlayerVictory;
        if (m_aServerResult != null)
        {
            m_aServerResult(aCmd.nPaiming);
            m_aServerResult = null;
            return;
        }
        // A further victory without a pending server result is ignored.
        if (m_bResult)
        {
            return;
        }
        m_bResult = true;
        m_aShowVictory.nGoldNum = aCmd.nGoldNum;
        // Client-side settlement: current layer, an empty reward list, gold and ranking from the
        // command.
        m_aShowVictory.OnShowVictoryUIEvent(m_aHost.GetCurLayer(), new List<RewardVO_Client>(), aCmd.nPaiming, aCmd.bRealVictory, ShengJiangOrEqual.E_Client, false, T_Quality.Non_Define, false);
    }

    private void OnShowPlayerDefeat(IEngineCommandData cmd)
    {
        m_aHost.bPuse = true;
        // A defeat after any settlement request only pauses.
        if (m_bResult)
        {
            return;
        }
        m_bResult = true;
        m_aShowVictory.OnShowPlayerDieEvent(m_aHost.GetCurLayer(), ShengJiangOrEqual.E_Client);
    }

    // 结算界面点了返回
    public void OnRestButton()
    {
        m_aHost.ReturnLobby();
    }
}
