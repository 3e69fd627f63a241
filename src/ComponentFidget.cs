/*
 * Makes a game object idle on its own while fidgeting is on: after a random wait of one to four
 * seconds it randomly walks to a point between two tagged extent objects, queues one of its
 * configured scripts, or plays one of its configured animations. A trigger message stops
 * fidgeting, halts the walk and gives animation back to humanoid physics. An untrigger message
 * resumes fidgeting after a fresh random wait. linkup registers the component with the update
 * manager and unregisterAll removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentFidget : GameComponent,IGameUpdateable
    {
        /// <summary>
        /// Filled from the "key" value of every "anim" and "script" child node; if a list stays
        /// empty, the idle choice that uses it does nothing.
        /// </summary>
        private List<String> m_anims = new List<String>();
        private List<String> m_scripts = new List<String>();
        private String m_leftExtent;
        private String m_rightExtent;
        private bool m_isFidgetting;
        /// <summary>
        /// m_switchCount is the time left before the next idle choice and starts at zero, so the
        /// first update with positive dt acts at once.
        /// </summary>
        private float m_switchCount,m_speed;

        public override void componentInitialise(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_leftExtent= node.getNode("left").getValue();
            m_rightExtent = node.getNode("right").getValue();
            for (int i = 0; i < node.getNodeCount(); i++)
            {
                if (node.getNode(i).getName() == "anim")
                {
                    m_anims.Add(node.getNode(i).getNode("key").getValue());
                }
                if (node.getNode(i).getName() == "script")
                {
                    m_scripts.Add(node.getNode(i).getNode("key").getValue());
                }
            }
            // Walk speed defaults to 0.3 when the node has no "speed" child.
            m_speed = 0.3f;
            if (node.getNode("speed") != null)
            {
                m_speed = node.getNode("speed").getValueF();
            }
            m_isFidgetting = true;
        }
        public override void linkup()
        {
            
             getGameResource().getUpdateManager().addUpdatable(this);
        }
        public override void sendMessage(Message msg)
        {
            if (msg is MessageTrigger)
            {
                m_isFidgetting = false;
                ComponentAIWalk walk = (ComponentAIWalk)getRootObject().getComponent("ai_walk");
                walk.stop();
                ComponentHumanoidPhysics hp = (ComponentHumanoidPhysics)getRootObject().getComponent("humanoid_physics");

                if (hp != null)
                {
                    hp.setAnimationDisabled(false);
                }
            }
            if (msg is MessageUntrigger)
            {
                // The next choice waits between 1 and 4 seconds, since NextDouble returns a value
                // in [0, 1).
                m_switchCount = 1.0f + (float)(getGameResource().s_random.NextDouble() * 3);
                m_isFidgetting = true;
            }
        }
        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        #region IGameUpdateable Members

        public void update(float dt)
        {
            m_switchCount-=dt;
            if (m_switchCount < 0.0f && m_isFidgetting)
            {
                m_switchCount = 1.0f + (float)(getGameResource().s_random.NextDouble() * 3);
                // About half of the choices walk; the rest are split evenly by a second draw
                // between a script and an animation, about a quarter each.
                if (getGameResource().s_random.NextDouble() > 0.5)
                {
                    ComponentHumanoidPhysics hp = (ComponentHumanoidPhysics)getRootObject().getComponent("humanoid_physics");
                    if (hp != null)
                    {
                        hp.setAnimationDisabled(false);
                    }
                    GameObject left = getObjectManager().getObjectByTagName(m_leftExtent);
                    GameObject right = getObjectManager().getObjectByTagName(m_rightExtent);
                    ComponentPosition posleft = (ComponentPosition)left.getComponent("position");
                    ComponentPosition posright = (ComponentPosition)right.getComponent("position");
                    ComponentAIWalk walk = (ComponentAIWalk)getRootObject().getComponent("ai_walk");
                    float fl = (float)(getGameResource().s_random.NextDouble());
                    // The target is a random point on the line between the extents: with left at X
                    // 0, right at X 10 and fl 0.25, walkTo.X is 2.5.
                    Vector3 walkTo = posleft.getPosition() + fl * (posright.getPosition()-posleft.getPosition());
                    ComponentPosition pr = (ComponentPosition)getRootObject().getComponent("position");
                    int dir = -1;
                    // Direction is +1 only when the target has a larger X than the object;
                    // otherwise it is -1.
                    if (walkTo.X > pr.getPosition().X)
                    {
                        dir = 1;
                    }
                    walk.setTarget(walkTo, dir,m_speed);
                }
                else if (getGameResource().s_random.NextDouble() > 0.5)
                {
                    if (m_scripts.Count >= 1)
                    {
                        int scriptid = getGameResource().s_random.Next(0, m_scripts.Count);
                        getGameResource().getScriptManager().queueScript(m_scripts[scriptid], getRootObject().getTagName());
                    }
                }
                else
                {
                    if (m_anims.Count >= 1)
                    {
                        int animid = getGameResource().s_random.Next(0, m_anims.Count);
                        ComponentAnimate animComp = (ComponentAnimate)getRootObject().getComponent("animate");
                        animComp.setAnimation(m_anims[animid]);
                        ComponentHumanoidPhysics hp = (ComponentHumanoidPhysics)getRootObject().getComponent("humanoid_physics");
                        if (hp != null)
                        {
                            // Physics animation stays off so it does not replace the idle
                            // animation; a later walk choice or a trigger turns it back on.
                            hp.setAnimationDisabled(true);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
