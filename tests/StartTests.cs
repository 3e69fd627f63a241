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
            // DataNode reads the file by its given path and checks the lower-cased path against the table.
            string[] paths = { "Content/scripts/test_script.script", "content/scripts/test_script.script" };
            using (TestGame game = new TestGame())
            {
                try
                {
                    foreach (string p in paths)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(p));
                        File.WriteAllText(p, "<script><set_int variable='x' value='1'/></script>");
                    }
                    game.Resource.getScriptManager().queueScript("test_script.script", "");
                    Assert.True(TestGame.Exiting);
                }
                finally
                {
                    foreach (string p in paths)
                    {
                        File.Delete(p);
                    }
                }
            }
        }
    }
}
