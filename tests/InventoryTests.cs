/*
 * Drives the inventory and the objective list through scripts queued in a running level built from
 * the test's item catalogue. Items are given, selected with PageUp and PageDown, used with Ctrl on
 * a door's key script, and taken, while inv_check.script reports four conditions as a digit
 * string. Objectives are read back by serialising the static list into memory, then saved, lost
 * and restored from both the save and the settings.
 */
using System.Collections.Generic;
using System.IO;
using ExcruciatingGuitarVoyage;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Inventory and objectives, driven by scripts in a running level with the test's own item catalogue.
    /// </summary>
    public class InventoryTests
    {
        /// <summary>
        /// All scripts are queued before the single 0.02 s step, so callers read their results
        /// straight after this returns.
        /// </summary>
        static void RunScripts(TestGame game, params string[] scripts)
        {
            foreach (string s in scripts)
            {
                game.Resource.getScriptManager().queueScript(s, "");
            }
            game.Step(0.02f);
        }

        static string Conditions(TestGame game)
        {
            // Joins inv_has, inv_not, inv_ever and inv_evernot in that order; for example "0100"
            // before anything is given has only inv_not at 1.
            RunScripts(game, "inv_check.script");
            return "" + GlobalScriptVariables.getValueI("inv_has") + GlobalScriptVariables.getValueI("inv_not") +
                GlobalScriptVariables.getValueI("inv_ever") + GlobalScriptVariables.getValueI("inv_evernot");
        }

        [Fact]
        public void GivenItemIsListedSelectedUsedAndSeenByConditions()
        {
            using (TestGame game = TestGame.InGame("Data/inv_catalogue.xml"))
            {
                game.Resource.getLanguage().addLanguage("Data\\inv_language.xml");
                GameObject player = game.Add("<o><component type='human_player' index='0' health='1' gx='0' gy='0'/></o>");
                GameObject hero = game.Add("<o name='hero'><component type='position' x='0' y='0'/><component type='physics_body' w='1' h='2'/><component type='environmental_effect'/><component type='action_user'/><component type='inventory_display'/></o>");
                // The door's sensor is 50 high and half a unit from the hero, so the hero overlaps
                // it; its key_script ties inv_key to inv_unlock.script.
                game.Add("<o name='door'><component type='position' x='0.5' y='0'/><component type='physics_body' w='1' h='50' static='true' sensor='true'/><component type='context_script' script='inv_check.script' description='inv_look' description_item='inv_use'><key_script key='inv_key' script='inv_unlock.script'/></component></o>");
                ((ComponentHumanPlayer)player.getComponent("human_player")).setControlling("hero");
                game.Run(0.1f);
                InventoryManager inventory = game.Resource.getInventory();
                Assert.Equal("0100", Conditions(game));

                // The door's item prompt (second slot, Ctrl) does nothing while the empty slot is selected.
                game.Press(Keys.LeftControl);
                Assert.Equal(0, GlobalScriptVariables.getValueI("inv_unlocked"));

                RunScripts(game, "inv_give.script");
                // After inv_give.script the first and third digits are 1, and the display counts
                // one item got.
                Assert.Equal("1010", Conditions(game));
                Assert.Equal(1, TestGame.Field<int>(hero.getComponent("inventory_display"), "m_numGot"));

                // Cycling goes from the empty slot to the held item and wraps back.
                game.Press(Keys.PageUp);
                Assert.Equal("inv_key", inventory.getCurrentItem().getKey());
                // The cycle holds only the empty slot and the key, so a second PageUp returns to
                // null; PageDown then lands on the key again, checked by its display name.
                game.Press(Keys.PageUp);
                Assert.Null(inventory.getCurrentItem());
                game.Press(Keys.PageDown);
                Assert.Equal("Rusty key", inventory.getCurrentItem().getName());

                game.Press(Keys.LeftControl);
                // With the key selected, Ctrl runs the door's key script, and inv_unlocked is read
                // after one more step.
                game.Step(0.02f);
                Assert.Equal(1, GlobalScriptVariables.getValueI("inv_unlocked"));

                // Taking it clears "has" and the selection but keeps "hasever".
                RunScripts(game, "inv_take.script");
                Assert.Null(inventory.getCurrentItem());
                // "0111": inv_has is 0 while the other three are 1.
                Assert.Equal("0111", Conditions(game));
            }
        }

        static List<string> Objectives()
        {
            MemoryStream ms = new MemoryStream();
            // serialise writes a count followed by one string and one flag per objective; the loop
            // reads them back in that order.
            ComponentObjectiveList.serialise(new BinaryWriter(ms));
            BinaryReader reader = new BinaryReader(new MemoryStream(ms.ToArray()));
            List<string> list = new List<string>();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                // C# evaluates operands left to right, so each name is read before its flag.
                list.Add(reader.ReadString() + (reader.ReadBoolean() ? " (done)" : ""));
            }
            return list;
        }

        [Fact]
        public void ObjectivesAndItemsAreKeptInTheSaveAndTheSettings()
        {
            using (TestGame game = TestGame.InGame("Data/inv_catalogue.xml"))
            {
                GameResource gr = game.Resource;
                // The objective list is static, so it is cleared before this test adds its own
                // objectives.
                ComponentObjectiveList.clear();
                game.Add("<o><component type='objective_list'/></o>");
                RunScripts(game, "inv_give.script", "inv_objectives.script");
                List<string> expected = new List<string> { "Find the map", "Open the door (done)" };
                Assert.Equal(expected, Objectives());

                gr.m_saveTitle = "Inventory test";
                // The save and the settings are both written before the list is changed below.
                gr.save("inv");
                Assert.True(gr.m_lastSaveWorked);
                gr.saveSettings();

                RunScripts(game, "inv_lose.script");
                // After inv_lose.script three entries are listed, so the list no longer matches
                // the saved one.
                Assert.Equal(3, Objectives().Count);
                gr.load("inv");
                Assert.Equal(expected, Objectives());
                // Loading the save brings back the two objectives and the key as currently held.
                Assert.True(gr.getInventory().getItem("inv_key").hasCurrently());

                RunScripts(game, "inv_lose.script");
                // Loading the settings alone also restores the objective list, so objectives are
                // kept there as well as in the save.
                gr.loadSettings();
                Assert.Equal(expected, Objectives());
            }
        }
    }
}
