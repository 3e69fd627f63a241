using System;
using System.IO;
using ExcruciatingGuitarVoyage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Menu, play, pause, level change and saves, driven by keys through the states as Game1 joins them.
    /// The save files the game writes in its per-user folder are removed before and after each test.
    /// </summary>
    public class MenuTests : IDisposable
    {
        public MenuTests()
        {
            TestGame.ClearSaves();
        }

        public void Dispose()
        {
            TestGame.ClearSaves();
        }

        // Holding Down for four frames moves a MenuTool one enabled item down.
        static void Down(TestGame g, int items)
        {
            for (int i = 0; i < items; i++)
            {
                Keyboard.SetKeyDown(Keys.Down, true);
                for (int f = 0; f < 4; f++)
                {
                    g.Step(1 / 60.0f);
                }
                Keyboard.SetKeyDown(Keys.Down, false);
                g.Step(1 / 60.0f);
            }
        }

        [Fact]
        public void NewGamePlaysPausesKeepsDetailAcrossRestartAndQuits()
        {
            bool lowDetail;
            using (TestGame g = new TestGame())
            {
                CurrentGameInfo info = g.Resource.getCurrentGameInfo();
                g.States.start("main_menu");
                g.Press(Keys.Enter);
                Assert.Equal("game", g.CurrentState);
                Assert.Equal(CurrentGameInfo.startLevel, info.getLevelName());
                Assert.True(info.m_running && info.m_rendering);

                g.Press(Keys.Escape);
                Assert.Equal("pause", g.CurrentState);
                Assert.False(info.m_running);
                lowDetail = g.Resource.getPostProcess().isLowDetail();
                Down(g, 1);
                g.Press(Keys.Enter);
                Assert.NotEqual(lowDetail, g.Resource.getPostProcess().isLowDetail());
                Down(g, 1);
                g.Press(Keys.Enter);
                Assert.Equal("main_menu", g.CurrentState);
            }

            using (TestGame g = new TestGame())
            {
                // The detail setting read at start-up takes effect with the first frame drawn.
                g.Step(1 / 60.0f);
                Assert.NotEqual(lowDetail, g.Resource.getPostProcess().isLowDetail());
                // New game saved the first chapter, so the menu walks New game, Chapter 1, Unlock, Quit.
                g.States.start("main_menu");
                Down(g, 3);
                g.Press(Keys.Enter);
                Assert.True(TestGame.Exiting);
            }
        }

        [Fact]
        public void UnlockScreenIsLeftOnlyByPadBAndCopiesTheReachedChaptersSave()
        {
            using (TestGame g = new TestGame())
            {
                // As loading a level named "intro" does. With no saves the menu walks New game, Unlock, Quit.
                StateLoadLevel.m_reachedChap1 = true;
                g.States.start("main_menu");
                Down(g, 1);
                g.Press(Keys.Enter);
                foreach (Keys k in new[] { Keys.Escape, Keys.Enter, Keys.Back, Keys.Space })
                {
                    g.Press(k);
                }
                Assert.Equal("manual_upgrade", g.CurrentState);

                GamePad.SetButtonDown((PlayerIndex)0, Buttons.B, true);
                g.Step(1 / 60.0f);
                GamePad.SetButtonDown((PlayerIndex)0, Buttons.B, false);
                StateLoadLevel.m_reachedChap1 = false;
                Assert.Equal("main_menu", g.CurrentState);
                Assert.Equal(File.ReadAllBytes("Content/def_saves/egv0.dat"), File.ReadAllBytes(Path.Combine(TestGame.SaveFolder, "egv0.dat")));
                Assert.False(File.Exists(Path.Combine(TestGame.SaveFolder, "egv1.dat")));
            }
        }

        [Fact]
        public void ChangeLevelAutosavesTheMenuContinuesFromThatSaveAndNewGameForgetsIt()
        {
            string start = CurrentGameInfo.startLevel;
            CurrentGameInfo.startLevel = "Content\\Scenes\\menu_start.scene";
            try
            {
                using (TestGame g = TestGame.InGame("Data/inv_catalogue.xml"))
                {
                    CurrentGameInfo info = g.Resource.getCurrentGameInfo();
                    InventoryManager inventory = g.Resource.getInventory();
                    g.States.start("main_menu");
                    // menu_start's script changes to menu_next (saved as post 1), whose script gives an item,
                    // adds an objective, sets a variable and ends the game.
                    g.Press(Keys.Enter);
                    g.Run(0.1f);
                    Assert.Equal("main_menu", g.CurrentState);
                    Assert.Equal("Menu test chapter", g.Resource.getTitle("1"));

                    info.setLevelName("");
                    Down(g, 2);
                    g.Press(Keys.Enter);
                    Assert.Equal("game", g.CurrentState);
                    Assert.Equal("Content\\Scenes\\menu_next.scene", info.getLevelName());
                    g.Run(0.1f);
                    Assert.Equal("main_menu", g.CurrentState);

                    // New game forgets all of the game played before.
                    inventory.cycle(1);
                    Assert.NotNull(inventory.getCurrentItem());
                    CurrentGameInfo.startLevel = start;
                    g.Press(Keys.Enter);
                    Assert.Equal(start, info.getLevelName());
                    Assert.Empty(GlobalScriptVariables.getVars());
                    Assert.DoesNotContain(inventory.getList(), i => i.hasEverHad());
                    Assert.Null(inventory.getCurrentItem());
                    MemoryStream objectives = new MemoryStream();
                    ComponentObjectiveList.serialise(new BinaryWriter(objectives));
                    Assert.Equal(new byte[4], objectives.ToArray());

                    // A chapter save cut short loads none of it: the game starts clean, as a new game does.
                    g.Press(Keys.Escape);
                    Down(g, 2);
                    g.Press(Keys.Enter);
                    string chapter = Path.Combine(TestGame.SaveFolder, "egv1.dat");
                    byte[] save = File.ReadAllBytes(chapter);
                    Array.Resize(ref save, save.Length - 2);
                    File.WriteAllBytes(chapter, save);
                    Down(g, 2);
                    g.Press(Keys.Enter);
                    Assert.Equal(start, info.getLevelName());
                }
            }
            finally
            {
                CurrentGameInfo.startLevel = start;
            }
        }
    }
}
