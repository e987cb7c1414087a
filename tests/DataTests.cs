/*
 * Checks GameData and related managers against the shipped design tables: sign-in, temples, guide
 * steps, heroes, red points, daily tasks and challenges. Every test reaches its objects through
 * Singleton or HotFixSingleton instances, so state carries over from test to test. The hero and
 * daily-task tests clear their lists before counting, and the challenge test resets the current
 * challenge when it ends.
 */
using System.Collections.Generic;
using HotFix;
using Proto.HotFix;
using Xunit;

// The player and design data: the rules the screens rest on, with the shipped tables.
public class DataTests
{
    [Fact]
    public void SigninDayBecomesClaimableThenClaimed()
    {
        GameData aData = Singleton<GameData>.Instance;
        aData.InitSigninData();
        // InitSigninData should leave one save entry per day of a seven-day cycle, where entry 0
        // is day 1.
        Assert.Equal(7, aData.m_aSaveData.ltSigninSaveData.Count);

        // day 4: days 1 and 2 signed, day 1 already received, day 3 missed, today not signed yet
        aData.UpdateSigninData(4, 0b011, 0b001);
        // Bit 0 of each mask is day 1, which is entry 0. The masks therefore give the four entries
        // the states received, claimable, missed and, for today, none.
        Assert.Equal(SigninSaveData.T_State.GetedRw, aData.m_aSaveData.ltSigninSaveData[0].nState);
        Assert.Equal(SigninSaveData.T_State.CanGetRw, aData.m_aSaveData.ltSigninSaveData[1].nState);
        Assert.Equal(SigninSaveData.T_State.UncanGetRw, aData.m_aSaveData.ltSigninSaveData[2].nState);
        Assert.Equal(SigninSaveData.T_State.None, aData.m_aSaveData.ltSigninSaveData[3].nState);
        // Day 2 is the only day signed but not yet received, so one day can be claimed.
        Assert.Equal(1, aData.GetCanSigninDataNum());

        // The argument is the 1-based day, so day 2 updates entry 1 and leaves nothing to claim.
        aData.UpdateOneSigninData(2);
        Assert.Equal(SigninSaveData.T_State.GetedRw, aData.m_aSaveData.ltSigninSaveData[1].nState);
        Assert.Equal(0, aData.GetCanSigninDataNum());
    }

    [Fact]
    public void TempleLevelIsUpdatedBySnAndCountsWhenPayable()
    {
        GameData aData = Singleton<GameData>.Instance;
        aData.InitTempleSaveData();
        Assert.All(aData.m_aSaveData.ltTempleSaveData, a => Assert.False(a.bUnLock));

        // Setting a level by SN also unlocks that temple and leaves the others alone, so 4001
        // stays at level 0.
        aData.UpdateTempleSaveDataBySNAndLv(4002, 2);
        TempleSaveData aTemple = aData.GetTempleSaveDataBySN(4002);
        Assert.Equal(2, aTemple.nLv);
        Assert.True(aTemple.bUnLock);
        Assert.False(aTemple.bFullLv);
        Assert.Equal(0, aData.GetTempleSaveDataBySN(4001).nLv);

        // The cost list is read at the temple's current level, so entry 2 is the cost of the step
        // up from level 2. Holding one coin less than that gives no temple that can be upgraded,
        // and the added coin makes the cost exactly payable.
        CommonItemClass aNeed = aTemple.aDesignTempleData.ltDivineCoinNum[2];
        aData.UpdateCommoneItem(1, aNeed.sn, (int)aNeed.num - 1);
        Assert.Equal(0, aData.GetCanLvUpShenDian());
        aData.AddItem(aNeed.sn, 1);
        Assert.Equal(1, aData.GetCanLvUpShenDian());

        // A level equal to the cost list's length is the top level. The temple is marked full and
        // stops counting, even though the coins are still held.
        aData.UpdateTempleSaveDataBySNAndLv(4002, aTemple.aDesignTempleData.ltDivineCoinNum.Count);
        Assert.True(aTemple.bFullLv);
        Assert.Equal(0, aData.GetCanLvUpShenDian());
    }

    [Fact]
    public void GuideStepsFromTheServerReachTheSave()
    {
        // Clientags holds the finished guide steps separated by colons. After HotFixGameData reads
        // the message, both the GameData check and the HotFixGameData check below see the same
        // steps.
        InitClientSaveData_S2C aMsg = new InitClientSaveData_S2C();
        aMsg.LtPlayerClientVO.Add(new PlayerClientVO { Id = 2, Clientags = "1:2:5:" });
        HotFixSingleton<HotFixGameData>.Instance.InitByMsg(aMsg);

        Assert.True(Singleton<GameData>.Instance.HavGuideStep(5));
        Assert.True(HotFixSingleton<HotFixGameData>.Instance.HavGuideStep(T_GuideStep.GuideStepSelectSkill));
        // Step 3 is not in the saved list, so it reads as not done.
        Assert.False(Singleton<GameData>.Instance.HavGuideStep(3));
    }

