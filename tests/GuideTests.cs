using System.Text.RegularExpressions;
using HotFix;
using Server;
using Xunit;

namespace Tests
{
    /// <summary>The new player's guide: the first fight, back in the lobby, and the steps the lobby opens after.</summary>
    public class GuideTests
    {
        [Fact]
        public void AfterTheFirstFightTheLobbyLeadsThroughTheSkillStepsAndTheNextLoginOpensTheBottleStep()
        {
            using (Play p = new Play())
            {
                PlayerState aPlayer = null;
                // The server hands each new player to this callback, so the saved guide steps can
                // be read after the run.
                p.m_aServer.OnNewPlayer = a => aPlayer = a;
                // The long wait gives the first fight time to reach the victory asserted below
                // before Reward_ButtonBack is clicked.
                string s = p.Run(Play.FromLobby("click chuangguan_Button", "wait 1", "click ChuangGuan_ButtonChuangGuan", "wait 150",
                    "click Reward_ButtonBack", "wait 4", "show", "click bottombg_skill/Button", "wait 0.5", "click SkillCard_Item_0", "wait 0.3", "show",
                    "click CommonBack", "wait 0.3", "show", "click bg", "wait 0.3", "show"));
                string strLobby = Play.Show(s, 0);
                Assert.Contains("Key_ChuangGuanVictory", s);
                Assert.DoesNotContain("Exception", s);
                // Only one lobby: coming back from the fight must not stack a second one.
                Assert.Single(Regex.Matches(strLobby, "UI_HotFix_Lobby"));
                Assert.Contains("Text [在这里选择出战技能。]", strLobby);
                Assert.Contains("Text [选好了就回大厅吧。]", Play.Show(s, 1));
                Assert.Contains("Text [点击技能可以替换。]", Play.Show(s, 2));
                // After the last skill step, no guide is left on the screen.
                Assert.DoesNotContain("GuideUI", Play.Show(s, 3));
                // saved as they finished: the stage step, the first fight, the two skill steps
                Assert.Equal("1:4:2:3:", aPlayer.mapClientSave[ClientSaveDataKey.Key_Guide]);

                // the fight is behind: the next lobby goes on to the drifting bottle, not the skill steps again
                s = p.Run(Play.FromLobby("show", "click bg", "wait 0.3", "show"));
                Assert.Contains("Text [漂流瓶里有惊喜。]", Play.Show(s, 0));
                Assert.DoesNotContain("GuideUI", Play.Show(s, 1));
                Assert.Equal("1:4:2:3:5:", aPlayer.mapClientSave[ClientSaveDataKey.Key_Guide]);
            }
        }
    }
}
