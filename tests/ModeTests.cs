/*
 * Drives the game's fight modes inside the test process and checks how each one runs to its end.
 * ModeSession starts a GameServer on two free ports, points LOGIN_WEB_URL and PLAYERPREFS_PATH at
 * it and at a fresh temp file, adds the Main component and clicks through to the lobby. ModeTests
 * shares that one session as an xUnit class fixture, so guide steps, save data and run gold carry
 * over from test to test. Each of its tests enters a cope through ModeSession.Fight, directly or
 * through a helper, then polls with Until and checks scene manager types, fields and the
 * EngineHost.Dump text. ModeLobbyTests instead runs scripted command lists through Tests.Play and
 * reads its "show" snapshots by index.
 */
using System;
using System.IO;
using System.Linq;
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
    /// <summary>
    /// One fixed frame of game time; Until turns its seconds budget into a frame count with it, so
    /// 10 seconds is about 300 frames.
    /// </summary>
    const float fStep = 1f / 30f;
    /// <summary>
    /// Lives as long as the fixture and is stopped in Dispose, after every test of the class has
    /// run.
    /// </summary>
    readonly Server.GameServer m_aServer = new Server.GameServer();

    /// <summary>
    /// The order matters: OnNewPlayer is set before Start so the first player the server creates
    /// already gets it, and both environment variables are set before the Main component is added.
    /// </summary>
    public ModeSession()
    {
        // Two separate calls give two ports; the HTTP one goes into the login URL below and the
        // TCP one only to the server.
        int nHttp = Tests.Play.FreePort(), nTcp = Tests.Play.FreePort();
        // a hero strong enough for any random room a stage draws (the two-boss room's time is short)
        m_aServer.OnNewPlayer = a => a.mapHero[a.nSelectHeroSN].Lv = 4;
        // Start takes both ports, so the server is listening before the game is created and tries
        // to log in.
        m_aServer.Start(nHttp, nTcp);
        Environment.SetEnvironmentVariable("LOGIN_WEB_URL", "http://127.0.0.1:" + nHttp + "/user_login/login");
        // A new GUID in the file name gives every session its own prefs file in the temp
        // directory.
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json"));
        new GameObject("Main").AddComponent<Main>();
        // The click is the condition itself, so it is retried every fifth frame for up to 10
        // seconds until the enter button exists and the click lands; the 10 ms sleep gives the
        // login replies time to arrive.
        Assert.True(Until(() => EngineHost.Click("Text_EnterBtn"), 10, 10));
        // No test starts until the lobby UI shows in the dump.
        Assert.True(Until(() => EngineHost.Dump().Contains("UI_HotFix_Lobby"), 10, 10));
    }

    /// <summary>
    /// Steps frames (game time) until the condition holds; false when the time runs out first. Each frame waits
    /// nSleepMs for the network (the server's replies come on their own threads).
    /// </summary>
    public static bool Until(Func<bool> aDone, float fSeconds, int nSleepMs = 5)
    {
        // The budget becomes a frame count, e.g. 2 seconds gives frames 0 to 59. A budget of 0 or
        // less runs no frames and only the final check below.
        for (int i = 0; i * fStep < fSeconds; i++)
        {
            EngineHost.Step(fStep);
            Thread.Sleep(nSleepMs);
            // The condition runs after the step, and only on the first frame and every fifth one
            // after it. A condition with side effects, such as a click or SetPos, therefore acts
            // about six times a game second, which gives 12 checks in a 2-second budget.
            if (i % 5 == 0 && aDone())
            {
                return true;
            }
        }
        // One last check after the loop, so changes made in the final frames still count.
        return aDone();
    }

    /// <summary>
    /// Back to the lobby, then the cope nSN is started from it as its buttons start a cope; nSubCopeSN names the
    /// random room a stage then puts on every other layer.
    /// </summary>
    public static HotFixParentSceneManagerBase Fight(int nSN, int nSubCopeSN = 0)
    {
        // Switching to the lobby first lets every fight start the same way, wherever the previous
        // test left the game.
        HotFixLogicManager.Instance.ChangeToSceneByType(HotFixT_LogicSceneType.E_Lobby);
        HotFixLobbySceneLogic aLobby = HotFixLogicManager.Instance.m_aCurSceneLogic as HotFixLobbySceneLogic;
        // The lobby UI may take a few frames to appear after the scene change, and StartGameEvent
        // below needs it.
        Assert.True(Until(() => aLobby.m_aLobbyUI != null, 2));
        // Set before the fight starts; the default 0 is passed on as it is.
        PublicConst.subcopesn = nSubCopeSN;
        // Find gives null for an SN that is not in the list, and the next line then throws a
        // NullReferenceException.
        PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(a => a.m_nSN == nSN);
        PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
        // Starts the fight through the same lobby UI method its buttons call.
        aLobby.m_aLobbyUI.StartGameEvent();
        // Returns only once Parent sees the main game scene, or fails the test after 5 seconds.
        Assert.True(Until(() => Parent() != null, 5));
        return Parent();
    }

    /// <summary>
    /// Gives null unless the current scene logic is the main game logic and
    /// MainGameSceneLogic.Instance is set. Fight and the tests rely on that null while a scene is
    /// still loading.
    /// </summary>
    public static HotFixParentSceneManagerBase Parent()
    {
        HotFixMainGameSceneLogic a = HotFixLogicManager.Instance.m_aCurSceneLogic as HotFixMainGameSceneLogic;
        return MainGameSceneLogic.Instance != null && a != null ? a.m_aParentSceneManagerBase : null;
    }

    /// <summary>
    /// Stopping the server is the only cleanup; the prefs file and the game objects stay in place.
    /// </summary>
    public void Dispose()
    {
        m_aServer.Stop();
    }
}

