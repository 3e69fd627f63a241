/*
 * Feeds a "Band" parameter on the root object's lifetime sound from the distance between the
 * camera and a fixed point read from data, measured in the X/Y plane with Z ignored. On linkup the
 * component registers for updates, looks up the "lifetime_sound" component and sends a start-song
 * message to every object of type "lightcan".
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class ComponentBandEffect : GameComponent, IGameUpdateable
    {
        ComponentLifetimeSound m_sound;
        Vector3 m_soundSource;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource,
            GameObjectManager objectManager, GameObject gameObject)
        {
            m_soundSource = node.getVector();
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
            m_sound = (ComponentLifetimeSound)getRootObject().getComponent("lifetime_sound");

            List<GameObject> lgo = getObjectManager().getObjectsByTypeName("lightcan");
            foreach (GameObject go in lgo)
            {
                go.sendMessage(new MessageStartSong());
            }
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public void update(float dt)
        {
            Vector3 camPos = getGameResource().getRenderScene().getCamera().m_pos;
            camPos.Z = 0;

            m_soundSource.Z = 0;

            float dstSrc = (camPos - m_soundSource).Length();

            // The distance is clamped to 0–100: a camera at (30, 40) with the source at the origin
            // gives 50, and a camera 150 units away gives 100.
            m_sound.setValue("Band", MathHelper.Clamp(dstSrc, 0, 100));
        }
    }
}
