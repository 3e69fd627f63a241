using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Start-up as Game1 joins it: content, builders and states, then the splash screens.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartsThroughTheSplashScreensToTheLogin()
        {
            using (TestGame game = new TestGame())
            {
                Assert.Equal("splasher", game.CurrentState);
                for (int i = 0; i < 60 * 30 && game.CurrentState == "splasher"; i++)
                {
                    game.Step(1.0f / 60.0f);
                }
                Assert.Equal("ww_login", game.CurrentState);
                Assert.False(TestGame.Exiting);
            }
        }

        [Fact]
        public void ChangedCopyOfAListedScriptMakesTheGameExit()
        {
            // The script is stored only where the game reads scripts; the table is keyed by the lower-cased path.
            string path = "Content/scripts/test_script.script";
            using (TestGame game = new TestGame())
            {
                try
                {
                    File.WriteAllText(path, "<script><set_int variable='x' value='1'/></script>");
                    game.Resource.getScriptManager().queueScript("test_script.script", "");
                    Assert.True(TestGame.Exiting);
                }
                finally
                {
                    File.Delete(path);
                }
            }
        }
    }
}
