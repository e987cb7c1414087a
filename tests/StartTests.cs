using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartSignsInAndEntersTheLobbyWithTheServersMoney()
        {
            using (Play aPlay = new Play())
            {
                string strOut = aPlay.Run("wait 2", "show", "click Text_EnterBtn", "wait 3", "show");
                string strLogin = strOut.Substring(strOut.IndexOf("> show"), strOut.IndexOf("> click") - strOut.IndexOf("> show"));
                Assert.Contains("Text_Tips [本地一服]", strLogin);
                string strLobby = Play.LastShow(strOut);
                Assert.Contains("jinbi_Text_num [1000]", strLobby);
                Assert.Contains("zuanshi_Text_num [100]", strLobby);
                Assert.Contains("hero_Text_lv [1]", strLobby);
            }
        }
    }
}
