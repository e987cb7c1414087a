/*
 * Drives the lobby's stage, challenge, chest-opening and bag screens through scripted clicks,
 * toggles and waits, each test in its own Play starting from the lobby. The assertions read the
 * text dumps that the script's show steps leave, the keys the server logged, and, where the
 * OnNewPlayer hook kept the player object, the server-side state after the run. Tests that shape
 * the new player set the hook before calling Run.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The stage, challenge, treasure chest and bag screens of the lobby, played from the start.</summary>
    public class LobbyStageChestBagTests
    {
        /// <summary>
        /// The script shows four screens in turn: the stage list as opened, the list after
        /// switching to skill group 2, the detail of Level_Item_1, and the message after clicking
        /// the chest of Level_Item_0. Play.Show(s, 0..3) reads them in that order.
        /// </summary>
        [Fact]
        public void StageScreenListsLayersSwitchesSkillGroupAndShowsTheClearanceReward()
        {
            using (Play p = new Play())
            {
                string s = p.Run(Play.FromLobby("click chuangguan_Button", "wait 1", "show",
                    "toggle CurSkillGroup_2 on", "wait 1", "show",
                    "click Level_Item_1/Item_ButtonOpenXiangQingUI", "wait 1", "show",
                    "click Reward_ImageBG", "click Level_Item_0/Item_ButtonBaoxiang", "wait 1", "show"));
                // Both layer labels must appear on the opening screen, along with a title naming
                // world 1 layer 1 and skill group 1 selected with a skill image in slot 4.
                string strOpen = Play.Show(s, 0);
                Assert.Contains("ChuangGuan_WorldLv [第1世界第1层]", strOpen);
                Assert.Contains("Item_TextCeng [第2层]", strOpen);
                Assert.Contains("Item_TextCeng [第1层]", strOpen);
                Assert.Contains("CurSkillGroup_1 [on]", strOpen);
                Assert.Matches(@"Skill_4_Button\s+Image", strOpen);
                // group 2 is empty: the server's 109 leaves no skill placed
                string strGroup = Play.Show(s, 1);
                Assert.Contains("CurSkillGroup_1 [off]", strGroup);
                Assert.Contains("CurSkillGroup_2 [on]", strGroup);
                // DoesNotMatch over every single-digit slot proves that no slot button carries an
                // image.
                Assert.DoesNotMatch(@"Skill_\d_Button\s+Image", strGroup);
                string strDetail = Play.Show(s, 2);
                // The detail opened from Level_Item_1 names layer 1, while the chest of
                // Level_Item_0 is the one refused as not passed, so the item indices here run from
                // the higher layer down.
                Assert.Contains("CengJiText [第1世界 第1层]", strDetail);
                // The regex ties the amount 100 to the gold name that follows it across
                // whitespace, so a 100 elsewhere in the dump does not satisfy it.
                Assert.Matches(@"HengItemTextNum \[100\]\s+HengItemName \[金币\]", strDetail);
                Assert.Contains("HengItemName [闪电链]", strDetail);
                // the chest of a layer not passed yet is refused by the screen
                Assert.Contains("Text_Msg [还没有通过该关卡]", Play.Show(s, 3));
            }
        }

        /// <summary>
        /// Setting nMaxLv to 2 on the new player lets the chest of Level_Item_1 be claimed. The
        /// same hook keeps the player and its starting count of card 8001001 so that the claim can
        /// be checked on the server side after the run.
        /// </summary>
        [Fact]
        public void StageChestOfAPassedLayerIsClaimedOnceAndPaysItsGoldAndCards()
        {
            using (Play p = new Play())
            {
                Server.PlayerState aPlayer = null;
                int nCards = 0;
                p.m_aServer.OnNewPlayer = a => { aPlayer = a; a.nMaxLv = 2; nCards = a.mapSkill[8001001].Num; };
                string s = p.Run(Play.FromLobby("click chuangguan_Button", "wait 1",
                    "click Level_Item_1/Item_ButtonBaoxiang", "wait 1", "show",
                    "click Reward_ButtonBack", "click Level_Item_1/Item_ButtonBaoxiang", "wait 0.5", "show"));
                string strReward = Play.Show(s, 0);
                // 1100 is the balance with the chest's 100 gold included, read from the reward
                // screen of the first claim.
                Assert.Contains("jinbi_Text_num [1100]", strReward);
                Assert.Matches(@"Item_Name \[.*金币.*\]\s+Item_Num \[100\]", strReward);
                // and the skill cards its detail screen lists
                Assert.Matches(@"Item_Name \[.*火球.*\]\s+Item_Num \[1\]", strReward);
                // This is checked on the server's player object rather than on the screen: exactly
                // one card is added over the count recorded when the player was made.
                Assert.Equal(nCards + 1, aPlayer.mapSkill[8001001].Num);
                // The second click on the same chest finds no target, and the second show holds no
                // MessageBox, so a claimed chest is neither paid again nor answered with a
                // refusal.
                Assert.Contains("nothing to act on at Level_Item_1/Item_ButtonBaoxiang", s);
                Assert.DoesNotContain("MessageBox", Play.Show(s, 1));
            }
        }

        /// <summary>
        /// Two separate Play sessions are used, one per button, so each run starts from a fresh
        /// lobby. Each checks the logged start key, that MainUI is up, and the mode flag it shows.
        /// </summary>
        [Fact]
        public void StageStartAndLoopPlayAskForTheFightScene()
        {
            using (Play p = new Play())
            {
                string s = p.Run(Play.FromLobby("click chuangguan_Button", "wait 1", "click ChuangGuan_ButtonChuangGuan", "wait 2", "show"));
                string strFight = Play.Show(s, 0);
                Assert.Contains("Key_ChuangGuanStart", s);
                // The stage screen must be gone from the dump, not merely covered by the fight UI.
                Assert.DoesNotContain("UI_HotFix_ChuangGuan", strFight);
                Assert.Contains("MainUI", strFight);
                Assert.Contains("ChuanGuanFlag [闯关]", strFight);
            }
            using (Play p = new Play())
            {
                string s = p.Run(Play.FromLobby("click chuangguan_Button", "wait 1", "click ChuangGuan_ButtonSuiBianPlay", "wait 2", "show"));
                Assert.Contains("Key_SuiBianWanStart", s);
                Assert.Contains("MainUI", Play.Show(s, 0));
                Assert.Contains("ChuanGuanFlag [循环玩]", Play.Show(s, 0));
            }
        }

        /// <summary>
        /// Three shows: the challenge list, the refusal for a chest whose challenge is still
        /// running, and the fight that starts after Btn_Ok dismisses that message and the first
        /// item's start button is clicked.
        /// </summary>
        [Fact]
        public void ChallengeScreenListsTheServersChallengesAndStartAsksForTheFight()
        {
            using (Play p = new Play())
            {
                string s = p.Run(Play.FromLobby("click tiaozhan_Button", "wait 1", "show",
                    "click Challenge_Item/BaoXiangButton", "wait 0.5", "show",
                    "click Btn_Ok", "click Challenge_Item/CommonButton_B", "wait 2", "show"));
                string strList = Play.Show(s, 0);
                Assert.Contains("ReachCondition_Text [通过关卡]", strList);
                Assert.Contains("ReachCondition_Text [击败首领]", strList);
                Assert.Contains("Forward_Text [携带火球]", strList);
                // The condition, goal and start-button texts of the listed items must all appear
                // in the one list dump.
                Assert.Contains("Text [发车]", strList);
                // a chest of a challenge still going is refused
                Assert.Contains("Text_Msg [挑战进行中]", Play.Show(s, 1));
                // The logged start key carries ID=1 for the first Challenge_Item clicked.
                Assert.Contains("Key_ChallengeStart ID=1", s);
                Assert.Contains("MainUI", Play.Show(s, 2));
                Assert.Contains("ChuanGuanFlag [挑战中]", Play.Show(s, 2));
            }
        }

        [Fact]
        public void ChallengeThatNeedsASkillNotPlacedIsRefused()
        {
            using (Play p = new Play())
            {
                // the challenge shown first needs the fire ball placed, and skill group 2 has none
                p.m_aServer.OnNewPlayer = a => a.ltChallenge.RemoveAt(0);
                // The group is switched on the stage screen first; that screen is then left by its
                // back button and the challenge list opened, so the start click runs with group 2
                // selected.
                string s = p.Run(Play.FromLobby("click chuangguan_Button", "wait 1", "toggle CurSkillGroup_2 on", "wait 1",
                    "click ChuangGuan_ButtonBack", "click tiaozhan_Button", "wait 1",
                    "click Challenge_Item/CommonButton_B", "wait 1", "show"));
                string strShow = Play.Show(s, 0);
                // The refusal quotes the missing skill's name, and the challenge screen stays up
                // with no MainUI, so no fight was started.
                Assert.Contains("尚未装配上\"【火球】\"", strShow);
                Assert.Contains("UI_HotFix_Challenge", strShow);
                Assert.DoesNotContain("MainUI", strShow);
            }
        }

        /// <summary>
        /// The run joins three parts in order: the guide's first opening from the lobby, a Give
        /// step, and the second opening followed by a too-few-keys attempt and the bag.
        /// </summary>
        [Fact]
        public void OpeningTheChestShowsTenRewardsTakesTheKeysThenTooFewKeysIsRefused()
        {
            using (Play p = new Play())
            {
                // a new player: the first opening is the guide's (step 16), the next one, with keys from the GM panel, shows its cards
                Server.PlayerState aPlayer = null;
                p.m_aServer.OnNewPlayer = a => aPlayer = a;
                string[] arrFirst = Play.FromLobby("click kaibao_Button", "wait 2", "show", "click bg", "wait 0.3");
                string[] arrNext = { "click kaibao_Button", "wait 2", "click JumpBtn", "wait 3", "show",
                    "click bg", "click CommonButton_faguang_Y", "click kaibao_Button", "wait 0.5", "show",
                    "click Btn_Ok", "click bottombg_bag/Button", "wait 1", "show" };
                // Concat keeps the order, so Give runs after the guide's opening and before the
                // next kaibao_Button click. Show 0 is the guide's opening, 1 the ten cards, 2 the
                // refusal, and 3 the bag.
                string s = p.Run(arrFirst.Concat(Play.Give(0, 7030001, 9, 0)).Concat(arrNext).ToArray());
                Assert.Contains("Text [宝箱里的奖励已经收下了，集齐钥匙再来开吧。]", Play.Show(s, 0));
                // The guide save is a colon-separated list, and 16 must be a whole entry, so an
                // entry such as 160 would not match.
                Assert.Contains("16", aPlayer.mapClientSave[HotFix.ClientSaveDataKey.Key_Guide].Split(':'));
                string strOpen = Play.Show(s, 1);
                Assert.Contains("Key_LuckDraw", s);
                for (int i = 0; i < 10; i++)
                    Assert.Contains("KaiBaoItem" + i, strOpen);
                // Each card shows either a skill name or a hero image under Forwad. Exactly 10
                // matches means every one of the ten KaiBaoItem slots shows a face.
                Assert.Equal(10, System.Text.RegularExpressions.Regex.Matches(strOpen, @"Forwad\s+(skillname|Image <hero)").Count);
                // the cards all shown, the guide's step 15 points at the chest's button
                Assert.Contains("Text [十张卡都翻开了，点确定收下奖励。]", strOpen);
                Assert.Contains("Text_Msg [钥匙不足]", Play.Show(s, 2));
                // In the bag shown last, no entry for item 7030001 is left after the opening.
                Assert.DoesNotContain("<item7030001>", Play.Show(s, 3));
            }
        }

        /// <summary>
        /// The three shows are the bag under its default filter, the material filter, and the prop
        /// filter with its first item selected.
        /// </summary>
        [Fact]
        public void BagListsTheItemsByFilterWithTheirDetails()
        {
            using (Play p = new Play())
            {
                string s = p.Run(Play.FromLobby("click bottombg_bag/Button", "wait 1", "show",
                    "toggle Bag_Meterial on", "wait 0.5", "show",
                    "toggle Bag_Prop on", "wait 0.5", "click BagItem_0/Item_Button", "wait 0.5", "show"));
                string strAll = Play.Show(s, 0);
                Assert.Contains("BagItem_2", strAll);
                // With the default filter, item 7030001 is listed with 9, and the details panel
                // already names a selected item.
                Assert.Matches(@"<item7030001>\s+Item_Num \[9\]", strAll);
                Assert.Contains("SelectItem_Name [突破石]", strAll);
                string strMaterial = Play.Show(s, 1);
                Assert.Contains("Bag_All [off]", strMaterial);
                Assert.Contains("BagItem_1", strMaterial);
                // The material filter turns Bag_All off and keeps BagItem_1, but hides BagItem_2
                // and the 7030001 entry.
                Assert.DoesNotContain("BagItem_2", strMaterial);
                Assert.DoesNotContain("<item7030001>", strMaterial);
                string strProp = Play.Show(s, 2);
                Assert.DoesNotContain("BagItem_1", strProp);
                Assert.Contains("SelectItem_Name [宝箱钥匙]", strProp);
                Assert.Contains("SelectItem_Num [9]", strProp);
            }
        }

        /// <summary>
        /// Removing item 7030001 from the new player leaves the prop filter empty: the toggle is
        /// on, yet there is no item slot and no Bag_SelectItem panel.
        /// </summary>
        [Fact]
        public void BagFilterWithNothingInItHidesTheDetails()
        {
            using (Play p = new Play())
            {
                p.m_aServer.OnNewPlayer = a => a.mapItem.Remove(7030001);
                string s = p.Run(Play.FromLobby("click bottombg_bag/Button", "wait 1", "toggle Bag_Prop on", "wait 0.5", "show"));
                string strProp = Play.Show(s, 0);
                Assert.Contains("Bag_Prop [on]", strProp);
                Assert.DoesNotContain("BagItem_0", strProp);
                Assert.DoesNotContain("Bag_SelectItem", strProp);
            }
        }
    }
}
