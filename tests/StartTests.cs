/*
 * Runs a fresh TestGame through start-up checks: the splash states must reach the login state
 * within a frame budget, Alt+Enter must flip full screen once per new Enter press, and queuing a
 * script written over a listed one must set the exit flag. Each test builds its own game and
 * disposes it, which stops the update thread and resets the exit flag.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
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
                // Caps the wait at 1800 frames of 1/60 s, 30 seconds of game time, so a stuck
                // splash fails the assertion instead of looping forever.
                for (int i = 0; i < 60 * 30 && game.CurrentState == "splasher"; i++)
                {
                    game.Step(1.0f / 60.0f);
                }
                Assert.Equal("ww_login", game.CurrentState);
                Assert.False(TestGame.Exiting);
            }
        }

        [Fact]
        public void AltEnterTogglesFullScreenOnceAPress()
        {
            using (TestGame game = new TestGame())
            {
                GraphicsDeviceManager graphics = TestGame.Field<GraphicsDeviceManager>(game, "m_graphics");
                Assert.True(graphics.IsFullScreen);
                Keyboard.SetKeyDown(Keys.LeftAlt, true);
                Keyboard.SetKeyDown(Keys.Enter, true);
                // Zero elapsed time runs only the input handling; the update thread takes no step.
                game.UpdateWithoutTime();
                Assert.False(graphics.IsFullScreen);
                Assert.Equal(1280, graphics.PreferredBackBufferWidth);

                // Enter held on does not toggle again; pressed anew it does.
                game.UpdateWithoutTime();
                Assert.False(graphics.IsFullScreen);
                Keyboard.SetKeyDown(Keys.Enter, false);
                // Releasing Enter for one update makes the next press count as new.
                game.UpdateWithoutTime();
                Keyboard.SetKeyDown(Keys.Enter, true);
                game.UpdateWithoutTime();
                Assert.True(graphics.IsFullScreen);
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
                    // The flag is already set when queueScript returns.
                    Assert.True(TestGame.Exiting);
                }
                finally
                {
                    // Runs even when an assertion fails, so no later test reads the written script
                    // from the shared Content folder.
                    File.Delete(path);
                }
            }
        }
    }
}
