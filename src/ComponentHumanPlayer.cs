/*
 * Passes the player controller's input each frame to the game object currently under control, as a
 * MessageControlInfo carrying the pad index and dt. If that object has an "environmental_effect"
 * component, the input first goes through its processControl, and being in a corrosive area turns
 * off the humanoid animation. setControlling picks the object by tag and stops its AI walk, and
 * stopControl releases it. Update and render registration happen in componentInitialise, and
 * unregisterAll removes both.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentHumanPlayer : GameComponent, IGameUpdateable, IGameRenderable
    {
        int m_padIndex;
        GameObject m_controllingObject;

        /// <summary>
        /// While positive, update only counts this down and forwards no input.
        /// </summary>
        float m_disableCountdown;

        int m_lives;
        float m_humanoidHealth;
        float m_startHumanoidHealth;

        Vector2 m_guiPos;

        /// <summary>
        /// Total seconds since creation, including time spent in the disable countdown.
        /// </summary>
        float m_time;
        
        public override void componentInitialise(string name, DataNode node, GameResource gameResource,
            GameObjectManager objectManager, GameObject gameObject)
        {
            m_lives = 5;
            m_disableCountdown = 0;

            m_padIndex = node.getNode("index").getValueI();
            m_controllingObject = null;

            getGameResource().getUpdateManager().addUpdatable(this);

            m_guiPos = node.getVector("gx", "gy");
            getGameResource().getRenderScene().registerRenderable(this, 4);

            // Current health and starting health both take the "health" value from data.
            m_startHumanoidHealth = m_humanoidHealth = node.getNode("health").getValueF();
        }

        public int getPadIndex()
        {
            return m_padIndex;
        }

        public int getLives()
        {
            return m_lives;
        }
                

        public float getTime()
        {
            return m_time;
        }

        public void update(float dt)
        {
            m_time += dt;

            if (m_disableCountdown > 0)
            {
                m_disableCountdown -= dt;
                return;
            }

            if (m_controllingObject != null)
            {
                // A target marked for deletion is dropped, and no message is sent to it this
                // frame.
                if (m_controllingObject.isMarkedForDelete() == true) // avoid double delete
                {
                    m_controllingObject = null;
                    return;
                }

                ComponentEnvironmentalEffect cee = (ComponentEnvironmentalEffect)m_controllingObject.getComponent("environmental_effect");

                if (cee != null)
                {
                    bool inCorrosive;
                    // processControl may change the raw input and reports through inCorrosive
                    // whether the object is in a corrosive area. The changed input is what gets
                    // sent.
                    IControlInfo info = cee.processControl(getGameResource().getPlayerManager().getPlayerController(),
                        out inCorrosive);

                    ComponentHumanoidPhysics chp = (ComponentHumanoidPhysics)m_controllingObject.getComponent("humanoid_physics");
                    if (chp != null)
                    {
                        chp.setAnimationDisabled(inCorrosive);
                    }

                    m_controllingObject.sendMessage(new MessageControlInfo(info, m_padIndex, dt));
                }
                else
                {
                    IControlInfo info = getGameResource().getPlayerManager().getPlayerController();
                    m_controllingObject.sendMessage(new MessageControlInfo(info, m_padIndex, dt));
                }
            }
        }

        public void stopControl()
        {
            m_controllingObject = null;
        }

        public void setControlling(string followName)
        {            
            // Before switching, the old target gets a message with a zero stick vector, a null
            // second argument, pad 0 and dt 0.
            if (m_controllingObject != null)
            {
                m_controllingObject.sendMessage(new MessageControlInfo(
                    new EnviroControlInfo(Vector2.Zero, null), 0, (float)0));
            }

            List<GameObject> lgo = getGameResource().getGameObjectManager().getObjectsByTagName(followName);
            m_controllingObject = null;

            // If several objects share the tag, the last one in the list becomes the target, but
            // every one of them has its AI walk stopped. If none match, the target stays null and
            // no input is forwarded.
            foreach (GameObject go in lgo)
            {
                m_controllingObject = go;
                ComponentAIWalk caw = (ComponentAIWalk)m_controllingObject.getComponent("ai_walk");
                if (caw != null)
                {
                    caw.stop();
                }
            }
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
            getGameResource().getRenderScene().deregisterRenderable(this, 4);
        }

        /// <summary>
        /// Incoming messages are ignored.
        /// </summary>
        public override void sendMessage(Message msg)
        {

        }

        public GameObject getControllingObject()
        {
            return m_controllingObject;
        }

        public void render(Camera c)
        {
        }
    }
}
