/*
 * Plays the lobby's task, sign-in, drifting-bottle, temple and guide screens from scripts and
 * checks the text dumps they leave. Each run's output is split at "> show", so arrShow[n] holds
 * what the n-th show step printed up to the next show, and arrShow[0] is everything before the
 * first show. Part cuts a named stretch out of one dump, so an assertion only sees the element it
 * is about.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class LobbyTaskSigninBottleTempleGuideTests
    {
        // the part of a dump from the line naming strFrom to the line naming strTo
        static string Part(string strOut, string strFrom, string strTo)
        {
            // The slice starts at the first strFrom and ends just before the first strTo after it.
            // If either marker is missing, IndexOf or Substring throws, which fails the test
            // instead of matching against a wrong stretch.
            int nFrom = strOut.IndexOf(strFrom);
            return strOut.Substring(nFrom, strOut.IndexOf(strTo, nFrom) - nFrom);
        }

        /// <summary>
        /// The shows follow in order: the task screen, the stage screen that a daily jump opens,
        /// the daily list after a claim, and the main task list.
        /// </summary>
        [Fact]
        public void TasksClaimDailyAndMainTheNextMainShowsAndJumpsOpenTheirScreens()
        {
            using (Play p = new Play())
            {
                // Concat puts the Give step between the two level-ups of the same skill card, so
                // the second level-up has its cards.
                string s = p.Run(Play.FromLobby(new[] {
                    // a picked bottle and two fireball level-ups (the second with cards from the GM panel)
                    "click piaoliuping_Button", "wait 0.5", "click Beach_Group/DriftingBottle/Image", "wait 0.5",
                    "click Reward_ButtonBack", "click CommonBack",
                    "click bottombg_skill/Button", "wait 0.5", "click SkillCard_Item_3", "wait 0.3",
                    "click CurSkill_ButtonShengJi", "wait 0.3", "click Up_Button", "wait 0.5", "click Btn_Ok" }
                    .Concat(Play.Give(2, 8001001, 4, 0)).Concat(new[] {
                    "click CurSkill_ButtonShengJi", "wait 0.3", "click Up_Button", "wait 0.5", "click Btn_Ok",
                    "click UI_HotFix_Skill/CommonBack",
                    "click lanhuo_Button", "wait 0.5", "show",
                    "click BaoXiang_ButtonLingjiang",
                    "click EveryDay_Item/Item_ButtonTiaoZhuan", "wait 0.5", "show",
                    "click ChuangGuan_ButtonBack", "click lanhuo_Button", "wait 0.5",
                    "click EveryDay_Item/Item_ButtonLingJiang", "wait 0.5", "click Reward_ButtonBack", "show",
                    "toggle ToggleGroup_Main on", "wait 0.3", "click Main_Item_0/Item_ButtonLingJiang", "wait 0.5", "show" }).ToArray()));
                // Splitting puts the output before the first show in arrShow[0], so the task
                // screen is arrShow[1].
                string[] arrShow = s.Split("> show");
                string strTasks = arrShow[1];
                Assert.Contains("捞起漂流瓶 1/1", strTasks);
                Assert.Contains("升级技能 1/1", strTasks);
                // Two of the three tasks the chest needs are done here: the picked bottle and the
                // skill level-up.
                Assert.Contains("BaoXiang_JinDu [2 / 3]", strTasks);
                // the chest needs 3 done tasks: its button does not take the click
                Assert.Contains("nothing to act on at BaoXiang_ButtonLingjiang", s);
                // the first jump (today's stage) opens the stage screen
                Assert.Contains("UI_HotFix_ChuangGuan", arrShow[2]);
                string strDaily = arrShow[3];
                Assert.Contains("JinbiNumText [900]", strDaily);
                // the claimed task goes last, marked claimed
                string strClaimed = Part(strDaily, "捞起漂流瓶", "PopUIParent");
                Assert.Contains("ButtonYiLingjiang", strClaimed);
                Assert.DoesNotContain("Item_ButtonLingJiang", strClaimed);
                string strMain = Part(arrShow[4], "Task_Main", "PopUIParent");
                Assert.Contains("ShuijinNumText [150]", arrShow[4]);
                // The main-list slice no longer holds that task's text, and the next main task
                // shows its progress as 1/3.
                Assert.DoesNotContain("把火球升到3级", strMain);
                Assert.Contains("把剑士升到3级  1/3", strMain);
                // Switching on the main toggle turns the daily toggle off.
                Assert.Contains("ToggleGroup_EveryDay [off]", arrShow[4]);
            }
        }

        /// <summary>
        /// The three shows are the lobby before anything is done, the sign-in screen after day one
        /// is claimed and clicked again, and the lobby after leaving.
        /// </summary>
        [Fact]
        public void SigninClaimsTodayOnceAndTheLobbyRedPointGoes()
        {
            using (Play p = new Play())
            {
                string s = p.Run(Play.FromLobby("show", "click huodong_Button", "wait 0.5",
                    "click SigninItem0/CommonButton_faguang_Y", "wait 0.5", "click Reward_ButtonBack",
                    "click SigninItem0/CommonButton_faguang_Y", "show", "click ButtonBack", "wait 0.3", "show"));
                string[] arrShow = s.Split("> show");
                Assert.Contains("signinRedPoint", arrShow[1]);
                // Part between SigninItem0 and SigninItem1 isolates day one, so its claimed text
                // cannot be confused with another day's.
                string strDay1 = Part(arrShow[2], "SigninItem0", "SigninItem1");
                Assert.Contains("Text [已领取]", strDay1);
                Assert.Contains("Text [未到时间]", Part(arrShow[2], "SigninItem1", "SigninItem2"));
                // a claimed day's button no longer takes clicks
                Assert.Contains("nothing to act on at SigninItem0/CommonButton_faguang_Y", s);
                // Gold and the red point are read from the lobby after returning from the sign-in
                // screen.
                Assert.Contains("jinbi_Text_num [1500]", arrShow[3]);
                Assert.DoesNotContain("signinRedPoint", arrShow[3]);
            }
        }

        [Fact]
        public void PickingADriftedBottleReplacesItAndOneStillDriftingIsRefused()
        {
            using (Play p = new Play())
            {
                // The three shows are the beach before picking, the screen after picking the ready
                // bottle together with its reward screen, and the screen after clicking a bottle
                // that is still drifting.
                string s = p.Run(Play.FromLobby("click piaoliuping_Button", "wait 0.5", "show",
                    "click Beach_Group/DriftingBottle/Image", "wait 0.5", "show",
                    "click UI_HotFix_DriftingBottle/DriftingBottle/Image", "wait 0.3", "show"));
                string[] arrShow = s.Split("> show");
                Assert.Contains("Text [领取]", Part(arrShow[1], "Beach_Group", "hours_1"));
                string strAfter = arrShow[2];
                Assert.DoesNotContain("领取", Part(strAfter, "UI_HotFix_DriftingBottle", "UI_HotFix_Common_Reward"));
                // Splitting on the indented DriftingBottle line and subtracting one counts its
                // occurrences. Four bottles are listed, with the picked one replaced.
                Assert.Equal(4, strAfter.Split("    DriftingBottle\n").Length - 1);
                Assert.Contains("Item_Num [100]", Part(strAfter, "UI_HotFix_Common_Reward", "PopUIParent"));
                Assert.Contains("Text_Msg [漂流瓶还在漂流中]", arrShow[3]);
            }
        }

        /// <summary>
        /// The three shows are the temple as opened, the temple after one level-up, and the temple
        /// after the second attempt is refused.
        /// </summary>
        [Fact]
        public void TempleLevelUpRaisesTheLevelTakesTheCostAndIsRefusedWithoutStones()
        {
            using (Play p = new Play())
            {
                string s = p.Run(Play.FromLobby("click bottombg_shendian/Button", "wait 0.5", "show",
                    "click Temple_ButtonBack", "click bottombg_shendian/Button", "wait 0.5",
                    "click Temple_Item_0/CommonButton_O", "wait 0.5", "show",
                    "click Btn_Ok", "click Temple_Item_0/CommonButton_O", "wait 0.3", "show"));
                string[] arrShow = s.Split("> show");
                string strBefore = Part(arrShow[1], "ShenShiNum", "Temple_Item_1");
                Assert.Contains("ShenShiNum [5]", strBefore);
                Assert.Contains("Item_TextLv [0]", strBefore);
                Assert.Contains("Text_ShengjiNeedNum [5]", strBefore);
                string strAfter = Part(arrShow[2], "ShenShiNum", "Temple_Item_1");
                // Worked numbers: 5 stones against a cost of 5 leave 0, level 0 becomes 1, and the
                // next cost becomes 10. With 0 stones the next attempt is refused and the level
                // stays 1.
                Assert.Contains("ShenShiNum [0]", strAfter);
                Assert.Contains("Item_TextLv [1]", strAfter);
                Assert.Contains("Text_ShengjiNeedNum [10]", strAfter);
                Assert.Contains("Text_Msg [神殿升级成功]", arrShow[2]);
                Assert.Contains("Text_Msg [神石不足]", arrShow[3]);
                Assert.Contains("Item_TextLv [1]", arrShow[3]);
            }
        }

        /// <summary>
        /// Two runs use the same Play and server. The first clears the guide's first step by
        /// clicking the stage button, and the second run's lobby already shows the next step's
        /// text.
        /// </summary>
        [Fact]
        public void GuideFirstStepAdvancesByItsButtonAndTheSavedStepComesBackOnTheNextLogin()
        {
            using (Play p = new Play())
            {
                string s = p.Run(Play.FromLobby("show", "click chuangguan_Button", "wait 0.5", "show"));
                string[] arrShow = s.Split("> show");
                Assert.Contains("Text [欢迎！先去闯关看看吧。]", arrShow[1]);
                Assert.DoesNotContain("GuideUI", arrShow[2]);

                s = p.Run(Play.FromLobby("show", "click bottombg_skill/Button", "wait 0.5", "show"));
                arrShow = s.Split("> show");
                Assert.Contains("Text [在这里选择出战技能。]", arrShow[1]);
                Assert.Contains("Text [点一张技能卡看看。]", arrShow[2]);
            }
        }
    }
}
