using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HotFix;
using UnityEngine;
using Xunit;

/// <summary>
/// The game in this process, logged in once against the server stand-in in this process; a fight is started as the
/// lobby starts it and stepped frame by frame as fast as the machine goes (a host run would take minutes a mode).
/// </summary>
public sealed class ModeSession : IDisposable
{
    const float fStep = 1f / 30f;
    readonly Server.GameServer m_aServer = new Server.GameServer();

    public ModeSession()
    {
        int nHttp = FreePort(), nTcp = FreePort();
        m_aServer.Start(nHttp, nTcp);
        Environment.SetEnvironmentVariable("LOGIN_WEB_URL", "http://127.0.0.1:" + nHttp + "/user_login/login");
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json"));
        new GameObject("Main").AddComponent<Main>();
        Assert.True(Until(() => EngineHost.Click("Text_EnterBtn"), 10, 10));
        Assert.True(Until(() => EngineHost.Dump().Contains("UI_HotFix_Lobby"), 10, 10));
    }

    /// <summary>
    /// Steps frames (game time) until the condition holds; false when the time runs out first. Each frame waits
    /// nSleepMs for the network (the server's replies come on their own threads).
    /// </summary>
    public static bool Until(Func<bool> aDone, float fSeconds, int nSleepMs = 1)
    {
        for (int i = 0; i * fStep < fSeconds; i++)
        {
            EngineHost.Step(fStep);
            Thread.Sleep(nSleepMs);
            if (i % 5 == 0 && aDone())
            {
                return true;
            }
        }
        return aDone();
    }

    /// <summary>Starts the cope nSN as the lobby does; nSubCopeSN names the random room a stage puts on every other layer.</summary>
    public static HotFixParentSceneManagerBase Fight(int nSN, int nSubCopeSN = 0)
    {
        PublicConst.subcopesn = nSubCopeSN;
        PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(a => a.m_nSN == nSN);
        PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
        HotFixLogicManager.Instance.ChangeToSceneByType(HotFixT_LogicSceneType.E_Fight);
        Singleton<CommandManager>.Instance.VQueueCommand(new Cmd_ChangeToFightScene { bFightScene = true, strSceneName = PublicConst.m_aCurCopeScene.m_strSceneName });
        Assert.True(Until(() => Parent() != null, 5));
        return Parent();
    }

    public static HotFixParentSceneManagerBase Parent()
    {
        HotFixMainGameSceneLogic a = HotFixLogicManager.Instance.m_aCurSceneLogic as HotFixMainGameSceneLogic;
        return MainGameSceneLogic.Instance != null && a != null ? a.m_aParentSceneManagerBase : null;
    }

    static int FreePort()
    {
        TcpListener aListener = new TcpListener(IPAddress.Loopback, 0);
        aListener.Start();
        int nPort = ((IPEndPoint)aListener.LocalEndpoint).Port;
        aListener.Stop();
        return nPort;
    }

    public void Dispose()
    {
        m_aServer.Stop();
    }
}

// Each game mode as its manager's code makes it run: started as the lobby starts a fight, played to its end.
public class ModeTests : IClassFixture<ModeSession>
{
    static string Screen()
    {
        return EngineHost.Dump();
    }

