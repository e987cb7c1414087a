using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using HotFix;
using Server;
using Xunit;

namespace Tests
{
    /// <summary>The fight: a stage played from the lobby to its result and back, the in-fight menu, a run resumed.</summary>
    public class FightTests
    {
        static string[] Lines(params string[][] arrPart)
        {
            // Every script starts with Play.ToLobby, so each run begins in the lobby.
            List<string> lt = new List<string>(Play.ToLobby);
            foreach (string[] arr in arrPart)
                lt.AddRange(arr);
            return lt.ToArray();
        }

        static readonly string[] StartStage = { "click chuangguan_Button", "wait 1", "click ChuangGuan_ButtonChuangGuan" };

        /// <summary>The dump printed by the n-th "show" (0 first).</summary>
        static string Show(string strOut, int n)
        {
            int nAt = -1;
            for (int i = 0; i <= n; i++)
                nAt = strOut.IndexOf("> show", nAt + 1, StringComparison.Ordinal);
            // A dump ends where the next echoed command starts a line; the last one runs to the
            // end.
            int nEnd = strOut.IndexOf("\n> ", nAt + 1, StringComparison.Ordinal);
            return nEnd < 0 ? strOut.Substring(nAt) : strOut.Substring(nAt, nEnd - nAt);
        }

        static string Layer(string strShow)
        {
            return Regex.Match(strShow, @"Text_Layer \[(.*?)\]").Groups[1].Value;
        }

        // where play stands after the guide's first fight and the skill steps the lobby leads through after it
        static void PastGuide(PlayerState a)
        {
            a.mapClientSave[ClientSaveDataKey.Key_Guide] = "1:4:2:3:";
        }

        [Fact]
        public void StageFightEndsInVictoryWithRewardsThenTheNextStageIsOpen()
        {
            using (Play p = new Play())
            {
                PlayerState aPlayer = null;
                // a hero strong enough for any random room the stage draws; a lost room's penalty is acknowledged
                p.m_aServer.OnNewPlayer = a => { aPlayer = a; PastGuide(a); a.mapHero[a.nSelectHeroSN].Lv = 4; };
                string s = p.Run(Lines(StartStage, new[] { "wait 10", "show", "wait 40", "click Btn_Ok", "wait 40", "click Btn_Ok",
                    "wait 40", "click Btn_Ok", "wait 40", "click Btn_Ok", "wait 20", "show",
                    "click BaoxiangButton", "wait 1", "click NewSkillLingQu", "wait 1", "show",
                    "click Reward_ButtonBack", "wait 4", "click chuangguan_Button", "wait 1", "show" }));
                // Dump 0 is inside the fight, dump 1 its result, dump 2 the reward list and dump 3
                // the stage screen.
                Assert.Contains("MainUI", Show(s, 0));
                Assert.Contains("Text_Layer [第1层]", Show(s, 0));
                string strEnd = Show(s, 1);
                Assert.Contains("TitleText [  通关！]", strEnd);
                Assert.Contains("Other_Title [首次通关]", strEnd);
                Assert.Matches(@"Item_Name \[<color=#ffffff>金币</color>\]\s+Item_Num \[\d+\]", Show(s, 2));
                // the server moved the player on, and the stage screen shows the next stage
                Assert.Equal(2, aPlayer.nLv);
                Assert.Equal(2, aPlayer.nMaxLv);
                string strLobby = Show(s, 3);
                Assert.DoesNotContain("MainUI", strLobby);
                Assert.Contains("ChuangGuan_WorldLv [第1世界第2层]", strLobby);
                // the stage's monster preview (its view also named the boss tip's picture in the fight)
                Assert.Contains("GuaiWu_ShiLaiMu", strLobby);
                // Any "Exception" anywhere in the output fails the run.
                Assert.DoesNotContain("Exception", s);
            }
        }

