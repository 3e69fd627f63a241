using ExcruciatingGuitarVoyage;
using Microsoft.Xna.Framework;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Characters animated through ComponentAnimate as objects build it, with the test's own character file.
    /// </summary>
    public class AnimationTests
    {
        const string Walker = "<o><component type='position' x='0' y='0'/><component type='animate' filename='Data\\anim_walker.xml' start_animation='walk'/></o>";

        static Vector3 Body(ComponentAnimate anim)
        {
            return anim.getAnimationTransform("body").getPosition();
        }

        [Fact]
        public void CharacterIsSharedAndPlaysItsAnimations()
        {
            using (TestGame game = TestGame.InGame())
            {
                ComponentAnimate anim = (ComponentAnimate)game.Add(Walker).getComponent("animate");
                ComponentAnimate other = (ComponentAnimate)game.Add(Walker).getComponent("animate");
                Assert.Same(TestGame.Field<VectorCharacter>(anim, "m_character"), TestGame.Field<VectorCharacter>(other, "m_character"));
                Animator animator = TestGame.Field<Animator>(anim, "m_animationState");
                Assert.True(animator.getCurrentState("body").m_enabled);
                Assert.False(animator.getCurrentState("hat").m_enabled);

                // "walk" runs at 2 frames a second through x = 0, 4, 8 and blends from the last frame back to the first;
                // setting it again while it plays does not restart it.
                game.Step(0.25f);
                Assert.Equal(2, Body(anim).X);
                anim.setAnimation("walk");
                game.Step(0.25f);
                Assert.Equal(4, Body(anim).X);
                game.Step(0.5f);
                Assert.Equal(8, Body(anim).X);
                game.Step(0.25f);
                Assert.Equal(4, Body(anim).X);
                anim.resetAnimation("walk");
                Assert.Equal(0, Body(anim).X);
                game.Step(0.25f);
                Assert.Equal(2, Body(anim).X);

                // "wave" does not loop and holds its last frame.
                anim.setAnimation("wave");
                game.Step(2);
                Assert.Equal(new Vector3(0, 6, 0), Body(anim));

                // "run" is speed-linked: it advances by the body's speed (5 here) times its own.
                anim.setAnimation("run");
                anim.setBodyVelocity(new Vector2(3, 4));
                game.Step(0.1f);
                Assert.Equal(5, Body(anim).X, 3);
            }
        }

        [Fact]
        public void HeldPhoneSitsItsTopInTheHand()
        {
            using (TestGame game = TestGame.InGame())
            {
                // The holder's hand is 2 right of it; the phone's top sits 1 right of the phone, turned 90 degrees.
                game.Add("<o name='holder'><component type='position' x='3' y='0'/><component type='animate'><part name='hand-2' x='2' y='0' r='0'/></component></o>");
                GameObject phone = game.Add("<o><component type='position' x='0' y='0'/><component type='animate'><part name='top' x='1' y='0' r='90'/></component><component type='holdable' phone='true'/></o>");
                ComponentAnimate anim = (ComponentAnimate)phone.getComponent("animate");
                phone.sendMessage(new MessageNavHint("holder"));
                game.Step(0.02f);

                // The top's origin, through its frame and its shape, lands on the hand.
                Vector3 top = Vector3.Transform(anim.getAnimationTransform("top").getPosition(), anim.getShapeTransform("top"));
                Assert.InRange((top - new Vector3(5, 0, 0)).Length(), 0.0f, 0.001f);
            }
        }
    }
}