    [Fact]
    public void StageInsertsARandomRoomFromItsListOnLayerThreeWithItsRuleTip()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        Assert.Equal(2, p.nEndLessIndex);
        CopeSceneData aRoom = p.SubCopeSceneData;
        Assert.Contains(aRoom.m_nSN, Singleton<GameRunTimeData>.Instance.m_ltRandomNormalCopeSceneSN);
        Assert.NotEqual(HotFixSceneManagerType.E_Normal, p.m_aMySceneManager.m_eSceneManagerType);
        Assert.True(ModeSession.Until(() => Screen().Contains("RandomRoomTipsName [" + aRoom.m_strShowCopeName + "]"), 5));
        Assert.Contains("RandomRoomTipsDes [" + aRoom.strRuleDes + "]", Screen());
    }

    [Fact]
    public void TimedRoomIsWonBySurvivingItsTimeAndTheStageGoesOn()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, 101);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        HotFixIimitedTimeSceneManagerBase aRoom = Assert.IsType<HotFixIimitedTimeSceneManagerBase>(p.m_aMySceneManager);
        Assert.True(ModeSession.Until(() => Screen().Contains("RandomRoomTipsDes [坚持20秒]"), 5));
        Assert.Contains("Text_Room [限时房间]", Screen());
        Assert.True(ModeSession.Until(() => aRoom.m_bGameEnd, 30));
        Assert.True(aRoom.m_fCurTime <= 0);
        Assert.True(aRoom.bVeictyJieSuan);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData == null && p.nEndLessIndex == 3, 30));
        Assert.Contains("Text_Layer [第4层]", Screen());
    }

    [Fact]
    public void GoldRoomEnemiesDieAtOneHitAndDropGold()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, 102);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        Assert.IsType<HotFixGoldSceneManager>(p.m_aMySceneManager);
        PlayerControl aPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom;
        int nGold = aPlayer.GetCurRunGold();
        Assert.True(ModeSession.Until(() => Singleton<PlayerManager>.Instance.GetEnemyWaveCount() > 0, 10));
        Assert.All(Singleton<PlayerManager>.Instance.m_ltControlBase.FindAll(c => c.bEnemyWave), c => Assert.Equal(1, c.m_aPlayerData.CurMaxHP));
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData == null, 40));
        Assert.True(aPlayer.GetCurRunGold() > nGold);
    }

    [Fact]
    public void TideCopeIsWonAfterItsThreeWaves()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(5);
        Assert.IsType<HotFixMySceneManager>(p.m_aMySceneManager);
        Assert.True(ModeSession.Until(() => Screen().Contains("EndUI"), 120, 2));
        Assert.True(p.m_aMySceneManager.bVeictyJieSuan);
        Assert.Equal(0, Singleton<PlayerManager>.Instance.GetEnemyWaveCount());
    }

    [Fact]
    public void BossLayerOpensTheBossTipThatClosesOnlyAfterItsTime()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1);
        Assert.True(ModeSession.Until(() => Screen().Contains("ShowBossTips"), 240));
        Assert.Equal(4, p.nEndLessIndex);
        Assert.Contains("BOSS name [史莱姆王]", Screen());
        Assert.Equal(0f, Time.timeScale);
        EngineHost.Click("ShowBossTips");
        EngineHost.Step(0.1f);
        Assert.Contains("ShowBossTips", Screen());
        Assert.True(ModeSession.Until(() => !Screen().Contains("ShowBossTips"), 5));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TwoBossRoomSendsOneOfItsBossesEachWaveAndIsWonWhenBothFall()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, 103);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        HotFixTwoBossSceneManager aRoom = Assert.IsType<HotFixTwoBossSceneManager>(p.m_aMySceneManager);
        System.Collections.Generic.HashSet<int> setBoss = new System.Collections.Generic.HashSet<int>();
        Assert.True(ModeSession.Until(() =>
        {
            foreach (ControlBase c in Singleton<PlayerManager>.Instance.m_ltControlBase)
            {
                if (c.nSN == 6003 && !((EnemyControl)c).bIsBoss) setBoss.Add(c.nID);
            }
            return aRoom.m_bGameEnd;
        }, 70));
        Assert.True(aRoom.bVeictyJieSuan);
        Assert.Equal(2, setBoss.Count);
    }

    [Fact]
    public void RandomSkillRoomLendsFiveUnlockedSkillsAndGivesTheOwnOnesBack()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, 104);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        Assert.IsType<HotFixRandomSkillSceneManager>(p.m_aMySceneManager);
        PlayerControl aPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom;
        Assert.True(ModeSession.Until(() => aPlayer.m_ltOldPlayerSkill.Count > 0, 10));
        System.Collections.Generic.List<int> ltOwn = new System.Collections.Generic.List<int>(aPlayer.m_ltOldPlayerSkill);
        System.Collections.Generic.List<int> ltUnLock = Singleton<GameData>.Instance.m_aSaveData.ltUnLoackSkillLv.ConvertAll(a => a.nSN);
        System.Collections.Generic.List<SkillData> ltLent = aPlayer.m_aPlayerData.m_ltSkillData.GetRange(1, aPlayer.m_aPlayerData.m_ltSkillData.Count - 1);
        Assert.Equal(Math.Min(5, ltUnLock.Count), ltLent.Count);
        Assert.All(ltLent, a => Assert.Contains(a.m_nSN, ltUnLock));
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData == null, 60));
        Assert.Equal(ltOwn, aPlayer.m_aPlayerData.m_ltSkillData.GetRange(1, aPlayer.m_aPlayerData.m_ltSkillData.Count - 1).ConvertAll(a => a != null ? a.m_nSN : 0));
    }

    [Fact]
    public void MagicStoneRoomIsWonOnceTheStonesAreGathered()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, 105);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        HotFixMoShiSceneManager aRoom = Assert.IsType<HotFixMoShiSceneManager>(p.m_aMySceneManager);
        Assert.True(ModeSession.Until(() => Screen().Contains("Text_Msg [魔石数量达成。胜利！]"), 40));
        Assert.True(Singleton<PlayerManager>.Instance.PlayerControlCom.nMoShiNum >= 5);
        Assert.True(EngineHost.Click("Btn_Ok"));
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData == null, 10));
        Assert.True(aRoom.bVeictyJieSuan);
    }
}