        [Fact]
        public void MenuPausesTheFightAndGivingUpEndsTheStageAsADefeatButNotInTheGuideFight()
        {
            using (Play p = new Play())
            {
                PlayerState aPlayer = null;
                p.m_aServer.OnNewPlayer = a => aPlayer = a;
                // the guide's first fight can't be given up; music and sound are turned off
                string s = p.Run(Lines(StartStage, new[] { "wait 3", "click Btn_Menu", "click SheZhi_ButtonGameOver", "wait 0.5", "show",
                    "click Btn_Ok", "click Toggle_SheZhi", "toggle SheZhi_ToggleBGM off", "toggle SheZhi_ToggleYinXiao off" }));
                Assert.Contains("Text_Msg [新手引导战斗中不能放弃]", Show(s, 0));
                Assert.Contains("UI_Fix_MainMenu", Show(s, 0));

                // The second run uses the same server, so this player starts it past the guide.
                PastGuide(aPlayer);
                s = p.Run(Lines(StartStage, new[] { "wait 6", "click Btn_Menu", "wait 0.5", "show", "wait 4", "show",
                    "click Toggle_SheZhi", "show", "click MainMenu_ButtonBack", "wait 12", "show",
                    "click Btn_Menu", "click SheZhi_ButtonGameOver", "wait 3", "show",
                    "click Reward_ButtonBack", "wait 4", "click chuangguan_Button", "wait 1", "show" }));
                // strOpen is taken as the menu opens, strLater four seconds on.
                string strOpen = Show(s, 0), strLater = Show(s, 1);
                Assert.Contains("ShuXing_Name [攻击]", strOpen);
                // paused: nothing moves while the menu is open
                Assert.Equal(Regex.Match(strOpen, @"Text_HP \[.*?\]\s+Text_Gold \[.*?\]").Value, Regex.Match(strLater, @"Text_HP \[.*?\]\s+Text_Gold \[.*?\]").Value);
                Assert.Equal(Layer(strOpen), Layer(strLater));
                // the settings kept from the last time
                string strSetting = Show(s, 2);
                Assert.Contains("Toggle_ShuXing [off]", strSetting);
                Assert.Contains("SheZhi_ToggleBGM [off]", strSetting);
                Assert.Contains("SheZhi_ToggleYinXiao [off]", strSetting);
                // closed: the fight goes on
                Assert.DoesNotContain("UI_Fix_MainMenu", Show(s, 3));
                // HP, gold and layer are compared together: a change in any of them shows the
                // fight went on during the 12 seconds.
                Assert.NotEqual(Regex.Match(strOpen, @"Text_HP \[.*?\]\s+Text_Gold \[.*?\]\s+Text_SceneSkill").Value + Layer(strOpen),
                    Regex.Match(Show(s, 3), @"Text_HP \[.*?\]\s+Text_Gold \[.*?\]\s+Text_SceneSkill").Value + Layer(Show(s, 3)));
                Assert.Contains("TitleText [挑战失败]", Show(s, 4));
                Assert.Contains("Key_ChuangGuanfail", s);
                // A given-up stage does not move the player on, so nLv stays 1.
                Assert.Equal(1, aPlayer.nLv);
                Assert.Contains("ChuangGuan_WorldLv [第1世界第1层]", Show(s, 5));
            }
        }