    [Fact]
    public void HeroLevelUpIsLimitedByWorldLevelCardsAndGold()
    {
        GameData aData = Singleton<GameData>.Instance;
        // The shared GameData may still hold heroes from other tests, so the list is cleared and
        // the count depends only on the three heroes added here.
        aData.m_aSaveData.ltHeroSaveData.Clear();
        aData.InitWorldSaveData(1, 0);
        aData.m_aSaveData.nGoldNum = 10000;
        aData.InitHero(101, 1, 100);
        aData.InitHero(102, 1, 0);
        aData.InitHero(103, 3, 100);
        // world level 1 allows heroes up to level 3: 103 is at the cap, 102 lacks cards
        Assert.Equal(1, aData.GetCanUpHeroNum());

        // At world level 2, hero 103 counts as well, while 102 still lacks cards. With the gold
        // set to 0, no hero can level up.
        aData.InitWorldSaveData(2, 0);
        Assert.Equal(2, aData.GetCanUpHeroNum());
        aData.m_aSaveData.nGoldNum = 0;
        Assert.Equal(0, aData.GetCanUpHeroNum());
    }

    [Fact]
    public void RedPointParentsSumTheirChildrenAndCallOnChange()
    {
        RedManager aRed = HotFixSingleton<RedManager>.Instance;
        List<int> ltSeen = new List<int>();
        System.Action<RedPointNode> fun = a => ltSeen.Add(a.pointNum);
        aRed.SetInvoke("Test.red.a", 0);
        aRed.SetInvoke("Test.red.b", 0);
        // Passing true calls the callback at once with the current sum, which gives the first 0.
        aRed.SetRedPointNodeCallBack("Test.red", fun, true);

        aRed.SetInvoke("Test.red.a", 2);
        aRed.SetInvoke("Test.red.b", 1);
        aRed.SetInvoke("Test.red.b", 1);
        aRed.SetInvoke("Test.red.a", 0);
        aRed.RemoveRedPointNodeCallBack("Test.red", fun);
        aRed.SetInvoke("Test.red.b", 0);

        // Trace of the parent's sum: registering gives 0, a=2 gives 2, b=1 gives 3, and b=1 again
        // changes nothing and brings no call. Then a=0 gives 1, and b=0 comes after the callback
        // was removed, so it is not heard.
        Assert.Equal(new List<int> { 0, 2, 3, 1 }, ltSeen);
    }

    [Fact]
    public void TaskStatesFollowTheServerAndOfflineWins()
    {
        GameData aData = Singleton<GameData>.Instance;
        // Cleared first, because the shared save may hold tasks from other tests.
        aData.m_aSaveData.ltDailyTaskSaveData.Clear();
        aData.InitDailyTaskSaveData(3101, 0, TaskStatus.NotComplete);
        aData.InitDailyTaskSaveData(3102, 1, TaskStatus.HadReward);
        aData.InitDailyTaskSaveData(3103, 1, TaskStatus.HadComplete);
        // Of the two finished tasks, only one counts at this point.
        Assert.Equal(1, aData.GetTaskEverydaySucceedNum());

        // a stage won offline completes today's stage-win task (count 1)
        Singleton<TaskManager>.Instance.CheckCopyWin();
        Assert.Equal(2, aData.GetTaskEverydaySucceedNum());

        // The sort keeps 3101 and 3103 ahead of 3102, which was saved as rewarded and comes last
        // in the finished state.
        List<TaskSaveData> lt = Singleton<TaskManager>.Instance.SortTaskTodayData();
        Assert.Equal(new[] { 3101, 3103, 3102 }, lt.ConvertAll(a => a.m_nSN).ToArray());
        Assert.Equal(T_State.E_State_IsFinish, lt[2].eState);
    }

    [Fact]
    public void ChallengeFactorsComeFromTheSavedIds()
    {
        // The challenge is saved with two factor ids and finish condition 9001. The current
        // challenge is chosen by id 77 only after GetChallengeData has read the save.
        Singleton<GameData>.Instance.InitChallengeSaveData(77, T_Quality.Blue, new List<int> { 8001, 8101 }, 9001, T_State.E_State_GoIng);
        ChallengeDataManager aManager = Singleton<ChallengeDataManager>.Instance;
        aManager.GetChallengeData();
        aManager.SetCurChallengeData(77);

        Assert.True(aManager.HasFactorDataTypeKey(T_FactorDataType.E_GoldRate));
        // The factor types found come from the table rows of the saved ids 8001 and 8101, and
        // ForceSkill is in neither row.
        Assert.Equal(5, aManager.GetCurFactorData(T_FactorDataType.T_FactorDataType_Index).fValue);
        Assert.False(aManager.HasFactorDataTypeKey(T_FactorDataType.ForceSkill));
        Assert.Equal(9001, aManager.m_aCurChallengeData.m_aFinishCondition.m_nSN);
        Assert.False(aManager.HasFinishConditionTypeKey(T_ChallengeFinishConditionType.LiulianDaluandouShengli));

        // Reaching the goal marks the run finished, and claiming the reward then moves the saved
        // state to received.
        aManager.ChangeChallengeState(T_State.Challenge_Achieve);
        Assert.True(aManager.m_aCurChallengeData.bRunTimeFinish);
        aManager.GetChallengeReward(77);
        Assert.Equal(T_State.E_State_Received, aManager.GetChallengeDataById(77).eChallengeState);
        // The manager is shared, so leaving a current challenge set would carry it into other
        // tests.
        aManager.m_aCurChallengeData = null;
    }
}
