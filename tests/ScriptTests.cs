using System;
using System.Collections.Generic;
using System.IO;
using ExcruciatingGuitarVoyage;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Records the type of every message its object receives.
    /// </summary>
    class ScriptProbe : GameComponent
    {
        public List<string> m_received = new List<string>();

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
        }

        public override void sendMessage(Message msg)
        {
            m_received.Add(msg.GetType().Name);
        }
    }

    /// <summary>
    /// One script that uses every step (Content\scripts\script_all_steps.script), started by a
    /// run_script_on_trigger object in the characters' level and run to its end in the game state.
    /// </summary>
    public class ScriptTests
    {
        static TestGame Start()
        {
            // The test's item catalogue stands in for the shipped one.
            TestGame game = TestGame.InGame("Data/inv_catalogue.xml");
            ComponentBuilder.registerBuilder("script_probe", new Builder<ScriptProbe>());
            game.Resource.getLanguage().addLanguage("Data\\chars_language.xml");
            game.Resource.getGameObjectManager().loadScene("Content\\Scenes\\chars_level.scene");
            return game;
        }

        static int Var(string name)
        {
            return GlobalScriptVariables.getValueI(name);
        }

        [Fact]
        public void EveryStepRunsFromATriggerToTheEndOfTheScript()
        {
            using (TestGame game = Start())
            {
                GameObject runner = game.Add("<o name='all_runner'><component type='position'/><component type='talkable'/><component type='script_probe'/><component type='run_script_on_trigger' script='script_all_steps.script' once='true'/></o>");
                GameObject probe = game.Add("<o name='all_probe'><component type='position'/><component type='script_probe'/><component type='sequencer'><sequences><sequence name='all_seq' sequence='nobody' speed='1'/></sequences></component></o>");
                game.Add("<o name='all_node'><component type='position' x='7' y='-1'/></o>");
                game.Add("<o name='all_npc'><component type='position' x='14' y='-1.2'/><component type='physics_body' w='1' h='2'/><component type='animate'/><component type='humanoid_physics' speed='5'/><component type='ai_walk'/><component type='talkable'/><component type='ai_climb_ladder'/></o>");
                game.Add("<o name='all_lift'><component type='position'/><component type='lift' speed='10'><stop x='0' y='0'/><stop x='0' y='-5'/></component></o>");
                game.Add("<o name='all_can'><component type='position'/><component type='position'/><component type='color'/><component type='alpha'/><component type='light_can' in_pos='0' out_pos='1'/></o>");
                game.Add("<o><component type='camera_controller'/><component type='objective_list'/><component type='decision_select'/></o>");
                game.Add("<o><component type='human_player' index='0' health='1' gx='0' gy='0'/></o>");
                game.Run(0.5f);

                // The first frame runs every step up to the decision, which holds the script.
                StringWriter console = new StringWriter();
                TextWriter stdout = Console.Out;
                Console.SetOut(console);
                runner.sendMessage(new MessageTrigger());
                game.Step(0.02f);
                Console.SetOut(stdout);
                Assert.Contains("script_all_steps start", console.ToString());
                Assert.Equal(3, Var("all_copy"));
                Assert.Equal(6, Var("all_if"));
                Assert.Equal(2, Var("all_sub"));
                Assert.Equal(0, Var("all_skipped"));
                Assert.Equal(new[] { "MessageTrigger", "MessageUntrigger", "MessageCutsceneStart", "MessageCutsceneEnd", "MessageNavHint" },
                    ((ScriptProbe)probe.getComponent("script_probe")).m_received);
                Assert.Contains("MessageUntrigger", ((ScriptProbe)runner.getComponent("script_probe")).m_received);
                Cue song = game.Resource.m_musicCue;
                Assert.True(song.IsPlaying);

                // Jump picks the only option; the script goes on to the wait, which holds it 0.5 s.
                game.Press(Keys.Space);
                game.Run(0.3f);
                Assert.Equal(7, Var("all_if"));
                Assert.Equal(0, Var("all_waited"));
                game.Run(0.3f);
                Assert.Equal(1, Var("all_waited"));
                Assert.True(song.IsStopped);
                Assert.Null(game.Resource.m_musicCue);
                // The music effect has eased to its target at 25 a second.
                Assert.Equal(10.0f, TestGame.Field<float>(game.Resource, "m_musicEffect"));

                // The walk past the ladder, two lines of 1.5 s and the lift ride; then the level is unloaded
                // for the next one.
                game.Run(6.0f);
                Assert.Equal(1, Var("all_end"));
                Assert.Equal("Content\\Scenes\\chars_level.scene", game.Resource.getCurrentGameInfo().getLevelName());
                Assert.Null(game.Resource.getGameObjectManager().getObjectByTagName("all_runner"));
            }
        }
    }
}
