using System;
using ExcruciatingGuitarVoyage;
using Microsoft.Xna.Framework;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Physics bodies built from object data, stepped by the game: contacts, deferred teleports and beam rays.
    /// </summary>
    /// <summary>
    /// Teleports whatever touches its object, from inside the contact handler.
    /// </summary>
    class TeleportOnTouch : GameComponent
    {
        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageContact)
            {
                ((GameObject)((MessageContact)msg).getOther()).sendMessage(new MessageTeleport(new Vector3(-5, 0, 0), 0));
            }
        }
    }

    public class PhysicsTests
    {
        const float Dt = 1.0f / 60.0f;

        static ComponentPhysicsBody BodyOf(GameObject o)
        {
            return (ComponentPhysicsBody)o.getComponent("physics_body");
        }

        [Fact]
        public void MovingIntoAndOutOfObjectsFiresTheirContactHandlers()
        {
            using (TestGame game = TestGame.InGame())
            {
                game.Add("<o><component type='position' x='3' y='0'/><component type='physics_body' w='1' h='1' static='true' sensor='true'/><component type='run_script_on_touch' script='test_touch.script' once='false'/></o>");
                game.Add("<o><component type='position' x='6' y='0'/><component type='physics_body' w='1' h='1' static='true' sensor='true'/><component type='ladder'/></o>");
                GameObject walker = game.Add("<o><value type='int' name='run_scripts' value='1'/><component type='position' x='0' y='0'/><component type='physics_body' w='1' h='1'/><component type='ai_climb_ladder'/></o>");
                ComponentAIClimbLadder climber = (ComponentAIClimbLadder)walker.getComponent("ai_climb_ladder");

                BodyOf(walker).setVelocity(new Vector2(10, 0));
                game.Run(0.3f);
                Assert.Equal(1, GlobalScriptVariables.getValueI("touches"));
                Assert.False(climber.canLadder());

                // Past the pad and onto the ladder; staying in contact does not queue the script again.
                game.Run(0.3f);
                Assert.True(climber.canLadder());
                game.Run(0.3f);
                Assert.False(climber.canLadder());
                Assert.Equal(1, GlobalScriptVariables.getValueI("touches"));

                // Leaving the pad cleared its touched flag, so coming back queues the script again.
                BodyOf(walker).setVelocity(new Vector2(-10, 0));
                game.Run(0.6f);
                Assert.Equal(2, GlobalScriptVariables.getValueI("touches"));
            }
        }

        [Fact]
        public void GravityImpulseAcceleratesBodiesByTheirMass()
        {
            using (TestGame game = TestGame.InGame())
            {
                GameObject box = game.Add("<o><component type='position' x='0' y='0'/><component type='physics_body' w='1' h='1' gravity='true'/></o>");
                GameObject ball = game.Add("<o><component type='position' x='5' y='0'/><component type='physics_body' r='1' density='2' gravity='true'/></o>");
                for (int i = 0; i < 30; i++)
                {
                    game.Step(Dt);
                }

                // 30 impulses of 10 dt along +Y: velocity 5 at mass 1 (unit box), 5 / 2 pi for the ball.
                Assert.InRange(BodyOf(box).getVelocity().Y, 4.99f, 5.01f);
                Assert.InRange(BodyOf(ball).getVelocity().Y * 2 * Math.PI, 4.99, 5.01);
            }
        }

        /// <summary>
        /// Adds a small dynamic probe and tells whether a ladder touched it in the next step.
        /// </summary>
        static bool TouchesLadder(TestGame game, string at, string filter)
        {
            GameObject o = game.Add("<o><component type='position' " + at + "/><component type='physics_body' w='0.5' h='0.5' " + filter + "/><component type='ai_climb_ladder'/></o>");
            game.Step(Dt);
            return ((ComponentAIClimbLadder)o.getComponent("ai_climb_ladder")).canLadder();
        }

        [Fact]
        public void FiltersAndStaticPairsKeepBodiesFromTouching()
        {
            using (TestGame game = TestGame.InGame())
            {
                // The ladder has the static category (its default) and group -1.
                game.Add("<o><component type='position' x='0' y='0'/><component type='physics_body' w='1' h='1' static='true' sensor='true' group='-1'/><component type='ladder'/></o>");
                Assert.True(TouchesLadder(game, "x='0.5'", "group='1'"));
                Assert.False(TouchesLadder(game, "x='0.5'", "mask='1'"));
                Assert.False(TouchesLadder(game, "x='0.5'", "group='-1'"));
                Assert.False(TouchesLadder(game, "x='0.5'", "static='true'"));
            }
        }

        [Fact]
        public void ConcaveOutlineTouchesOnlyWhereItIsSolid()
        {
            using (TestGame game = TestGame.InGame())
            {
                // A U open at the top (y 1 to 3, x 1 to 2), split into convex fixtures.
                game.Add("<o><component type='position' x='0' y='0'/><component type='physics_body' points='test_ushape.xml' static='true' sensor='true'/><component type='ladder'/></o>");
                Assert.False(TouchesLadder(game, "x='1.5' y='2'", ""));
                Assert.True(TouchesLadder(game, "x='1.5' y='0.5'", ""));
                Assert.True(TouchesLadder(game, "x='2.5' y='2.5'", ""));
            }
        }

        [Fact]
        public void TeleportDuringAStepIsAppliedAfterIt()
        {
            using (TestGame game = TestGame.InGame())
            {
                ComponentBuilder.registerBuilder("teleport_on_touch", new Builder<TeleportOnTouch>());
                game.Add("<o><component type='position' x='5' y='0'/><component type='physics_body' w='1' h='1' static='true' sensor='true'/><component type='teleport_on_touch'/></o>");
                GameObject walker = game.Add("<o><component type='position' x='4.2' y='0'/><component type='physics_body' w='1' h='1'/></o>");

                // The pad's contact handler teleports the walker while the world is locked.
                game.Resource.physUpdate(Dt);
                Assert.Equal(new Vector2(4.2f, 0), BodyOf(walker).getPosition());

                game.Resource.update(Dt);
                Assert.Equal(new Vector2(-5, 0), BodyOf(walker).getPosition());
                Assert.Equal(new Vector3(-5, 0, 0), TestGame.PositionOf(walker));
            }
        }

        [Fact]
        public void BeamRayPassesSensorsAndStopsAtTheFirstSolidFixture()
        {
            using (TestGame game = TestGame.InGame())
            {
                // The beam points along +Y from the origin and casts 2-unit segments over its length (5.5 unless
                // given); all three bodies lie in the last one. It queues its script when its ray ends on
                // "floatstarpx", which a beam 4 long does not reach.
                GameObject beam = game.Add("<o><component type='position' x='0' y='0'/><component type='color'/><component type='alpha'/><component type='beam' in_pos='0' script='test_touch.script'/></o>");
                GameObject shortBeam = game.Add("<o><component type='position' x='0' y='0'/><component type='color'/><component type='alpha'/><component type='beam' in_pos='0' length='4' script='test_touch.script'/></o>");
                game.Add("<o><component type='position' x='0' y='4.3'/><component type='physics_body' r='0.2' static='true' sensor='true'/></o>");
                game.Add("<o name='floatstarpx'><component type='position' x='0' y='5.5'/><component type='physics_body' w='1' h='1' static='true'/></o>");

                beam.sendMessage(new MessageTrigger());
                shortBeam.sendMessage(new MessageTrigger());
                game.Step(Dt);
                Assert.Equal(1, GlobalScriptVariables.getValueI("touches"));

                // A solid body in front of the star, added after it, now ends the ray.
                game.Add("<o><component type='position' x='0' y='4.7'/><component type='physics_body' w='1' h='0.2' static='true'/></o>");
                beam.sendMessage(new MessageTrigger());
                game.Step(Dt);
                Assert.Equal(1, GlobalScriptVariables.getValueI("touches"));
            }
        }
    }
}