        [Fact]
        public void ContinueLastFightResumesTheSavedLayerOfAChallengeThatThenEndsAsTheChallenge()
        {
            using (Play p = new Play())
            {
                PlayerState aPlayer = null;
                p.m_aServer.OnNewPlayer = a => { aPlayer = a; PastGuide(a); };
                // the stage challenge (from layer 5 on), left before its layer is won
                p.Run(Lines(new[] { "click tiaozhan_Button", "wait 1", "click Challenge_Item/CommonButton_B", "wait 2",
                    "click JuNeiChallenge_ButtonQueRen", "wait 8" }));
                Assert.NotNull(aPlayer.aFightSave);
                Assert.Equal(1, aPlayer.aFightSave.SaveRunTimeChallengData.Id);
                // EndLessIndex counts from 0, so index 1 is layer 2, as the fight shows it.
                int nLayer = aPlayer.aFightSave.EndLessIndex + 1;
                Assert.True(nLayer >= 2);

                string s = p.Run(Lines(new[] { "click chuangguan_Button", "wait 0.5", "show", "click Btn_Ok", "wait 3", "show",
                    "click JuNeiChallenge_ButtonQueRen", "click Btn_Menu", "click SheZhi_ButtonGameOver", "wait 3", "show" }));
                // With a saved fight, the stage button offers to continue instead of opening the
                // stage screen.
                Assert.Contains("Text_Msg [继续上次战斗]", Show(s, 0));
                Assert.DoesNotContain("UI_HotFix_ChuangGuan", Show(s, 0));
                Assert.Equal("第" + nLayer + "层", Layer(Show(s, 1)));
                // given up, it ends as the challenge it was, not as a stage
                Assert.Contains("Key_ChallengeFail ID=1", s);
                Assert.Contains("TitleText [挑战失败]", Show(s, 2));
                Assert.DoesNotContain("Key_ChuangGuanfail", s);
            }
        }

        [Fact]
        public void ItemDropWeightsComeFromTheStageRowAndFallAsLayersRise()
        {
            GameRunTimeData aData = Singleton<GameRunTimeData>.Instance;
            DesignItemDrop aRow = aData.GetItemDropData(1, 1);
            // The fourth argument is the layer; 4f and 1f divide the normal and the elite slot.
            U3DToHotFixHelp.GetItemDrop(1, 1, 5, 1, 4f, 1f);
            // Each call replaces the lists, so these references keep layer 1's weights.
            List<float> ltSkill1 = aData.m_ltSceneSkillItemDrop, ltHig1 = aData.m_ltSceneSkillHigLvUpItemDrop, ltGold1 = aData.m_ltSceneGoldItemDrop;
            U3DToHotFixHelp.GetItemDrop(1, 1, 5, 5, 4f, 1f);
            List<float> ltSkill5 = aData.m_ltSceneSkillItemDrop, ltGold5 = aData.m_ltSceneGoldItemDrop;

            // slot 0 normal, 1 elite: count × 0.3 × layer share ÷ (monsters × design weight); bosses always drop
            float fStep = aData.m_aConfigData.fItemDropStepW;
            // The denominator is the sum of 5 + l × fStep for l = 1 to 5, that is 25 + 15 × fStep;
            // layer 1's term is the numerator.
            float fShare = (5 + 1 * fStep) / (25 * (fStep / 2 + 1) + 5 * fStep / 2);
            Assert.Equal(aRow.nCountSkill * 0.3f * fShare / (4f * aRow.m_nskill1), ltSkill1[0], 4);
            Assert.Equal(aRow.nCountGold * 0.3f * fShare / (1f * aRow.m_ngolditem2), ltGold1[1], 4);
            // Slots 2 to 4 are bosses: weight 1 for skills, and the row's own weights for
            // high-level skill drops.
            Assert.Equal(new float[] { 1, 1, 1 }, ltSkill1.GetRange(2, 3));
            Assert.Equal(new[] { aRow.fskillhiglvitemw1, aRow.fskillhiglvitemw2, aRow.fskillhiglvitemw3 }, ltHig1.GetRange(2, 3));
            Assert.True(ltSkill5[0] < ltSkill1[0] && ltGold5[1] < ltGold1[1]);

            // a stage with no drop row leaves the weights as they were
            U3DToHotFixHelp.GetItemDrop(99, 9, 5, 1, 4f, 1f);
            // No new lists were made, so the reference from layer 5 is still the current one.
            Assert.Same(ltSkill5, aData.m_ltSceneSkillItemDrop);
        }
    }
}
