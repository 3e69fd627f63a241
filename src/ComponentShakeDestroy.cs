/*
 * Shakes its object around the position it held on the first update, fades it out, and marks it
 * for deletion once its two-second timer runs out. The shake lasts only for the first second and
 * the fade for the last half second, both driven by the same countdown.
 */
using System;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class ComponentShakeDestroy : GameComponent, IGameUpdateable
    {
        private float m_timer;
        private ComponentPosition m_posComp;
        private ComponentAlpha m_alphaComp;
        private Vector3 m_pos;
        private float m_amplitude = 0.05f;

        public override void componentInitialise( String name, DataNode node, GameResource gameResource,
            GameObjectManager objectManager, GameObject gameObject )
        {
            m_timer = 2.0f;
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable( this );
            m_alphaComp = (ComponentAlpha)(getRootObject().getComponent( "alpha" ));
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable( this );
        }

        public void update( float dt )
        {
            // The position component is fetched on the first update, and the base position for the
            // shake is captured at that moment.
            if( m_posComp == null )
            {
                m_posComp = (ComponentPosition)(getRootObject().getComponent( "position" ));
                m_pos = m_posComp.getPosition();
            }

            m_timer = m_timer - dt;

            if( m_timer < 0 )
            {
                // The rest of this update still runs after the object is marked.
                getRootObject().markForDelete();
            }

            // Example: timer 1.5 gives a scale of 0.5. At a timer of 1 or less the scale is 0 and
            // the object stays still.
            float timeScale = MathHelper.Clamp( (m_timer-1), 0, 2 );

            // The different frequencies on X and Y give an uneven wobble of at most 0.05 units per
            // axis.
            Vector3 offset = new Vector3( (float)Math.Sin( m_timer * 18 ) * timeScale, (float)Math.Cos( m_timer * 12 ) * timeScale, 0 ) * m_amplitude;

            Vector3 target = m_pos + offset;
            m_posComp.setPosition( target );

            // Example: timer 0.25 gives alpha 0.5. Alpha stays at 1 until the timer drops below
            // 0.5.
            float alphaScale = MathHelper.Clamp( m_timer*2, 0, 1 );

            m_alphaComp.setAlpha( alphaScale );
        }
    }
}
