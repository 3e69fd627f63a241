/*
 * Draws and animates a vector character for its game object, and breaks it into particles when the
 * object is destroyed. componentInitialise reads the settings from the data node. linkup then
 * finds the color and position components and registers for rendering on a layer and for updates;
 * unregisterAll undoes both. update steps the Animator with the stored body velocity. render and
 * explode build the same world transform from the locked position and rotation plus an optional
 * flip and scale.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ExcruciatingGuitarVoyage
{
    class ComponentAnimate : GameComponent, IGameRenderable, IGameUpdateable
    {

        VectorCharacter m_character;
        Animator m_animationState;
        ComponentColor m_colorComponent;
        ComponentPosition m_positionComponent;

        Vector2 m_velocity;
        bool m_flip;

        /// <summary>
        /// Selects which of the root object's position components to follow; it stays 0 unless
        /// pos_index is given, and linkup uses it when fetching the position.
        /// </summary>
        int m_posIndex;

        /// <summary>
        /// Null when no scale node was given, so render and explode skip the scale multiply.
        /// </summary>
        Matrix? m_scale;

        float m_minDT;
        float m_accumulated;

        int m_layer;

        /// <summary>
        /// When set, linkup replays the start animation and disables animation in the humanoid
        /// physics component, if the object has one.
        /// </summary>
        bool m_forceStartAnimation;

        private String m_anim;

        /// <summary>
        /// Suffix appended to every name passed to setAnimation and resetAnimation; empty until
        /// setPostfix is called.
        /// </summary>
        private String m_postFix;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_postFix = "";

            // A filename node loads the character from the vector character resource; without one,
            // the character is built from this node's own data.
            DataNode filenameNode = node.getNode("filename");
            if (filenameNode != null)
            {
                m_character = getGameResource().getVectorCharacterResource().getCharacter(filenameNode.getValue());
            }
            else
            {
                m_character = new VectorCharacter(gameResource, node);
            }

            if (node.getNode("pos_index") != null)
            {
                m_posIndex = node.getNode("pos_index").getValueI();
            }
            
            // The animator is built from the character, so it is created only after m_character is
            // set in either branch.
            m_animationState = new Animator(m_character);

            m_velocity = Vector2.Zero;
            m_flip = false;

            if (node.getNode("flip") != null)
            {
                m_flip = node.getNode("flip").getValueB();
            }

            if (node.getNode("scale") != null)
            {
                float scale = node.getNode("scale").getValueF();
                m_scale = Matrix.CreateScale(scale);
            }
            else
            {
                m_scale = null;
            }

            if (node.getNode("start_animation") != null)
            {
                // Applied at once, while the postfix is still empty, and kept in m_anim so linkup
                // can replay it.
                m_anim = node.getNode("start_animation").getValue();
                resetAnimation(m_anim);

                if (node.getNode("force_animation") != null)
                {
                    m_forceStartAnimation = node.getNode("force_animation").getValueB();
                }
            }

            // Render layer defaults to 3; unregisterAll deregisters from the same layer that
            // linkup registers on.
            m_layer = 3;

            if (node.getNode("layer") != null)
            {
                m_layer = node.getNode("layer").getValueI();
            }
        }


        public void setBodyVelocity(Vector2 vel)
        {
            m_velocity = vel;
        }

        public void explode()
        {
            // Needs at least one particle_manager component in the scene.
            ComponentParticleManager pm = (ComponentParticleManager)getGameResource().getGameObjectManager().getComponentsByComponentName("particle_manager")[0];

            RenderScene scene = getGameResource().getRenderScene();
            Camera cam = scene.getCamera();
            Viewport viewport = scene.getViewport();

            // Projects the world position to screen coordinates with the camera's view and
            // projection; anything beyond the far plane (Z above 1) or further outside the
            // viewport than the emitter allowance is skipped.
            Vector3 proj = viewport.Project(m_positionComponent.getPosition(), cam.getProjection(viewport.AspectRatio), cam.getView(), Matrix.Identity);

            if (proj.Z > 1 || proj.X > viewport.Width + ComponentEmitter.s_particleScreenAllowance ||
                proj.X < 0 - ComponentEmitter.s_particleScreenAllowance || proj.Y > viewport.Height + ComponentEmitter.s_particleScreenAllowance ||
                proj.Y < 0 - ComponentEmitter.s_particleScreenAllowance)
            {
                return;
            }

            // Same transform as render; the scale, when set, is applied before the flip, rotation
            // and translation.
            Matrix transform;

            if (m_flip)
            {
                transform = Matrix.CreateRotationY((float)Math.PI) * m_positionComponent.getLockRot() * Matrix.CreateTranslation(m_positionComponent.getLockPos());
            }
            else
            {
                transform = m_positionComponent.getLockRot() * Matrix.CreateTranslation(m_positionComponent.getLockPos());
            }

            if (m_scale != null)
            {
                transform = m_scale.Value * transform;
            }

            Color overrideColor = Color.White;

            if (m_colorComponent != null)
            {
                overrideColor = m_colorComponent.getColor();
            }

            m_character.breakWithAnimator(transform, m_animationState, new Vector2(5, 5), (float)Math.PI, pm, overrideColor);
        }

        public override void unregisterAll()
        {
            getGameResource().getRenderScene().deregisterRenderable(this, m_layer);
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public void setFlip(bool flip)
        {
            m_flip = flip;
        }

        public bool isFlipped()
        {
            return m_flip;
        }

        public void setEnabled(string part, bool enabled)
        {
            m_animationState.getCurrentState(part).m_enabled = enabled;
        }

        public override void sendMessage(Message msg)
        {
            // A destroy message breaks the character apart unless the root object is already
            // marked for delete.
            if (msg is MessageDestroyed && !getRootObject().isMarkedForDelete())
            {
                explode();
            }
            if (msg is MessageFace)
            {
                MessageFace msgFace = (MessageFace)msg;

                if (msgFace.getFaceDir() == 1)
                {
                    m_flip = false;
                }
                else
                {
                    m_flip = true;
                }
            }
        }

        public void render(Camera c)
        {
            // XNA matrices apply left to right, so the flip turns the character about its own Y
            // axis before the lock rotation and translation place it in the world.
            Matrix transform;

            if (m_flip)
            {
                transform = Matrix.CreateRotationY((float)Math.PI) * m_positionComponent.getLockRot() * Matrix.CreateTranslation(m_positionComponent.getLockPos());
            }
            else
            {
                transform = m_positionComponent.getLockRot() * Matrix.CreateTranslation(m_positionComponent.getLockPos());
            }

            if (m_scale != null)
            {
                transform = m_scale.Value * transform;
            }

            Color overrideColor = Color.White;

            if (m_colorComponent != null)
            {
                overrideColor = m_colorComponent.getColor();
            }

            m_character.renderWithAnimator(transform, c, m_animationState, overrideColor, false);
        }

        public void setMinDT(float minDt)
        {
            m_minDT = minDt;
        }

        public void update(float dt)
        {            
            // Example: after setMinDT(0.1), update(0.04) only accumulates, since 0.04 is not above
            // 0.1. m_minDT is then back to 0, so the next update(0.04) steps the animator with
            // 0.08 and clears the total.
            m_accumulated += dt;

            if (m_accumulated > m_minDT)
            {
                m_animationState.update(m_accumulated, m_velocity, getGameResource(), m_positionComponent.getPosition());
                m_accumulated = 0f;
            }
            m_minDT = 0f;
        }

        public void setAnimation(String anim)
        {
            // The name is suffixed: "walk" with postfix "_b" asks the animator for "walk_b".
            m_animationState.setAnimation(anim + m_postFix);
        }

        public void resetAnimation(String anim)
        {
            m_animationState.resetAnimation(anim + m_postFix);
        }

        public override void linkup()
        {
            // The color component may be absent, in which case render and explode use white; the
            // position component is fetched by m_posIndex.
            m_colorComponent = (ComponentColor)getRootObject().getComponent("color");
            m_positionComponent = (ComponentPosition)getRootObject().getComponent("position", m_posIndex);
            getGameResource().getRenderScene().registerRenderable(this, m_layer);
            getGameResource().getUpdateManager().addUpdatable(this);

            // Disables physics-driven animation and replays the start animation; nothing happens
            // without a humanoid_physics component or a start animation.
            if (m_forceStartAnimation)
            {
                ComponentHumanoidPhysics physics = (ComponentHumanoidPhysics)getRootObject().getComponent("humanoid_physics");
                if (physics != null)
                {
                    if (m_anim != null)
                    {
                        physics.setAnimationDisabled(true);
                        resetAnimation(m_anim);
                    }
                }
            }
        }

        public void setFrame(String part, Frame f)
        {
            m_animationState.setFrame(part, f);
        }

        public void overridePartColor(String part, Color c)
        {
            m_animationState.overrideColor(part, c);
        }

        public void resetPartColor(String part)
        {
            m_animationState.resetColor(part);
        }

        public void resetColor()
        {
            m_animationState.resetColor();
        }

        public Vector3 getNamedPoint(String shape, String point)
        {
            return m_character.getNamedPoint(shape, point);
        }

        public Matrix getShapeTransform(string shape)
        {
            // Returns the shape's transform stored on the character, not the animated frame that
            // getAnimationTransform returns from the animator.
            return m_character.getShape(shape).m_transform;
        }

        public Frame getAnimationTransform(string shape)
        {
            return m_animationState.getCurrentState(shape).m_currentFrame;
        }

        public void setPostfix(string postfix)
        {
            // Affects only later setAnimation and resetAnimation calls; the animation already
            // playing keeps its name.
            m_postFix = postfix;
        }
        }
}
