using System;
using ExcruciatingGuitarVoyage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Characters in a level of their own (Content\Scenes\chars_level.scene): ground with a ladder up
    /// to a platform, the player at 0, a fire area and a torch to its left, a character with a node to
    /// walk to on the right, and a mine cart on a track from 50 to 58.
    /// </summary>
    public class CharacterTests
    {
        static TestGame StartLevel()
        {
            TestGame game = new TestGame();
            game.Resource.getGameObjectManager().loadScene("Content\\Scenes\\chars_level.scene");
            game.Resource.getCurrentGameInfo().m_running = true;
            ((ComponentHumanPlayer)Component(game, "chars_player", "human_player")).setControlling("chars_player");
            return game;
        }

        static GameComponent Component(TestGame game, string tag, string type)
        {
            return game.Resource.getGameObjectManager().getObjectByTagName(tag).getComponent(type);
        }

        static Vector3 Pos(TestGame game, string tag)
        {
            return TestGame.PositionOf(game.Resource.getGameObjectManager().getObjectByTagName(tag));
        }

        static void Hold(TestGame game, Keys key, float seconds)
        {
            Keyboard.SetKeyDown(key, true);
            game.Run(seconds);
            Keyboard.SetKeyDown(key, false);
            game.Step(1.0f / 60.0f);
        }

        [Fact]
        public void PlayerWalksTurnsJumpsOnlyWhenStandingAndClimbsALadder()
        {
            using (TestGame game = StartLevel())
            {
                ComponentAnimate anim = (ComponentAnimate)Component(game, "chars_player", "animate");

                // Space pressed while still falling does nothing; the player lands on the ground.
                Hold(game, Keys.Space, 0.5f);
                float ground = Pos(game, "chars_player").Y;
                Assert.InRange(ground, -1.0f, -0.8f);

                // Pressed when standing, it jumps, and the player comes back down.
                Hold(game, Keys.Space, 0.2f);
                Assert.True(Pos(game, "chars_player").Y < ground - 1);
                game.Run(1.0f);
                Assert.InRange(Pos(game, "chars_player").Y, -1.0f, -0.7f);

                Hold(game, Keys.Left, 0.4f);
                Assert.True(Pos(game, "chars_player").X < -1.5f);
                Assert.True(anim.isFlipped());

                // Right to the ladder, down on its foot, up it to the top, and off it on to the platform.
                Hold(game, Keys.Right, 2.3f);
                Assert.False(anim.isFlipped());
                Assert.InRange(Pos(game, "chars_player").X, 9.0f, 10.0f);
                // Climbing down at the ladder's foot stops on the ground.
                Hold(game, Keys.Down, 1.5f);
                Assert.InRange(Pos(game, "chars_player").Y, -1.0f, -0.8f);
                Hold(game, Keys.Up, 2.5f);
                Assert.InRange(Pos(game, "chars_player").Y, -11.0f, -10.6f);
                Hold(game, Keys.Right, 1.0f);
                game.Run(0.5f);
                Assert.True(Pos(game, "chars_player").X > 12);
                Assert.InRange(Pos(game, "chars_player").Y, -11.0f, -10.6f);
            }
        }

        [Fact]
        public void MineCartCarriesItsRiderToTheTracksEnd()
        {
            using (TestGame game = StartLevel())
            {
                // The cart (before the player in the scene) rides from 50 to 58 and leaves the rider there.
                GameObject player = game.Resource.getGameObjectManager().getObjectByTagName("chars_player");
                player.sendMessage(new MessageTeleport(new Vector3(50, -1.2f, 0), 0));
                game.Run(0.2f);
                Hold(game, Keys.LeftShift, 0.1f);
                game.Run(0.3f);
                Assert.InRange(Pos(game, "chars_player").X, 52, 57);
                game.Run(1.0f);
                Assert.InRange(Pos(game, "chars_player").X, 57.5f, 58.5f);
                Assert.InRange(Pos(game, "chars_player").Y, -1.0f, -0.8f);
            }
        }

        [Fact]
        public void ReversingCartRidesBackThroughEachTrackOfItsChain()
        {
            using (TestGame game = StartLevel())
            {
                // Tracks a (100 to 110), b (110 to 120) and c (120 to 125) are joined in turn; each is added
                // before the one that leads to it.
                GameObject cart = game.Add("<o><component type='position' x='100' y='-20'/><component type='position'/><component type='position'/><component type='mine_cart' track='rev_a' reverse='true' ax='0' ay='0' bx='0' by='0'/></o>");
                float x = 125;
                foreach (string t in new[] { "c", "b", "a" })
                {
                    game.Add("<o name='rev_" + t + "'><component type='mine_track' pattern='rev_" + t + "' texture='rail' texture2='wood'/></o>");
                    game.Add("<o name='rev_" + t + "_1'><component type='position' x='" + x + "' y='-20'/></o>");
                    game.Add("<o name='rev_" + t + "_0'><component type='position' x='" + (x - 5) + "' y='-20'/></o>");
                    x -= 10;
                }
                game.Resource.getGameObjectManager().getObjectByTagName("rev_a").sendMessage(new MessageNavHint("rev_b"));
                game.Resource.getGameObjectManager().getObjectByTagName("rev_b").sendMessage(new MessageNavHint("rev_c"));
                game.Step(1.0f / 60.0f);
                cart.sendMessage(new MessageNavHint("chars_player"));

                // Out to 125 and back to 100, a quarter unit a frame, never jumping a track.
                float last = TestGame.PositionOf(cart).X, furthest = last;
                for (int i = 0; i < 240; i++)
                {
                    game.Step(1.0f / 60.0f);
                    float now = TestGame.PositionOf(cart).X;
                    Assert.InRange(now - last, -1.0f, 1.0f);
                    furthest = Math.Max(furthest, now);
                    last = now;
                }
                Assert.InRange(furthest, 124.5f, 125.0f);
                Assert.InRange(last, 100.0f, 100.5f);
            }
        }

        [Fact]
        public void ScriptWalksACharacterToANodeThenItSpeaksForTheLineDelay()
        {
            using (TestGame game = StartLevel())
            {
                game.Resource.getLanguage().addLanguage("Data\\chars_language.xml");
                ComponentAIWalk walk = (ComponentAIWalk)Component(game, "chars_npc", "ai_walk");
                ComponentTalkable talk = (ComponentTalkable)Component(game, "chars_npc", "talkable");
                game.Resource.getScriptManager().queueScript("chars_walk_talk.script", null);

                game.Run(0.5f);
                Assert.True(walk.isWalking());
                Assert.InRange(Pos(game, "chars_npc").X, 31, 35);

                // The walk ends at the node (6 units at 5 per second), then the 1.5 s line shows
                // in the main slot while the script waits.
                game.Run(1.5f);
                Assert.False(walk.isWalking());
                Assert.InRange(Pos(game, "chars_npc").X, 36, 36.5f);
                Assert.True(talk.isTalking());
                Assert.Single(ComponentTalkable.m_mainSlotQueue);
                Assert.Equal(0, GlobalScriptVariables.getValueI("chars_done"));

                game.Run(1.0f);
                Assert.False(talk.isTalking());
                Assert.Empty(ComponentTalkable.m_mainSlotQueue);
                Assert.Equal(1, GlobalScriptVariables.getValueI("chars_done"));

                // The skip control (Back) ends a line before its delay.
                talk.speak("chars_hello");
                game.Step(1.0f / 60.0f);
                Assert.True(talk.isTalking());
                Hold(game, Keys.Back, 1.0f / 60.0f);
                Assert.False(talk.isTalking());
            }
        }

        [Fact]
        public void LineSpokenOutsideTheMainSlotShowsAboveItsSpeaker()
        {
            using (TestGame game = StartLevel())
            {
                game.Resource.getLanguage().addLanguage("Data\\chars_language.xml");
                // The world camera looks at the speaker, as a camera controller following it would.
                Camera cam = game.Resource.getRenderScene().getCamera();
                cam.m_pos = new Vector3(30, -1, -30);
                cam.m_lookAt = new Vector3(30, -1, 0);
                GameForm window = new GameForm(game);
                game.GraphicsDevice.m_window = window;
                ((ComponentTalkable)Component(game, "chars_npc", "talkable")).speak("chars_hello");
                game.Step(1.0f / 60.0f);

                // Centred on the speaker at the middle of the 1280x720 screen, above it.
                GameForm.Line line = window.m_drawing.Find(l => l.m_text == "Hello there.");
                Assert.InRange(line.m_x, 500, 640);
                Assert.InRange(line.m_y, 200, 340);
            }
        }

        [Fact]
        public void FireAreaSetsThePlayerOnFireUntilItsTimeAndThePlayerLightsATorch()
        {
            using (TestGame game = StartLevel())
            {
                ComponentEnvironmentalEffect effect = (ComponentEnvironmentalEffect)Component(game, "chars_player", "environmental_effect");
                game.Run(0.2f);
                Assert.True(effect.isNormal());

                // Into the fire area: on fire, which is what hides the action prompts.
                Hold(game, Keys.Left, 1.2f);
                Assert.False(effect.isNormal());

                // Staying in the area does not renew it: it ends after the player's 1 s.
                game.Run(1.2f);
                Assert.True(effect.isNormal());

                // Out and back in, then on to the torch while burning: the torch lights, adding a fire
                // object above itself.
                int before = game.Resource.getGameObjectManager().numObjects();
                Hold(game, Keys.Right, 0.4f);
                Hold(game, Keys.Left, 1.5f);
                Assert.Equal(before + 1, game.Resource.getGameObjectManager().numObjects());
                GameObject fire = game.Resource.getGameObjectManager().getObjectsByTypeName("fire")[0];
                Assert.Equal(new Vector3(-9.5f, -2, 0), TestGame.PositionOf(fire));
            }
        }
    }
}