// Each game mode as its manager's code makes it run: started as the lobby starts a fight, played to its end.
public class ModeTests : IClassFixture<ModeSession>
{
    /// <summary>
    /// A short name for the full dump, which the tests search for UI names and their texts.
    /// </summary>
    static string Screen()
    {
        return EngineHost.Dump();
    }

    [Fact]
    public void GuideFightHasNoRandomRoomTheNextStageGetsOneFromLayerThreeWithItsRuleTip()
    {
        // the first fight of the guide, whichever test fought first in this session
        HotFixSingleton<HotFixGameData>.Instance.RemoveGuideStep(T_GuideStep.Fight);
        // With the guide step removed just above, this fight counts as the guide's first fight.
        HotFixParentSceneManagerBase p = ModeSession.Fight(1);
        bool bRoom = false;
        // The |= keeps a true once a room has been seen, even if SubCopeSceneData is null again by
        // the time EndUI shows; polling ends at the end screen.
        Assert.True(ModeSession.Until(() => (bRoom |= p.SubCopeSceneData != null) || Screen().Contains("EndUI"), 120));
        Assert.False(bRoom);
        // After that fight the guide no longer counts it as the first fight, so the next fight is
        // a normal stage.
        Assert.False(MyTools.bGuideFirstFight());

        p = ModeSession.Fight(1);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        // The room appears on a layer index from 2 to 6 inclusive.
        Assert.InRange(p.nEndLessIndex, 2, 6);
        CopeSceneData aRoom = p.SubCopeSceneData;
        Assert.Contains(aRoom.m_nSN, Singleton<GameRunTimeData>.Instance.m_ltRandomNormalCopeSceneSN);
        // A room swaps the plain scene manager for its own, so the type is no longer E_Normal.
        Assert.NotEqual(HotFixSceneManagerType.E_Normal, p.m_aMySceneManager.m_eSceneManagerType);
        Assert.True(ModeSession.Until(() => Screen().Contains("RandomRoomTipsName [" + aRoom.m_strShowCopeName + "]"), 5));
        // Split('{')[0] keeps only the text before the first brace, so a rule description with
        // placeholders is matched on its fixed leading part.
        Assert.Contains("RandomRoomTipsDes [" + aRoom.strRuleDes.Split('{')[0], Screen());
    }

