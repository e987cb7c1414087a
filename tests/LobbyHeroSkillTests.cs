/*
 * Plays the lobby's hero, skill and world-level screens through scripted lines of clicks, toggles
 * and waits, then checks the text dump that each "show" line prints. Each test starts a new Play
 * from the lobby, and the lines from Play.Give run ahead of the screen lines. Assertions match
 * exact dump text, including the line breaks and indentation that nest a child under its parent.
 * Moving an object in a screen's hierarchy therefore breaks them even when its text stays the
 * same.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The lobby's hero, skill and world-level screens, played from the start.</summary>
    public class LobbyHeroSkillTests
    {
        /// <summary>
        /// Joins the parts in order into one script and plays it from the lobby in a new Play. The
        /// Play is disposed once the output string has been returned.
        /// </summary>
        static string Run(params string[][] arrPart)
        {
            using (Play aPlay = new Play())
                return aPlay.Run(Play.FromLobby(arrPart.SelectMany(a => a).ToArray()));
        }

        [Fact]
        public void HeroScreenListsHeroesWithAttributesTalentsAndStory()
        {
            string s = Run(new[] { "click bottombg_hero/Button", "wait 1", "show", "toggle Toggle_TianFu on", "wait 0.3", "show",
                "click Right_Hero_Details", "wait 0.5", "show" });
            string strList = Play.Show(s, 0);
            Assert.Contains("Right_Hero_Name [剑士]", strList);
            // The indentation in these strings is the dump's nesting, so a value line must follow
            // its name line at exactly this depth.
            Assert.Contains("Details_Name [生命]\n          Details_Value [1000]", strList);
            Assert.Contains("Details_Name [攻击]\n          Details_Value [100]", strList);
            Assert.Contains("Details_Name [暴击]\n          Details_Value [10%]", strList);
            Assert.Contains("Hero_Lv [1]", strList);
            Assert.Contains("Hero_Slider_Num [2/2]", strList);
            Assert.Contains("Hero_Item_1", strList);
            string strTalent = Play.Show(s, 1);
            Assert.Contains("Toggle_ShuXing [off]", strTalent);
            // In the dump, angle brackets hold an image's sprite name, and square brackets hold a
            // text or a toggle's on/off state.
            Assert.Contains("TalentGameObject_Icon <suo>\n          Talent_GameObject_Name [Lv2 攻击+10]", strTalent);
            Assert.DoesNotContain("Attribute_Details", strTalent);
            // The story screen is matched from its root down to the start of the story text, so
            // any object added between them breaks this check.
            Assert.Contains("Hero_StoryUI\n    StoryUI_ButtonBack (button)\n    Story_Text [    剑士的故事", Play.Show(s, 2));
        }

        [Fact]
        public void HeroSetInUseMovesTheLobbyAvatar()
        {
            // Hero_Item_1 is the second hero in the list, which after the Give part is 法师, as the
            // check below expects.
            string s = Run(Play.Give(4, 102, 3, 0), new[] { "click bottombg_hero/Button", "wait 1", "click Hero_Item_1/Hero_Icon", "wait 0.3", "show",
                "click CurHero_ButtonShangZhen", "wait 1", "show", "click Top_Back", "wait 0.5", "show" });
            string strPick = Play.Show(s, 0);
            Assert.Contains("Right_Hero_Name [法师]", strPick);
            Assert.Contains("CurHero_ButtonShangZhen (button)", strPick);
            string strUsed = Play.Show(s, 1);
            Assert.DoesNotContain("CurHero_ButtonShangZhen", strUsed);
            Assert.Contains("CurHero_ImageYiShangZhen", strUsed);
            // Once the hero is in use, the in-use image takes the place of the button, and the
            // current hero's icon shows hero 102.
            Assert.Contains("    Hero_Icon <hero102>", strUsed);
            // Back in the lobby, the avatar shows the newly chosen hero.
            Assert.Contains("hero_Image_touxiang <hero102>", Play.Show(s, 2));
        }

        [Fact]
        public void HeroLevelUpRaisesTheLevelAndTakesCardsAndGold()
        {
            string s = Run(new[] { "click bottombg_hero/Button", "wait 1", "click CurHero_ButtonShengJi", "wait 0.3", "show",
                "click Up_Button", "wait 1", "show", "click Btn_Ok", "click Top_Back", "wait 0.5", "show" });
            string strUp = Play.Show(s, 0);
            // Trace: 2 of 2 cards and 200 of 1000 gold are needed. After the level-up, the gold is
            // 1000 − 200 = 800, the cards are 0 with 4 needed for the next level, and attack is
            // 100 + 10 = 110.
            Assert.Contains("CaiLiaoRealIcon <hero101>\n        CaiLiaoNum [2/2]", strUp);
            Assert.Contains("CaiLiaoNum [1000/200]", strUp);
            Assert.Contains("TiaoMuItemName [攻击]\n        UpTiaoMuUpValue [+10]", strUp);
            string strDone = Play.Show(s, 1);
            Assert.Contains("Text_Msg [英雄升级成功]", strDone);
            Assert.Contains("Hero_Lv [2]", strDone);
            Assert.Contains("Details_Name [攻击]\n          Details_Value [110]", strDone);
            Assert.Contains("CurHero_CardNumber [0/4]", strDone);
            Assert.Contains("JinBi_Num [800]", strDone);
            Assert.DoesNotContain("UI_HotFix_Common_Up", strDone);
            // The lobby's gold count shows the same 800 after going back.
            Assert.Contains("jinbi_Text_num [800]", Play.Show(s, 2));
        }

        [Fact]
        public void HeroLevelUpWithoutEnoughCardsIsRefused()
        {
            string s = Run(new[] { "click bottombg_hero/Button", "wait 1", "click CurHero_ButtonShengJi", "wait 0.3", "click Up_Button", "wait 1",
                "click Btn_Ok", "click CurHero_ButtonShengJi", "wait 0.3", "click Up_Button", "wait 1", "show" });
            // The harness prints this when the clicked object can't be acted on, so the second
            // level-up, with 0 of 4 cards, does not happen.
            Assert.Contains("nothing to act on at Up_Button", s);
            string strAfter = Play.Show(s, 0);
            // The missing count is shown in red, and the level and gold stay as they were after
            // the first level-up.
            Assert.Contains("CaiLiaoNum [<color=#e41515>0</color>/4]", strAfter);
            Assert.Contains("HideText [Not enough materials]", strAfter);
            Assert.Contains("Hero_Lv [2]", strAfter);
            Assert.Contains("JinBi_Num [800]", strAfter);
        }

        [Fact]
        public void SkillScreenShowsTheCardsOfTheChosenType()
        {
            string s = Run(new[] { "click bottombg_skill/Button", "wait 1", "show", "toggle SkillToggle_Item[2]/Toggle_toggle on", "wait 0.5", "show",
                "click CommonBack", "wait 0.5", "click bottombg_skill/Button", "wait 1", "show" });
            string strAll = Play.Show(s, 0);
            Assert.Contains("SkillCard_Name [火球]", strAll);
            Assert.Contains("SkillCard_Name [能量盾]", strAll);
            string strDanDao = Play.Show(s, 1);
            // The chosen type's toggle is on, and its list holds only that type's cards, so 火球 is
            // gone.
            Assert.Contains("Toggle_toggle [on]\n          Toggle_BG\n          Toggle_Icon <dan_dao>", strDanDao);
            Assert.Contains("SkillCard_Name [冰箭]", strDanDao);
            Assert.Contains("SkillCard_Name [飞刀]", strDanDao);
            Assert.DoesNotContain("SkillCard_Name [火球]", strDanDao);
            // opened again, the screen shows the type chosen before
            string strAgain = Play.Show(s, 2);
            Assert.Contains("Toggle_toggle [on]\n          Toggle_BG\n          Toggle_Icon <dan_dao>", strAgain);
            Assert.Contains("SkillCard_Name [冰箭]", strAgain);
        }

        [Fact]
        public void SkillGroupSwitchAndPlacingASkill()
        {
            string s = Run(new[] { "click bottombg_skill/Button", "wait 1", "show", "toggle CurSkillGroup_2 on", "wait 1", "show",
                "click SkillCard_Item_3", "wait 0.3", "click CurSkill_ButtonShangZhen", "wait 0.3", "show", "click ShangZhenUI_Skill_2", "wait 1", "show" });
            Assert.Contains("Skill_4_Button\n        Image <skill1004>", Play.Show(s, 0));
            string strGroup2 = Play.Show(s, 1);
            Assert.Contains("CurSkillGroup_1 [off]", strGroup2);
            Assert.Contains("CurSkillGroup_2 [on]", strGroup2);
            // Skill group 2 starts empty, so no skill image shows after switching to it.
            Assert.DoesNotContain("Image <skill100", strGroup2);
            // SkillCard_Item_3 is 火球 at level 1. Placing it in slot 2 of group 2 shows its image,
            // skill1001, in that slot and closes the placing screen.
            Assert.Contains("Lv_Text [1]\n    SkillCard_name [火球]", Play.Show(s, 2));
            string strPlaced = Play.Show(s, 3);
            Assert.Contains("Skill_2_Button\n        Image <skill1001>", strPlaced);
            Assert.Contains("CurSkill_GameObjectYiShangZhen", strPlaced);
            Assert.DoesNotContain("Skill_ShangZhenUI", strPlaced);
        }

        [Fact]
        public void SkillLevelUpThenBreakOpensTheRewardScreen()
        {
            string s = Run(Play.Give(2, 8001001, 4, 0), new[] { "click bottombg_skill/Button", "wait 1", "click SkillCard_Item_3", "wait 0.3",
                "click CurSkill_ButtonShengJi", "wait 0.3", "click Up_Button", "wait 1", "show", "click Btn_Ok",
                "click CurSkill_ButtonShengJi", "wait 0.3", "click Up_Button", "wait 1", "click Btn_Ok", "click CurSkill_ButtonTuPo", "wait 0.3", "show",
                "click Up_Button", "wait 1", "show", "click Reward_ButtonBack", "click CommonBack", "wait 0.5", "show",
                "click bottombg_bag/Button", "wait 1", "show" });
            string strLv2 = Play.Show(s, 0);
            Assert.Contains("Text_Msg [技能升级成功]", strLv2);
            Assert.Contains("SkillCard_Name [火球]\n          SkillCard_LV [2]", strLv2);
            // The gold drops from 900 after the first level-up to 700 on the break screen, so the
            // second level-up cost 200.
            Assert.Contains("JinBi_Text [900]", strLv2);
            string strBreak = Play.Show(s, 1);
            Assert.Contains("Up_Name [技能突破]", strBreak);
            Assert.Contains("CaiLiaoRealIcon <item7020003>\n        CaiLiaoNum [5/5]", strBreak);
            Assert.Contains("JinBi_Text [700]", strBreak);
            string strBroken = Play.Show(s, 2);
            // the break's row gives world exp and god stones, which the bag then holds
            Assert.Contains("TitleText [突破奖励]", strBroken);
            Assert.Matches(@"Item_Name \[.*神石.*\]\s+Item_Num \[5\]", strBroken);
            // Show 4 is the bag, opened after the lobby of show 3, and it holds the break's reward
            // item.
            Assert.Contains("<item7020006>", Play.Show(s, 4));
            Assert.Contains("CurSkill_ButtonShengJi (button)", strBroken);
            Assert.DoesNotContain("CurSkill_ButtonTuPo", strBroken);
            // Show 3 is the lobby after the screens are closed, where the world exp bar holds the
            // 50 the break gave.
            Assert.Contains("jingyantiao_num [50/100]", Play.Show(s, 3));
        }

        [Fact]
        public void TalentDetailOpensFromAFilledSlot()
        {
            string s = Run(Play.Give(5, 2001, 1, 1), new[] { "click bottombg_skill/Button", "wait 1", "click SkillCard_Item_0", "wait 0.3",
                "toggle Toggle_TianFu on", "wait 0.3", "click SoltNum1/TianFuItem_Button", "wait 0.3", "show", "click Btn_Ok",
                "click SkillCard_Item_3", "wait 0.3", "click SoltNum2/TianFuItem_Button", "wait 0.3", "show", "click Btn_Ok",
                "click SoltNum1/TianFuItem_Button", "wait 0.5", "show" });
            // The first slot of card 0 is empty, so clicking it gives a message instead of the
            // detail screen.
            Assert.Contains("Text_Msg [天赋槽为空]", Play.Show(s, 0));
            string strLocked = Play.Show(s, 1);
            // The second slot of card 3 is locked, while slot 1 of the same card is the one that
            // opens the detail screen.
            Assert.Contains("SoltNum1\n        TianFuItem_Cao <tian_fu_cao_1>\n        TianFuItem_BaoShi <tian_fu_bao_shi_1>", strLocked);
            Assert.Contains("Text_Msg [天赋未解锁]", strLocked);
            string strDetail = Play.Show(s, 2);
            Assert.Contains("UI_HotFix_Common_TianFu", strDetail);
            Assert.Contains("TianFu_TextXiangQing [天赋1（第1阶）]", strDetail);
        }

        [Fact]
        public void WorldLevelRowsClaimTheReachedOneAndRefuseTheNext()
        {
            string s = Run(new[] { "click hero_ButtonWorld", "wait 1", "click WorldItem_1/Btn_Get", "wait 0.5", "show", "click Btn_Ok",
                "click WorldItem_0/Btn_Get", "wait 1", "show" });
            string strRefused = Play.Show(s, 0);
            // WorldItem_1 is the Lv.2 row, refused because the player has not reached that level.
            // WorldItem_0 is the Lv.1 row, which can still be claimed at this point.
            Assert.Contains("Item_Text [Lv.1  英雄等级上限 3  技能等级上限 3  可领取]", strRefused);
            Assert.Contains("Text_Msg [世界等级未达到 Lv.2]", strRefused);
            // The red point sits under the world button while the Lv.1 row is unclaimed, and it is
            // gone once that row is claimed.
            Assert.Contains("hero_ButtonWorld (button)\n      worldExpRedPoint", strRefused);
            string strClaimed = Play.Show(s, 1);
            Assert.Contains("Item_Text [Lv.1  英雄等级上限 3  技能等级上限 3  已领取]", strClaimed);
            Assert.Contains("Item_Name [<color=#b460ff>钻石</color>]", strClaimed);
            // The claimed row gives diamonds, and the count at the top shows 120.
            Assert.Contains("zuanshi_Text_num [120]", strClaimed);
            Assert.DoesNotContain("worldExpRedPoint", strClaimed);
        }
    }
}
