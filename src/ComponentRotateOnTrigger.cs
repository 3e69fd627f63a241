using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

// We use the trigger messages to determine when to rotate the target by a given amount, at a given rate.
// When the rotation is complete, we can run a completion script (if we wish).

namespace ExcruciatingGuitarVoyage
{
    class ComponentRotateOnTrigger : GameComponent, IGameUpdateable
    {
        // How fast we rotate in degrees per second
        float m_speed;

        // Keep track of a current rotation angle
        float m_angle;

        // With a target angle
        float m_targetAngle;
        /// <summary>
        /// Default turn of 90 degrees, used when no "rotation" node is given.
        /// </summary>
        float m_rotationStep = 90.0f;
        bool m_clockwise = true;

        // We store the position component so we can resend a message to the root object with the new rotation.
        ComponentPosition m_cpos;

        // Are we trigger or untriggered?
        bool m_triggered=false;

        // Here's the sounds we make, and the cue in which they're played
        string m_startSound;
        string m_loopSound;
        string m_endSound;
        Cue m_audioCue;

        // Focus name to determine which object the camera should focus on once we've started rotating
        string m_focusName;

        // Script for when we've finished rotating
        string m_completeScript;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource,
            GameObjectManager objectManager, GameObject gameObject)
        {
            // Read the rotation speed from data and store it
            m_speed = node.getNode("speed").getValueF();

            // Get sounds for start, loop, and end portions of rotation animation
            m_startSound = node.getNode("start_sound").getValue();
            m_loopSound = node.getNode("loop_sound").getValue();
            m_endSound = node.getNode("end_sound").getValue();

            // Get object to focus once triggered
            m_focusName = node.getNode("focus").getValue();

            // Get script for when we've finished rotating
            if (node.getNode("complete_script") != null)
                m_completeScript = node.getNode("complete_script").getValue();

            if (node.getNode("rotation") != null)
            {
                // Read the rotation amount in degrees; a negative amount rotates counter-clockwise
                m_rotationStep = node.getNode("rotation").getValueI();

                // A negative amount is stored as its magnitude with m_clockwise cleared, so
                // m_angle and m_targetAngle only ever grow.
                if (m_rotationStep < 0)
                {
                    m_rotationStep *= -1;
                    m_clockwise = false;
                }
            }
        }

        public override void linkup()
        {
            // Link up with rotateable object to apply angular position to
            m_cpos = (ComponentPosition)getRootObject().getComponent("position");

            // Add this component to the update manager
            getGameResource().getUpdateManager().addUpdatable(this);
            
        }

        public override void unregisterAll()
        {
            // Remove from update manager
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public override void sendMessage(Message msg)
        {
            // Start rotation on trigger!
            if ( msg is MessageTrigger )
            {
                // Rotate by the configured amount
                m_targetAngle += m_rotationStep;

                // Don't forget to mark as triggered
                m_triggered = true;

                // If there's starting audio, nab the result and save it, first stopping any cue
                // still playing from a trigger mid-turn so it is not lost.
                // The next update will take over the sound
                if ( m_startSound != "" )
                {
                    if ( m_audioCue != null && !m_audioCue.IsStopped )
                        m_audioCue.Stop(AudioStopOptions.AsAuthored);
                    m_audioCue = getGameResource().getAudioManager().playAndDispose(m_startSound);
                }

                // Tell the camera to focus on the specified object
                if ( m_focusName != "" )
                {
                    // Assumes at least one camera_controller component exists; an empty list
                    // throws here.
                    ComponentCameraController camCont = (ComponentCameraController)getObjectManager().getComponentsByComponentName("camera_controller")[0];
                    camCont.addFollow(m_focusName);
                }
            }

            // Untrigger
            if (msg is MessageUntrigger)
            {
                // Stop rotating at the current angle
                m_targetAngle = m_angle;

                m_triggered = false;

                // If still playing starting sound, stop it
                if ( m_audioCue != null && !m_audioCue.IsStopped )
                {
                    m_audioCue.Stop(AudioStopOptions.AsAuthored);
                    m_audioCue = null;
                }

                // Play ending sound
                if (m_endSound != "")
                    getGameResource().getAudioManager().playAndDispose(m_endSound);

                // Stop the camera from following the target
                if (m_focusName != "")
                {
                    ComponentCameraController camCont = (ComponentCameraController)getObjectManager().getComponentsByComponentName("camera_controller")[0];
                    camCont.removeFollow(m_focusName);
                }
            }
        }

        public void update(float dt)
        {
            // Gradually increment angle by offset toward target angle
            float angDiff = m_targetAngle - m_angle;
            float angSgn = Math.Sign(angDiff);
            // Math.Min only caps the step when rotating forwards; a step toward a smaller target
            // is never clamped, so it can overshoot and then settle back over later frames.
            float angStep = Math.Min(angSgn * m_speed * dt, angDiff);
            m_angle += angStep;

            // We've finished rotating, so we trigger all related entities
            if (m_triggered && angDiff == 0)
            {
                string tag = getRootObject().getTagName();
                List<GameObject> objs = getObjectManager().getObjectsByTagName(tag);
                foreach (GameObject obj in objs)
                {
                    // Every object sharing this tag, this one included, gets an untrigger, which
                    // stops the audio and camera follow and clears m_triggered so this block runs
                    // once per rotation.
                    obj.sendMessage(new MessageUntrigger());
                }

                // Throw in a completion script to wrap up what we've just done
                if ( m_completeScript != null && m_completeScript != "" )
                {
                    getGameResource().getScriptManager().queueScript(m_completeScript, getRootObject().getTagName());
                }
            }
            else if (m_triggered) // Play sound while rotating
            {
                // The start sound keeps playing until it stops by itself; only then does the loop
                // sound take over, and it is replayed whenever it finishes.
                if (m_audioCue == null || m_audioCue.IsStopped)
                {
                    // Once the previous sound has finished, play the looping sound
                    if (m_loopSound != "")
                        m_audioCue = getGameResource().getAudioManager().playAndDispose(m_loopSound);
                }
            }

            // Apply position component with new angular position
            Vector3 pos = m_cpos.getPosition();

            // The angle is always kept non-negative; direction is applied only here by negating it
            // before conversion to radians.
            if (m_clockwise)
                getRootObject().sendMessage(new MessageTeleport(
                    pos, MathHelper.ToRadians(m_angle)));
            else
                getRootObject().sendMessage(new MessageTeleport(
                    pos, MathHelper.ToRadians(-m_angle)));
        }
    }
}
