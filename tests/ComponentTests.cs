/*
 * Each test builds objects from inline XML with game.Add inside TestGame.InGame, drives them with
 * messages, key presses and fixed Run or Step time, then checks positions, angles, script
 * variables or cues. Private fields such as sprite textures and audio cues are read by reflection
 * through TestGame.Field. Several tests count runs of test_mark.script through the global variable
 * marks. Near and AngleOf are shared helpers that compare points within a tolerance and read a
 * direction from a position component's matrix.
 */
using System;
using ExcruciatingGuitarVoyage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The registered components that had no class, each on objects built through ComponentBuilder in a
    /// running level.
    /// </summary>
    public class ComponentTests
    {
        /// <summary>
        /// Passes when the two points lie within 0.001 of each other, so results of float stepping
        /// can be checked without exact equality.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.InRange((expected - actual).Length(), 0.0f, 0.001f);
        }

        /// <summary>
        /// position is the index among the object's position components, which matters for objects
        /// carrying more than one, such as the valve, which is read at index 1.
        /// </summary>
        static float AngleOf(GameObject o, int position = 0)
        {
            // Maps the point (1, 0) through the component's matrix and returns its atan2, in
            // radians between -π and π; for a component at the origin this is its rotation.
            Vector2 x = Vector2.Transform(new Vector2(1, 0), ((ComponentPosition)o.getComponent("position", position)).getMatrix());
            return (float)Math.Atan2(x.Y, x.X);
        }

        [Fact]
        public void MoversMoveTheirObjects()
        {
            using (TestGame game = TestGame.InGame())
            {
                // At vx 2 the mover covers 1 unit in the 0.5 s run, hence the 0.9 to 1.1 range at
                // the first check.
                GameObject mover = game.Add("<o><component type='position' x='0' y='0'/><component type='linear_move' vx='2' vy='0' time='1'/></o>");
                // At speed 10 the 5-unit hop to (3, 4) takes 0.5 s, so the flyer has just arrived
                // at the first check.
                GameObject flyer = game.Add("<o><component type='position' x='0' y='0'/><component type='fly_to_node' speed='10'/></o>");
                game.Add("<o name='dest'><component type='position' x='3' y='4'/></o>");
                // At speed 2 for 0.5 s the spinner has turned about 1 radian by the first check.
                GameObject spinner = game.Add("<o><component type='position'/><component type='quiz_spinner' speed='2'/></o>");
                flyer.sendMessage(new MessageNavHint("dest"));
                spinner.sendMessage(new MessageTrigger());

                game.Run(0.5f);
                Assert.InRange(TestGame.PositionOf(mover).X, 0.9f, 1.1f);
                Near(new Vector3(3, 4, 0), TestGame.PositionOf(flyer));
                Assert.InRange(AngleOf(spinner), 0.9f, 1.1f);

                // linear_move goes back to its base position after its time; the spinner stops when untriggered.
                spinner.sendMessage(new MessageUntrigger());
                game.Run(0.6f);
                // By now 1.1 s have passed, beyond linear_move's time of 1, so the mover is back
                // near its base at 0.
                Assert.InRange(TestGame.PositionOf(mover).X, 0.0f, 0.5f);
                // The spinner's angle is unchanged from the first check, so it stopped turning
                // once untriggered.
                Assert.InRange(AngleOf(spinner), 0.9f, 1.1f);
            }
        }

        [Fact]
        public void LiftCarriesItsUserAndHoldsTheScriptUntilItArrives()
        {
            using (TestGame game = TestGame.InGame())
            {
                // At speed 10 the 5-unit trip between the two stops takes 0.5 s, so the lift is
                // still under way at 0.25 s and has arrived by 0.75 s.
                GameObject lift = game.Add("<o name='lift'><component type='position' x='0' y='0'/><component type='lift' speed='10'><stop x='0' y='0'/><stop x='0' y='-5'/></component></o>");
                GameObject rider = game.Add("<o name='rider'><component type='position' x='1' y='0'/></o>");
                game.Resource.getScriptManager().queueScript("test_lift_ride.script", "");

                game.Run(0.25f);
                // lift_arrived reads 0 while the lift is moving and 1 only after the second run.
                Assert.Equal(0, GlobalScriptVariables.getValueI("lift_arrived"));
                game.Run(0.5f);
                Assert.Equal(1, GlobalScriptVariables.getValueI("lift_arrived"));
                Near(new Vector3(0, -5, 0), TestGame.PositionOf(lift));
                // The rider ends 5 units lower as well, keeping its x offset of 1, so it moved
                // with the lift.
                Near(new Vector3(1, -5, 0), TestGame.PositionOf(rider));
            }
        }

        [Fact]
        public void SpawnAndTouchComponentsActOnContact()
        {
            using (TestGame game = TestGame.InGame())
            {
                // This object has no position; the marks value of 1 after one step shows its
                // script ran on spawn.
                game.Add("<o><component type='run_script_on_spawn' script='test_mark.script'/></o>");
                // A static sensor at x 10 with once set, so a single spark is expected however
                // long the walker overlaps it.
                game.Add("<o><component type='position' x='10' y='0'/><component type='physics_body' w='1' h='1' static='true' sensor='true'/><component type='spawn_on_touch' object='test_spark.object' once='true'/></o>");
                game.Add("<o name='target'><component type='position' x='-10' y='0'/><component type='physics_body' w='1' h='1' static='true'/><component type='run_script_on_fire' script_activate='test_mark.script' script_deactivate='test_mark.script'/></o>");
                GameObject walker = game.Add("<o><value type='int' name='run_scripts' value='1'/><component type='position' x='8' y='0'/><component type='physics_body' w='1' h='1'/></o>");
                // The fireball starts 4 units right of the target and moves at 20 a second towards
                // it, reaching it in about 0.2 s, inside the 0.5 s run.
                GameObject fireball = game.Add("<o><component type='position' x='-6' y='0'/><component type='physics_body' r='0.5'/><component type='fireball' vx='-20' vy='0'/></o>");

                game.Step(0.02f);
                Assert.Equal(1, GlobalScriptVariables.getValueI("marks"));

                // The walker reaches the spawner, which spawns its object once.
                ((ComponentPhysicsBody)walker.getComponent("physics_body")).setVelocity(new Vector2(10, 0));
                // From x 8 at 10 a second the walker reaches the sensor at 10 within about 0.2 s.
                game.Run(0.5f);
                Assert.Single(game.Resource.getGameObjectManager().getObjectsByTagName("spark"));

                // The fireball set the target on fire (its script ran) and destroyed itself.
                Assert.Equal(2, GlobalScriptVariables.getValueI("marks"));
                // The fireball object is still held here, so its delete mark can be checked after
                // it left the level.
                Assert.True(fireball.isMarkedForDelete());
            }
        }

        [Fact]
        public void WireConductsElectricityToItsTarget()
        {
            using (TestGame game = TestGame.InGame())
            {
                // The wire names bulb before that object exists; both messages are sent only after
                // it has been added.
                GameObject wire = game.Add("<o><component type='wire' target='bulb'/></o>");
                GameObject bulb = game.Add("<o name='bulb'><component type='environmental_effect'/></o>");
                // Fire sent to the wire leaves the bulb normal, while electric changes its state,
                // so only electricity passes along.
                wire.sendMessage(new MessageEnvironmental(ComponentEnvironmentalEffect.State.eFire, null, false));
                Assert.True(((ComponentEnvironmentalEffect)bulb.getComponent("environmental_effect")).isNormal());
                wire.sendMessage(new MessageEnvironmental(ComponentEnvironmentalEffect.State.eElectric, null, false));
                Assert.False(((ComponentEnvironmentalEffect)bulb.getComponent("environmental_effect")).isNormal());
            }
        }

        [Fact]
        public void VisualComponentsFadeFlashAndSwapSprites()
        {
            using (TestGame game = TestGame.InGame())
            {
                GameObject faded = game.Add("<o><component type='color' r='10' g='20' b='30'/><component type='alpha'/><component type='fade_in_out' speed='1'/></o>");
                ComponentColor color = (ComponentColor)faded.getComponent("color");
                // Before any update the fade has already set alpha to 0 while leaving the red
                // channel at 10.
                Assert.Equal(0, color.getColor().A);
                Assert.Equal(10, color.getColor().R);

                // The flash's time is 0.5, so after the 3.1 s run it can no longer be found by its
                // tag.
                game.Add("<o name='flash'><component type='position'/><component type='light_flash' time='0.5' size='2' texture='light.png'/></o>");
                GameObject tv = game.Add("<o><component type='position'/><component type='sprite' texture='screen_a.png' sx='1' sy='1' layer='3'/><component type='tv_screen'/></o>");
                // The sprite's texture is read before the two hints and again after the run, and
                // only the references are compared.
                Texture2D first = TestGame.Field<Texture2D>(tv.getComponent("sprite"), "m_texture");
                tv.sendMessage(new MessageNavHint("screen_a.png"));
                tv.sendMessage(new MessageNavHint("screen_b.png"));

                game.Run(3.1f);
                Assert.Null(game.Resource.getGameObjectManager().getObjectByTagName("flash"));
                Texture2D second = TestGame.Field<Texture2D>(tv.getComponent("sprite"), "m_texture");
                Assert.NotSame(first, second);
            }
        }

        [Fact]
        public void LifetimeSoundPlaysWhileItsObjectLives()
        {
            using (TestGame game = TestGame.InGame())
            {
                GameObject band = game.Add("<o><component type='position'/><component type='lifetime_sound' sound_cue='band'/><component type='band_effect' x='0' y='0'/></o>");
                // The cue is fetched once, so both assertions look at the same Cue instance.
                Cue cue = TestGame.Field<Cue>(band.getComponent("lifetime_sound"), "m_cue");
                game.Run(0.1f);
                Assert.True(cue.IsPlaying);
                band.markForDelete();
                // One step after marking the object for delete is enough for its cue to stop.
                game.Step(0.02f);
                Assert.True(cue.IsStopped);
            }
        }

        [Fact]
        public void ValveOffersItsActionAndTurns()
        {
            using (TestGame game = TestGame.InGame())
            {
                // The human player controls hero by tag; hero's action_user lets the overlapping
                // valve offer its action.
                GameObject player = game.Add("<o><component type='human_player' index='0' health='1' gx='0' gy='0'/></o>");
                GameObject hero = game.Add("<o name='hero'><component type='position' x='0' y='0'/><component type='physics_body' w='1' h='2'/><component type='environmental_effect'/><component type='action_user'/></o>");
                // The valve has two position components; the turning one is read through AngleOf
                // at index 1.
                GameObject valve = game.Add("<o><component type='position' x='0.5' y='0'/><component type='position' x='0.5' y='0'/><component type='physics_body' w='1' h='1' static='true' sensor='true'/><component type='valve' in_pos='0' out_pos='1'/></o>");
                ((ComponentHumanPlayer)player.getComponent("human_player")).setControlling("hero");
                game.Run(0.1f);

                // LeftShift takes the offered action; after 1.2 s the second position lies between
                // π/2 + 1.4 and π/2 + 1.6 radians.
                game.Press(Keys.LeftShift);
                game.Run(1.2f);
                Assert.InRange(AngleOf(valve, 1), (float)Math.PI / 2 + 1.4f, (float)Math.PI / 2 + 1.6f);

                // Untriggered, it swings back; an action taken away and offered again in one frame stays offered.
                valve.sendMessage(new MessageUntrigger());
                game.Run(1.2f);
                // Removing and re-adding the action before one step checks that the add still
                // holds within that frame; the later press then turns the valve into the same
                // range again.
                hero.sendMessage(new MessageRemoveAction(valve, null, null));
                hero.sendMessage(new MessageAddAction(valve, "Open valve", null, "valve"));
                game.Step(1 / 60.0f);
                game.Press(Keys.LeftShift);
                game.Run(1.2f);
                Assert.InRange(AngleOf(valve, 1), (float)Math.PI / 2 + 1.4f, (float)Math.PI / 2 + 1.6f);
            }
        }

        [Fact]
        public void CameraAtLinearSpeedStopsOnItsTarget()
        {
            using (TestGame game = TestGame.InGame())
            {
                ComponentCameraController controller = (ComponentCameraController)game.Add("<o><component type='camera_controller'/></o>").getComponent("camera_controller");
                game.Add("<o name='here'><component type='position' x='0' y='0'/></o>");
                game.Add("<o name='there'><component type='position' x='1' y='0'/></o>");
                controller.jumpFollow("here");
                controller.setFollow("there");
                // With linear speed 40 the 1-unit gap closes in 0.025 s; after 0.05 s the camera X
                // equals exactly 1, so it stops on the target instead of passing it.
                controller.setSpeed(40, true);
                game.Run(0.05f);
                Assert.Equal(1, game.Resource.getRenderScene().getCamera().m_pos.X);
            }
        }

        [Fact]
        public void MoveOnTriggerGlidesOntoItsTargetAndStopsItsLoop()
        {
            using (TestGame game = TestGame.InGame())
            {
                // From (0.1, 0.2) to (0.3, 0.9) is about 0.73 units; at speed 0.7 that takes about
                // 1.04 s, inside the 1.5 s run.
                GameObject door = game.Add("<o name='door'><component type='position' x='0.1' y='0.2'/><component type='move_on_trigger' target='stop' speed='0.7' complete_script='test_mark.script' start_sound='s' loop_sound='l' end_sound='e'/></o>");
                game.Add("<o name='stop'><component type='position' x='0.3' y='0.9'/></o>");
                GameComponent mover = door.getComponent("move_on_trigger");
                door.sendMessage(new MessageTrigger());
                // The start sound ends and the loop takes over; a second trigger cuts that loop off.
                TestGame.Field<Cue>(mover, "m_audioCue").Stop(AudioStopOptions.AsAuthored);
                // After the start cue is stopped, this step puts the loop cue into m_audioCue,
                // which is read again just after.
                game.Step(1 / 60.0f);
                Cue loop = TestGame.Field<Cue>(mover, "m_audioCue");
                door.sendMessage(new MessageTrigger());
                // Only the loop cue read before the second trigger is checked for being stopped.
                Assert.True(loop.IsStopped);

                game.Run(1.5f);
                // Exact equality: the door lands on the target's position, not merely near it.
                Assert.Equal(new Vector3(0.3f, 0.9f, 0), TestGame.PositionOf(door));
                // marks is 1 after both triggers, so the complete script ran once.
                Assert.Equal(1, GlobalScriptVariables.getValueI("marks"));
            }
        }

        [Fact]
        public void RotateOnTriggerTurnsOnceMoreOnARetriggerAndStopsItsLoop()
        {
            using (TestGame game = TestGame.InGame())
            {
                // rotation is -90 per trigger, so the retrigger adds a second quarter turn, giving
                // the half turn checked at the end.
                GameObject wheel = game.Add("<o name='wheel'><component type='position' x='0' y='0'/><component type='rotate_on_trigger' speed='90' rotation='-90' focus='' complete_script='test_mark.script' start_sound='s' loop_sound='l' end_sound='e'/></o>");
                GameComponent turner = wheel.getComponent("rotate_on_trigger");
                wheel.sendMessage(new MessageTrigger());
                // The start sound ends and the loop takes over; a second trigger cuts that loop off.
                TestGame.Field<Cue>(turner, "m_audioCue").Stop(AudioStopOptions.AsAuthored);
                game.Step(1 / 60.0f);
                Cue loop = TestGame.Field<Cue>(turner, "m_audioCue");
                wheel.sendMessage(new MessageTrigger());
                Assert.True(loop.IsStopped);

                game.Run(2.5f);
                // The wheel is at the origin, so transforming UnitX gives its direction alone,
                // which after the half turn is (-1, 0, 0).
                Near(new Vector3(-1, 0, 0), Vector3.Transform(Vector3.UnitX, ((ComponentPosition)wheel.getComponent("position")).getMatrix()));
                Assert.Equal(1, GlobalScriptVariables.getValueI("marks"));
            }
        }
    }
}
