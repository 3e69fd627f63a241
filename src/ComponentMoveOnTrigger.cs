/*
 * Glides its object toward a tagged target at constant speed after a trigger message, moving it by
 * teleport messages in each update. When resettable, an untrigger glides it back to the position
 * captured at linkup. The start sound plays on trigger or untrigger, and the loop sound restarts
 * whenever no cue is running during a glide. The end sound plays on arrival, and a forward arrival
 * also queues the optional script with this object's tag name. linkup must run before any
 * movement, because it supplies the position component and the return point.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentMoveOnTrigger : GameComponent, IGameUpdateable
    {
        private String m_target;
        private Boolean m_enabled;
        private Boolean m_complete;
        private float m_speed;
        private ComponentPosition m_posComp;
        private String m_completeScript;
        /// <summary>
        /// Shared by the forward glide, the return glide and the trigger handlers, so it always
        /// refers to whichever sound was started last.
        /// </summary>
        private Cue m_audioCue;
        private String m_startSound;
        private String m_loopSound;
        private String m_endSound;

        private bool m_resettable = false;
        private bool m_resetEnabled = false;
        private bool m_resetComplete = false;
        private Vector3 m_startPos;

        public override void componentInitialise( String name, DataNode node, GameResource gameResource,
            GameObjectManager objectManager, GameObject gameObject )
        {
            // target, speed and the three sound names are read without a null check, while
            // complete_script and resettable are checked and may be left out.
            m_target = node.getNode("target").getValue();
            m_speed = node.getNode("speed").getValueF();
            m_enabled = false;
            m_complete = false;
            
            // Registered at initialisation, and removed again in unregisterAll.
            getGameResource().getUpdateManager().addUpdatable(this);

            if(node.getNode("complete_script") != null)
            {
                m_completeScript = node.getNode("complete_script").getValue();
            }

            m_startSound = node.getNode("start_sound").getValue();
            m_loopSound = node.getNode("loop_sound").getValue();
            m_endSound = node.getNode("end_sound").getValue();

            if (node.getNode("resettable") != null)
            {
                m_resettable = node.getNode("resettable").getValueB();
            }
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public override void linkup()
        {
            m_posComp = (ComponentPosition)(getRootObject().getComponent("position"));
            // The return glide ends at this linkup position.
            m_startPos = m_posComp.getPosition();
        }

        public void update( float dt )
        {
            if( m_enabled && !m_complete )
            {
                // The target is looked up by tag every frame, so the glide follows a target that
                // moves.
                GameObject target = getObjectManager().getObjectByTagName( m_target );

                ComponentPosition p = (ComponentPosition)( target.getComponent( "position" ) );

                if( p != null && m_posComp != null )
                {
					// Once the start sound ends, the loop sound takes over, and it is restarted
					// whenever it stops.
					if( m_audioCue == null || m_audioCue.IsStopped )
					{
						m_audioCue = getGameResource().getAudioManager().playAndDispose( m_loopSound );
					}
					
                    Vector3 offset = p.getPosition() - m_posComp.getPosition();

                    // Equality with the target ends the glide. A step that reaches the remaining
                    // distance is placed on the target itself, so the final frame lands exactly on
                    // it and avoids overshoot and oscillation. For example, speed 4, dt 0.5 and
                    // dist 1.2 end the glide on the target.
                    if( offset.Length() > 0 )
                    {
                        float dist = offset.Length();
                        offset.Normalize();
                        Vector3 add = offset * MathHelper.Min( m_speed * dt, dist );
                        getRootObject().sendMessage( new MessageTeleport( m_speed * dt >= dist ? p.getPosition() : m_posComp.getPosition() + add, 0 ) );
                    }
                    else
                    {
                        // Arrival is detected on the frame after the snap onto the target, when
                        // the offset is exactly zero.
                        m_complete = true;
                        m_enabled = false;

                        // An empty script name is treated the same as no script.
                        if (m_completeScript != null && m_completeScript != "")
                        {
                            getGameResource().getScriptManager().queueScript(m_completeScript, getRootObject().getTagName());
                        }

                        if (m_audioCue != null && !m_audioCue.IsStopped)
                        {
                            m_audioCue.Stop(AudioStopOptions.AsAuthored);
                            m_audioCue = null;
                        }
                        getGameResource().getAudioManager().playAndDispose(m_endSound);
                    }
                }
            }

            // The return glide runs independently of the forward flags and uses the same stepping
            // rule, with m_startPos as the goal.
            if (m_resetEnabled && !m_resetComplete && m_posComp != null)
            {

                if( m_audioCue == null || m_audioCue.IsStopped )
                {
                    m_audioCue = getGameResource().getAudioManager().playAndDispose( m_loopSound );
                }
                Vector3 offset = m_startPos - m_posComp.getPosition();

                if (offset.Length() > 0)
                {
                    float dist = offset.Length();
                    offset.Normalize();
                    Vector3 add = offset * MathHelper.Min(m_speed * dt, dist);
                    getRootObject().sendMessage(new MessageTeleport(m_speed * dt >= dist ? m_startPos : m_posComp.getPosition() + add, 0));
                }
                else
                {
                    m_resetComplete = true;
                    m_resetEnabled = false;

                    if (m_audioCue != null && !m_audioCue.IsStopped)
                    {
                        m_audioCue.Stop(AudioStopOptions.AsAuthored);
                        m_audioCue = null;
                    }
                    getGameResource().getAudioManager().playAndDispose(m_endSound);
                }
            }
        }

        public override void sendMessage( Message msg )
        {
            if( msg is MessageTrigger )
            {
                // A resettable object can be retriggered mid-return. The reset is cancelled and,
                // as for any retrigger, the current cue cut off, so the forward glide restarts
                // from wherever the object is.
                if (m_resettable)
                {
                    if (m_resetEnabled)
                    {
                        m_resetEnabled = false;
                    }
                }

                if (m_audioCue != null && m_audioCue.IsPlaying)
                {
                    m_audioCue.Stop(AudioStopOptions.AsAuthored);
                }

                m_enabled = true;
                m_complete = false;
                m_audioCue = getGameResource().getAudioManager().playAndDispose(m_startSound);
            }

            // An untrigger is ignored unless the object is resettable. It cancels any forward
            // glide and starts the return from the current position.
            if (msg is MessageUntrigger && m_resettable)
            {
                if (m_enabled)
                {
                    m_enabled = false;
                }
                
                if (m_audioCue != null && m_audioCue.IsPlaying)
                {
                    m_audioCue.Stop(AudioStopOptions.AsAuthored);
                }

                m_resetEnabled = true;
                m_resetComplete = false;
                // The start sound replaces the previous cue, so the loop sound begins only after
                // it finishes.
                m_audioCue = getGameResource().getAudioManager().playAndDispose(m_startSound);
            }
        }		
    }
}