    [Fact]
    public void TimedRoomIsWonBySurvivingItsTimeAndTheStageGoesOn()
    {
        // 101 is passed as nSubCopeSN, so the room the stage draws is this one.
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, 101);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        HotFixIimitedTimeSceneManagerBase aRoom = Assert.IsType<HotFixIimitedTimeSceneManagerBase>(p.m_aMySceneManager);
        Assert.True(ModeSession.Until(() => Screen().Contains("RandomRoomTipsDes [坚持20秒]"), 5));
        Assert.Contains("Text_Room [限时房间]", Screen());
        // m_bGameEnd is given 30 seconds of game time.
        Assert.True(ModeSession.Until(() => aRoom.m_bGameEnd, 30));
        // Together with the next line, the win came from the clock running out and not from a
        // loss.
        Assert.True(aRoom.m_fCurTime <= 0);
        Assert.True(aRoom.bVeictyJieSuan);
        // Once the room is done, the stage moves on to layer index 3, shown to the player as layer
        // 4 in the check after this one.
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
        // Taken before the room's enemies appear, so the check at the end only counts gold won in
        // this room.
        int nGold = aPlayer.GetCurRunGold();
        Assert.True(ModeSession.Until(() => Singleton<PlayerManager>.Instance.GetEnemyWaveCount() > 0, 10));
        // Checks every enemy that belongs to a wave, not just the first one found.
        Assert.All(Singleton<PlayerManager>.Instance.m_ltControlBase.FindAll(c => c.bEnemyWave), c => Assert.Equal(1, c.m_aPlayerData.CurMaxHP));
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData == null, 40));
        // Strictly more gold than before the room.
        Assert.True(aPlayer.GetCurRunGold() > nGold);
    }

    [Fact]
    public void TideCopeIsWonAfterItsThreeWaves()
    {
        // Cope 5 has no random room, so the plain scene manager runs it.
        HotFixParentSceneManagerBase p = ModeSession.Fight(5);
        Assert.IsType<HotFixMySceneManager>(p.m_aMySceneManager);
        // an enemy the scene itself spawns by its prefab joins the wave
        PlayerManager aPM = Singleton<PlayerManager>.Instance;
        Assert.True(ModeSession.Until(() => aPM.GetEnemyWaveCount() > 0, 10));
        int nWave = aPM.GetEnemyWaveCount();
        Vector3 vPos = aPM.m_ltControlBase.Find(c => c.bEnemyWave).transform.position;
        // The spawn command is handled at once, so the count below rises by exactly one without a
        // frame being stepped.
        Singleton<CommandManager>.Instance.VTriggerCommand(new Cmd_SpawnSceneEnemy { strPath = "Assets/Data/Battle/Enemy.prefab", vPos = vPos, nWaveCount = 1 });
        Assert.Equal(nWave + 1, aPM.GetEnemyWaveCount());
        // A 2 ms sleep per frame keeps this long fight fast.
        Assert.True(ModeSession.Until(() => Screen().Contains("EndUI"), 120, 2));
        Assert.True(p.m_aMySceneManager.bVeictyJieSuan);
        // The win leaves no wave enemy alive, the spawned one included.
        Assert.Equal(0, Singleton<PlayerManager>.Instance.GetEnemyWaveCount());
    }

    [Fact]
    public void BossLayerOpensTheBossTipThatClosesOnlyAfterItsTime()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1);
        // a room lost on the way tells its penalty, which the player acknowledges
        Assert.True(ModeSession.Until(() =>
        {
            // Clicking each poll acknowledges any penalty message; Click on a missing button is
            // ignored here.
            EngineHost.Click("MessageBox/Btn_Ok");
            return Screen().Contains("ShowBossTips");
        }, 240));
        Assert.Equal(4, p.nEndLessIndex);
        Assert.Contains("BOSS name [史莱姆王]", Screen());
        // The boss tip pauses the game clock while it is open.
        Assert.Equal(0f, Time.timeScale);
        EngineHost.Click("ShowBossTips");
        EngineHost.Step(0.1f);
        // A click 0.1 seconds after opening does not close the tip.
        Assert.Contains("ShowBossTips", Screen());
        // Closed within 5 seconds, and the game clock runs again.
        Assert.True(ModeSession.Until(() => !Screen().Contains("ShowBossTips"), 5));
        Assert.Equal(1f, Time.timeScale);

        // the boss falls and leaves its portal; the player walks round a wall that stands straight between them
        Assert.True(ModeSession.Until(() => GameObject.Find("Portal") != null, 60));
        // The wall and the player's spot are both placed from this position, cast to whole cells.
        Vector3 vPortal = GameObject.Find("Portal").transform.position;
        MapManager aMap = Singleton<MapManager>.Instance;
        // The wall goes on the side facing the map's centre: with a width of 20 and the portal at
        // x 5, nSide is 1, the wall stands at column 7 over rows y-2 to y+2, and the player is put
        // at x 9.5.
        int nSide = vPortal.x < aMap.nWidth / 2 ? 1 : -1;
        // The loop skips the border cells (x 0 and nWidth-1, y 0 and nHeight-1) and clears every
        // inner cell except the five wall cells.
        for (int x = 1; x < aMap.nWidth - 1; x++)
            for (int y = 1; y < aMap.nHeight - 1; y++)
                aMap.m_arrGrid[x, y] = x == (int)vPortal.x + 2 * nSide && Math.Abs(y - (int)vPortal.y) <= 2 ? 1 : 0;
        // Called once the whole grid has been rewritten.
        aMap.SaveSDF();
        Singleton<PlayerManager>.Instance.PlayerControlCom.SetPos(new Vector3(vPortal.x + 4.5f * nSide, vPortal.y, 0));
        // Index 5 is reached only after the player has walked round the wall into the portal.
        Assert.True(ModeSession.Until(() => p.nEndLessIndex == 5, 30));
    }

    [Fact]
    public void TwoBossRoomSendsOneOfItsBossesEachWaveAndIsWonWhenBothFall()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, 103);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        HotFixTwoBossSceneManager aRoom = Assert.IsType<HotFixTwoBossSceneManager>(p.m_aMySceneManager);
        // A live reference to the dictionary, so the final check reads the count as it is after
        // the fight.
        System.Collections.Generic.Dictionary<int, int> mapKill = Singleton<PlayerManager>.Instance.PlayerControlCom.m_mapKillEnemy;
        int nKilled;
        // TryGetValue leaves nKilled at 0 when 6003 has no kills yet.
        mapKill.TryGetValue(6003, out nKilled);
        Assert.True(ModeSession.Until(() => Singleton<PlayerManager>.Instance.m_ltControlBase.Exists(c => c.nSN == 6003), 10));
        // The first 6003 that appears is not flagged as a boss.
        Assert.False(((EnemyControl)Singleton<PlayerManager>.Instance.m_ltControlBase.Find(c => c.nSN == 6003)).bIsBoss);
        Assert.True(ModeSession.Until(() => aRoom.bVeictyJieSuan || aRoom.bDefeatedJieSuan, 70));
        Assert.True(aRoom.bVeictyJieSuan);
        // Exactly two more 6003 kills were counted, one for each boss.
        Assert.Equal(nKilled + 2, mapKill[6003]);
    }

    [Fact]
    public void RandomSkillRoomLendsFiveUnlockedSkillsAndGivesTheOwnOnesBack()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, 104);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        Assert.IsType<HotFixRandomSkillSceneManager>(p.m_aMySceneManager);
        PlayerControl aPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom;
        Assert.True(ModeSession.Until(() => aPlayer.m_ltOldPlayerSkill.Count > 0, 10));
        // Copied, because the player's list may change while skills are lent.
        System.Collections.Generic.List<int> ltOwn = new System.Collections.Generic.List<int>(aPlayer.m_ltOldPlayerSkill);
        System.Collections.Generic.List<int> ltUnLock = Singleton<GameData>.Instance.m_aSaveData.ltUnLoackSkillLv.ConvertAll(a => a.nSN);
        // Slot 0 is left out; only slots 1 to the end hold lent skills.
        System.Collections.Generic.List<SkillData> ltLent = aPlayer.m_aPlayerData.m_ltSkillData.GetRange(1, aPlayer.m_aPlayerData.m_ltSkillData.Count - 1);
        // At most five skills are lent: with 3 unlocked skills, 3 are expected.
        Assert.Equal(Math.Min(5, ltUnLock.Count), ltLent.Count);
        Assert.All(ltLent, a => Assert.Contains(a.m_nSN, ltUnLock));
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData == null, 60));
        // Empty slots map to 0 before the lists are compared, so the player's own layout has to
        // come back in order.
        Assert.Equal(ltOwn, aPlayer.m_aPlayerData.m_ltSkillData.GetRange(1, aPlayer.m_aPlayerData.m_ltSkillData.Count - 1).ConvertAll(a => a != null ? a.m_nSN : 0));
    }

    [Fact]
    public void ZoneRoomIsWonEarlyByHoldingTheCentre()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, 106);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        HotFixIimitedTimeDouqiSceneManager aRoom = Assert.IsType<HotFixIimitedTimeDouqiSceneManager>(p.m_aMySceneManager);
        // Waits until the room's clock has started counting down below 40.
        Assert.True(ModeSession.Until(() => aRoom.m_fCurTime < 40, 10));
        Transform aCentre = GameObject.Find("CenterBox").transform;
        Assert.True(ModeSession.Until(() =>
        {
            // The player is put back on the centre every poll, so the zone stays held however the
            // fight moves them.
            Singleton<PlayerManager>.Instance.PlayerControlCom.SetPos(aCentre.position);
            return aRoom.bVeictyJieSuan;
        }, 10));
        // The zone's own timer ran out while the room clock still had more than 30 left, which
        // makes it an early win.
        Assert.True(aRoom.m_fSpTime <= 0);
        Assert.True(aRoom.m_fCurTime > 30);
    }

    [Fact]
    public void ResourceRoomLaysOutItsGoldAndIsLeftByTalkingInTheCentre()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, 107);
        // gold the earlier layers dropped and the player left behind lies on in the room
        var ltEarlier = new System.Collections.Generic.List<ItemBase>();
        // Until the room starts, the list is refilled with every item on the ground, so the last
        // snapshot is taken just before the room lays out its gold.
        Assert.True(ModeSession.Until(() =>
        {
            if (p.SubCopeSceneData == null)
            {
                ltEarlier.Clear();
                foreach (var lt in Singleton<PlayerManager>.Instance.m_amapItemBase.Values) ltEarlier.AddRange(lt);
            }
            return p.SubCopeSceneData != null;
        }, 120));
        HotFixZiYuanSceneManager aRoom = Assert.IsType<HotFixZiYuanSceneManager>(p.m_aMySceneManager);
        PlayerControl aPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom;
        // the room's eight gold in four piles; the double-gold event doubles each pile, which then falls in pieces
        var ltRoomGold = Singleton<PlayerManager>.Instance.m_amapItemBase[aPlayer.nID].FindAll(a => a.m_eItemType == T_GameItemType.Gold && !ltEarlier.Contains(a));
        // 8 gold, or 16 when the double-gold event is running.
        int nGold = Singleton<RandomEventManager>.Instance.HasKey(T_Globe_Event.GoldDouble) ? 16 : 8;
        Assert.Equal(nGold, ltRoomGold.ConvertAll(a => a.nItemNum).Sum());
        // At least four items, because doubled piles may fall in more pieces.
        Assert.True(ltRoomGold.Count >= 4);
        // The room has no wave enemies.
        Assert.Equal(0, Singleton<PlayerManager>.Instance.GetEnemyWaveCount());
        Assert.True(ModeSession.Until(() => Screen().Contains("Btn_Talk"), 60));
        Assert.True(EngineHost.Click("Btn_Talk"));
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData == null, 5));
        Assert.True(aRoom.bVeictyJieSuan);
    }

    // The rooms that put a stand-in hero in the player's place: the player's own hero comes back when the room ends,
    // won by its rule or lost with the room's penalty told in a message.
    static void ReplacedHeroRoom(int nSN, Type aManager, int nHp)
    {
        // Each room SN is passed as nSubCopeSN, so the stage draws that room.
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, nSN);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        // Any room derived from HotFixReplacePlayerManager passes here; the next line then
        // requires the exact type.
        HotFixReplacePlayerManager aRoom = Assert.IsAssignableFrom<HotFixReplacePlayerManager>(p.m_aMySceneManager);
        Assert.IsType(aManager, aRoom);
        // Kept so the end of the room can be checked to hand back this same instance.
        PlayerControl aOwn = Singleton<PlayerManager>.Instance.PlayerControlCom;
        Assert.True(ModeSession.Until(() => Singleton<PlayerManager>.Instance.PlayerControlCom != aOwn, 10));
        Assert.Equal(nHp, Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.CurMaxHP);
        Assert.True(ModeSession.Until(() => aRoom.bVeictyJieSuan || aRoom.bDefeatedJieSuan, 70));
        // Only a lost room shows the penalty message, which has to be acknowledged before the
        // stage goes on.
        if (aRoom.bDefeatedJieSuan)
        {
            Assert.True(ModeSession.Until(() => Screen().Contains("Text_Msg [失败的代价：攻击-10]"), 3));
            Assert.True(EngineHost.Click("Btn_Ok"));
        }
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData == null, 10));
        // The same object as before the room, not an equal copy.
        Assert.Same(aOwn, Singleton<PlayerManager>.Instance.PlayerControlCom);
    }

    [Fact]
    public void DodgeRoomGivesAThreeHpStandInAndGivesTheHeroBack()
    {
        ReplacedHeroRoom(108, typeof(HotFixShanBiSceneManager), 3);
    }

    [Fact]
    public void DeathGodRoomGivesAThreeHpStandInAndGivesTheHeroBack()
    {
        ReplacedHeroRoom(109, typeof(HotFixSiShenSceneManager), 3);
    }

    [Fact]
    public void SwordsmanRoomIsDecidedByWhichSideFallsFirst()
    {
        // the swordsmen's skill steps up every interval: five skills in a row from the configured one
        int nFirst = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltShenJianShouSkill[0];
        // The five consecutive SNs from the configured first one must all have skill data.
        for (int i = 0; i < 5; i++) Assert.NotNull(Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nFirst + i));
        ReplacedHeroRoom(110, typeof(HotFixShenjianshouSceneManager), 1);
    }

    // A shop room played by hand: its rule tip is closed, then the player walks onto a ware and talks to buy it.
    static PlayerControl ShopRoom(int nSN, Type aManager, out HotFixParentSceneManagerBase p)
    {
        // pp is needed because the lambda below can't capture an out parameter.
        HotFixParentSceneManagerBase pp = p = ModeSession.Fight(1, nSN);
        Assert.True(ModeSession.Until(() => pp.SubCopeSceneData != null, 120));
        Assert.IsType(aManager, p.m_aMySceneManager);
        PlayerControl aPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom;
        // With auto control off, the player stays where the test puts them; the shop tests turn it
        // back on at their end, once every check before it has passed.
        aPlayer.bUseAuto = false;
        // the tip can be closed after a moment, and the room starts then; the player comes with 20 gold picked up
        Assert.True(ModeSession.Until(() => EngineHost.Click("RandomRoomTips") && !Screen().Contains("RandomRoomTipsName"), 3));
        Assert.Equal(1f, Time.timeScale);
        // The 20 gold the shop tests spend from.
        aPlayer.AddItemByOtherControl(ItemBase.GoldSN, 20);
        return aPlayer;
    }

    static void Talk(PlayerControl aPlayer, Vector3 vPos)
    {
        // Moving the player to a fixed point for a few frames first means each call arrives at
        // vPos from elsewhere, even when the player was already standing there.
        aPlayer.SetPos(new Vector3(10, 7, 2));
        // A condition that is always false just steps frames for the given time.
        ModeSession.Until(() => false, 0.2f);
        aPlayer.SetPos(vPos);
        Assert.True(ModeSession.Until(() => Screen().Contains("Btn_Talk"), 2));
        Assert.True(EngineHost.Click("Btn_Talk"));
        // Gives the talk's effect a few frames to show before the caller checks it.
        ModeSession.Until(() => false, 0.3f);
    }

    [Fact]
    public void ShopRoomSellsForRunGoldRefusesWhatCostsTooMuchAndIsLeftAtTheCentre()
    {
        HotFixParentSceneManagerBase p;
        PlayerControl aPlayer = ShopRoom(111, typeof(HotFixShopSceneManager), out p);
        int nGold = aPlayer.GetCurRunGold();
        Talk(aPlayer, GameObject.Find("ShopPos2").transform.position);
        // ShopPos2's ware costs more than the gold held, so it is refused and the gold stays the
        // same.
        Assert.Contains("Text_Tips [金币不足]", Screen());
        Assert.Equal(nGold, aPlayer.GetCurRunGold());
        Talk(aPlayer, GameObject.Find("ShopPos1").transform.position);
        // ShopPos1's ware costs 5, and the item shows in the player's item data after the next
        // line.
        Assert.Equal(nGold - 5, aPlayer.GetCurRunGold());
        Assert.True(aPlayer.m_amapItemData.ContainsKey(7040001));
        Talk(aPlayer, GameObject.Find("CenterBox").transform.position);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData == null, 5));
        aPlayer.bUseAuto = true;
    }

    [Fact]
    public void SummonShopSellsOneSummonThenClearsItsWares()
    {
        HotFixParentSceneManagerBase p;
        PlayerControl aPlayer = ShopRoom(112, typeof(HotFixSummonShopSceneManager), out p);
        // FindNearest's result is cast with as, so a position whose nearest trigger is not a
        // summon item gives null, and the next line fails on it.
        SceneSummonItemCom[] arrWare = Array.ConvertAll(new[] { "ShopPos1", "ShopPos2", "ShopPos3" }, n => TriggerCom.FindNearest(GameObject.Find(n).transform.position) as SceneSummonItemCom);
        Assert.All(arrWare, a => Assert.NotNull(a));
        int nGold = aPlayer.GetCurRunGold();
        // Array.Find gives null when no ware costs 5, and the call then throws.
        Talk(aPlayer, Array.Find(arrWare, a => a.nPrice == 5).transform.position);
        Assert.Equal(nGold - 5, aPlayer.GetCurRunGold());
        // After one purchase, no shop position has a summon ware left as its nearest trigger.
        Assert.All(new[] { "ShopPos1", "ShopPos2", "ShopPos3" }, n => Assert.IsNotType<SceneSummonItemCom>(TriggerCom.FindNearest(GameObject.Find(n).transform.position)));
        Talk(aPlayer, GameObject.Find("CenterBox").transform.position);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData == null, 5));
        aPlayer.bUseAuto = true;
    }

    [Fact]
    public void MirrorRoomSendsTheHerosHalfStrengthMirrorAsItsBoss()
    {
        // the mirror is caught as it is spawned (the hero may fell it between two looks)
        EnemyControl aMirror = null;
        // Registered before the fight so the mirror is recorded when it spawns, even if the hero
        // kills it between polls.
        CommandListenerDeleagate aOnSpawn = cmd =>
        {
            EnemyControl c = Singleton<PlayerManager>.Instance.GetControlBaseByID(((Cmd_ControllSpawn)cmd).nID) as EnemyControl;
            if (c != null && c.nSN == PublicConst.MirrorHeroSN) aMirror = c;
        };
        // The listener is removed after the room ends.
        Singleton<CommandManager>.Instance.VAddListener(aOnSpawn, CommandType.ControllSpawn);
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, 113);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        HotFixMirrorSceneManager aRoom = Assert.IsType<HotFixMirrorSceneManager>(p.m_aMySceneManager);
        PlayerControl aPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom;
        // once the mirror falls the player walks into the portal it leaves
        Assert.True(ModeSession.Until(() =>
        {
            // Each poll puts the player on the portal as soon as it exists.
            GameObject aPortal = GameObject.Find("Portal");
            if (aPortal != null) aPlayer.SetPos(aPortal.transform.position);
            return p.SubCopeSceneData == null;
        }, 70));
        Singleton<CommandManager>.Instance.VRemoveListener(aOnSpawn, CommandType.ControllSpawn);
        Assert.True(aRoom.bVeictyJieSuan);
        Assert.True(aMirror.bIsBoss);
        // Compares the base max HP the player has after the room with the mirror's, halved.
        Assert.Equal(aPlayer.m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxHP] / 2, aMirror.m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxHP]);
    }

    [Fact]
    public void BossHuntIsWonByItsOneBossAndMovesTheHuntToTheNextBoss()
    {
        // Read before the fight; aSave is read again after the win for the counters below.
        BossSceneSaveData aSave = Singleton<GameData>.Instance.GetBossDataByType(0);
        int nIndex = aSave.nCurIndex, nVictory = aSave.nVictory;
        HotFixParentSceneManagerBase p = ModeSession.Fight(6);
        Assert.IsType<HotFixBossSceneManager>(p.m_aMySceneManager);
        Assert.True(ModeSession.Until(() => Singleton<PlayerManager>.Instance.m_ltControlBase.Exists(c => c.nSN == 6003), 10));
        // The boss is the only EnemyControl in the scene.
        Assert.Single(Singleton<PlayerManager>.Instance.m_ltControlBase.FindAll(c => c is EnemyControl));
        Assert.True(ModeSession.Until(() => Screen().Contains("Text_Msg [首领已被打倒，下一个首领更强]"), 60));
        // A win moves the hunt's index on by one and adds one victory.
        Assert.Equal(nIndex + 1, aSave.nCurIndex);
        Assert.Equal(nVictory + 1, aSave.nVictory);
        Assert.True(EngineHost.Click("Btn_Ok"));
        Assert.True(ModeSession.Until(() => Screen().Contains("EndUI"), 5));
    }

    [Fact]
    public void EndlessCopeGoesOnPastItsLayersUntilThePlayerGivesUp()
    {
        // past the guide's first fight (giving up is refused in it)
        HotFixSingleton<HotFixGameData>.Instance.AddGuideStep(T_GuideStep.Fight);
        // With the guide step added just above, the menu's give-up button is allowed in this
        // fight.
        HotFixParentSceneManagerBase p = ModeSession.Fight(8);
        Assert.IsType<HotFixRealWujinSceneManager>(p.m_aMySceneManager);
        // Zero sleep per frame keeps up to 300 seconds of game time fast.
        Assert.True(ModeSession.Until(() => p.nEndLessIndex >= 7, 300, 0));
        Assert.True(EngineHost.Click("Btn_Menu"));
        // The give-up button is clicked again every fifth frame until the menu has opened and the
        // click lands.
        Assert.True(ModeSession.Until(() => EngineHost.Click("SheZhi_ButtonGameOver"), 2));
        Assert.True(ModeSession.Until(() => Screen().Contains("EndUI"), 5));
        // Giving up sets PublicConst.bTiaolou.
        Assert.True(PublicConst.bTiaolou);
    }

    [Fact]
    public void TowerDefenceOffersBuffsAndSkillsThenAHeroAndIsWonAfterItsLastWave()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(9);
        Assert.IsType<HotFixTaFangSceneManager>(p.m_aMySceneManager);
        PlayerControl aPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom;
        // Waits for the first offer of three choices, shown at scene data index 1.
        Assert.True(ModeSession.Until(() => p.nSceneDataIndex == 1 && Screen().Contains("Btn_Choice3"), 120));
        Assert.True(EngineHost.Click("Btn_Choice2"));
        // The second offer, at index 2, is the heroes.
        Assert.True(ModeSession.Until(() => p.nSceneDataIndex == 2 && Screen().Contains("Btn_Choice3"), 120));
        string strHero = Screen();
        Assert.Contains("Text [法师]", strHero);
        Assert.Contains("Text [游侠]", strHero);
        Assert.True(EngineHost.Click("Btn_Choice1"));
        // Choosing the first hero adds exactly one AI player control.
        Assert.Single(Singleton<PlayerManager>.Instance.m_ltAIPlayerControl);
        Assert.True(ModeSession.Until(() => Screen().Contains("EndUI"), 120));
        // The tally of stones must equal three times TaFangAddMoShi.
        Assert.Equal(3 * Singleton<GameRunTimeData>.Instance.m_aConfigData.TaFangAddMoShi, aPlayer.nMoShiNum);
    }

    [Fact]
    public void MagicStoneRoomIsWonOnceTheStonesAreGathered()
    {
        HotFixParentSceneManagerBase p = ModeSession.Fight(1, 105);
        Assert.True(ModeSession.Until(() => p.SubCopeSceneData != null, 120));
        HotFixMoShiSceneManager aRoom = Assert.IsType<HotFixMoShiSceneManager>(p.m_aMySceneManager);
        Assert.True(ModeSession.Until(() => Screen().Contains("Text_Msg [魔石数量达成。胜利！]"), 80));
        // The player holds at least 5 stones when the win message shows.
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
        // Each test has its own Tests.Play with its own server; Show(s, n) reads the nth "show"
        // snapshot in script order.
        using (Tests.Play p = new Tests.Play())
        {
            // giving up is refused in the player's first fight (the guide's); the menu pauses the clock
            string s = p.Run(Tests.Play.FromLobby("click boss_Button", "wait 1", "show", "click Btn_Choice1", "wait 1",
                "click Btn_Menu", "wait 0.5", "click SheZhi_ButtonGameOver", "wait 0.5", "show", "click Btn_Ok", "click MainMenu_ButtonBack",
                "wait 20", "show", "click Btn_Ok", "wait 2", "show"));
            // The log says the mode started, before any snapshot is read.
            Assert.Contains("Key_GouFeiStart", s);
            Assert.Contains("Btn_Choice3", Tests.Play.Show(s, 0));
            Assert.Contains("Text_Msg [新手引导战斗中不能放弃]", Tests.Play.Show(s, 1));
            // The pattern requires a positive number with no leading zero.
            Assert.Matches(@"Text_Msg \[你:[1-9]\d*", Tests.Play.Show(s, 2));
            Assert.Contains("TitleText [本局排名：第1名]", Tests.Play.Show(s, 3));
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
            // The first slot shows a skill icon and a name once the skill is picked.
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
            // The new player's first challenge is removed before the run, so the first
            // Challenge_Item in the lobby belongs to the next one.
            p.m_aServer.OnNewPlayer = a => a.ltChallenge.RemoveAt(0);
            string s = p.Run(Tests.Play.FromLobby("click tiaozhan_Button", "wait 1", "click Challenge_Item/CommonButton_B", "wait 2", "show",
                "click JuNeiChallenge_ButtonQueRen", "wait 40", "show"));
            // The run's output names the challenge's condition.
            Assert.Contains("ConditonName=击败首领", s);
            string strStart = Tests.Play.Show(s, 0);
            Assert.Contains("ChuanGuanFlag [挑战中]", strStart);
            Assert.Contains("JuNeiChallenge_ImageTitle <kuang2>", strStart);
            string strEnd = Tests.Play.Show(s, 1);
            // The in-fight challenge UI has closed by the end.
            Assert.DoesNotContain("HotFix_UI_JuNeiTiaoZhan", strEnd);
            Assert.Contains("Other_Title [挑战奖励 x1.2]", strEnd);
        }
    }

    [Fact]
    public void TimedChallengeIsWonBySurvivingItsTimeThenItsChestIsClaimedOnce()
    {
        using (Tests.Play p = new Tests.Play())
        {
            string s = p.Run(Tests.Play.FromLobby("click tiaozhan_Button", "wait 1", "click Challenge_Item[3]/CommonButton_B", "wait 2",
                "click JuNeiChallenge_ButtonQueRen", "wait 37", "show", "click Reward_ButtonBack", "wait 4", "show",
                "click tiaozhan_Button", "wait 1", "show", "click Challenge_Item[3]/BaoXiangButton", "wait 1", "show",
                "click Reward_ButtonBack", "click Challenge_Item[3]/BaoXiangButton", "wait 0.5", "show"));
            // won by the timed room's rule, then the result goes to the server, which takes the win as the condition met
            Assert.Contains("Key_SpecialRoomWin SpecialRoomSn=101", s);
            // The server log gives the challenge won.
            Assert.Contains("Key_ChallengeWin ID=4", s);
            Assert.Contains("Other_Title [挑战奖励 x2]", Tests.Play.Show(s, 0));
            // back in the lobby, its guide (left open when the fight began) points at the new lobby's buttons
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(Tests.Play.Show(s, 1), "UI_HotFix_Lobby"));
            Assert.DoesNotContain("Exception", s);
            // its chest: 20 diamonds times the quality's rate, once
            Assert.Contains("Text [已完成]", Tests.Play.Show(s, 2));
            string strClaim = Tests.Play.Show(s, 3);
            // The chest's reward count.
            Assert.Contains("ShuijinNumText [140]", strClaim);
            Assert.Matches(@"Item_Num \[40\]", strClaim);
            // A second click on the chest only reports that it has been claimed.
            Assert.Contains("Text_Msg [奖励已领取]", Tests.Play.Show(s, 4));
        }
    }
}