// The modes a player enters from the lobby, played under the host as a person plays them.
public class ModeLobbyTests
{
    [Fact]
    public void GouFeiEndsWhenItsTimeIsUpWithTheKillRankAndTheServersResult()
    {
        using (Tests.Play p = new Tests.Play())
        {
            string s = p.Run(Tests.Play.FromLobby("click boss_Button", "wait 1", "show", "click Btn_Choice1", "wait 21", "show", "click Btn_Ok", "wait 2", "show"));
            Assert.Contains("Key_GouFeiStart", s);
            Assert.Contains("Btn_Choice3", Tests.Play.Show(s, 0));
            Assert.Matches(@"Text_Msg \[你:[1-9]\d*", Tests.Play.Show(s, 1));
            Assert.Contains("TitleText [本局排名：第1名]", Tests.Play.Show(s, 2));
        }
    }

    [Fact]
    public void BrawlPutsThePickedSkillInAnEmptySlotRefusesTheGodSlotAndEndsWithTheLastOneStanding()
    {
        using (Tests.Play p = new Tests.Play())
        {
            string s = p.Run(Tests.Play.FromLobby("click daluandou_Button", "wait 1", "show", "click SkillButton1", "click MiniSkillButtonShen", "wait 0.2", "show",
                "click aShangzhengBtn", "wait 10", "show"));
            string strPick = Tests.Play.Show(s, 0);
            Assert.Contains("TopText [选择一个普通技能]", strPick);
            Assert.Matches(@"SkillButton1 \(button\)\s+Icon <skill\d+>\s+Name \[\w+\]", strPick);
            Assert.Contains("Text_Tips [普通技能不能放在这里]", Tests.Play.Show(s, 1));
            Assert.Contains("TitleText [大乱斗结束，排名：第1名]", Tests.Play.Show(s, 2));
        }
    }

    [Fact]
    public void BossChallengeRunsItsOwnCopeToTheBossAndTheServerTakesTheResult()
    {
        using (Tests.Play p = new Tests.Play())
        {
            p.m_aServer.OnNewPlayer = a => a.ltChallenge.RemoveAt(0);
            string s = p.Run(Tests.Play.FromLobby("click tiaozhan_Button", "wait 1", "click Challenge_Item/CommonButton_B", "wait 2", "show", "wait 20", "show"));
            System.IO.File.WriteAllText("/tmp/modes-ch.txt", s);
            Assert.Contains("ReachCondition=击败首领", s.Replace("ConditonName=", "ReachCondition="));
            Assert.Contains("ChuanGuanFlag [挑战中]", Tests.Play.Show(s, 0));
            Assert.Contains("EndUI", Tests.Play.Show(s, 1));
        }
    }
}
