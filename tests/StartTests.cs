/*
 * Starts a host process against an in-process server through Play and checks the screen dumps it
 * prints after each "show". The tests cover entering the lobby, losing the server and getting it
 * back, and a server that answers not open. Each test uses its own Play, so each one gets fresh
 * ports and its own prefs file.
 */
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
                // The login dump runs from the first "> show" up to the first "> click". The enter
                // click is typed after that first show, so this slice holds only the login screen.
                string strLogin = strOut.Substring(strOut.IndexOf("> show"), strOut.IndexOf("> click") - strOut.IndexOf("> show"));
                Assert.Contains("Text_Tips [本地一服]", strLogin);
                string strLobby = Play.LastShow(strOut);
                Assert.Contains("jinbi_Text_num [1000]", strLobby);
                Assert.Contains("zuanshi_Text_num [100]", strLobby);
                Assert.Contains("hero_Text_lv [1]", strLobby);
            }
        }

        [Fact]
        public void LosingTheServerShowsReconnectAndItsReturnResumes()
        {
            using (Play aPlay = new Play())
            {
                // The first show comes 2 seconds after the server stops, and the last comes 5
                // seconds after it starts again.
                string strOut = aPlay.Run("wait 2", "click Text_EnterBtn", "wait 3", "server stop", "wait 2", "show", "server start", "wait 5", "show");
                // The slice runs from the first show up to the last one, so it holds the dump
                // taken while the server was down.
                string strLost = strOut.Substring(strOut.IndexOf("> show"), strOut.LastIndexOf("> show") - strOut.IndexOf("> show"));
                Assert.Contains("ReconnectUI", strLost);
                string strBack = Play.LastShow(strOut);
                Assert.DoesNotContain("ReconnectUI", strBack);
                Assert.Contains("jinbi_Text_num [1000]", strBack);
            }
        }

        [Fact]
        public void AWebLoginThatAnswersServerNotOpenShowsTheMessageAndNoEnter()
        {
            using (Play aPlay = new Play())
            {
                // The flag is set before Run, so the host's very first web login already gets the
                // not-open answer.
                aPlay.m_aServer.bServerOpen = false;
                string strShow = Play.LastShow(aPlay.Run("wait 2", "show"));
                Assert.Contains("Text_Msg [开服时间", strShow);
                Assert.DoesNotContain("Text_EnterBtn", strShow);
            }
        }
    }
}
