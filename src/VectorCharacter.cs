/*
 * Builds a character from named animated vector shapes plus joins, then renders it or breaks it
 * apart. The constructor reads "part" children into a name-keyed dictionary, and reads "join"
 * children that link a named vertex on one part to a named vertex on another. renderWithAnimator
 * draws each enabled part with its current frame's transform, then a line for each join.
 * breakWithAnimator passes each enabled part to breakUp and turns each join into a line particle.
 * getCorner combines the corners of all parts into an overall minimum or maximum.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Links vertex m_vert1 of one part to vertex m_vert2 of another. The names are kept for
    /// animation-state lookups and the resolved shapes for drawing.
    /// </summary>
    class Join
    {
        public AnimateShape m_shape1;
        public String m_shape1Name;
        public AnimateShape m_shape2;
        public String m_shape2Name;

        public String m_vert1;
        public String m_vert2;
    }

    class VectorCharacter
    {
        private GameResource m_resource;
        private Dictionary<string, AnimateShape> m_shapes = new Dictionary<string, AnimateShape>();
        private List<Join> m_joinLists = new List<Join>();

        // costructor
        public VectorCharacter(GameResource resource, DataNode node)
        {
            m_resource = resource;
            
            int count = node.getNodeCount();
            for (int i = 0; i < count; i++)
            {
                DataNode child = node.getNode(i);

                if (child.getName() == "part")
                {
                    AnimateShape shape = new AnimateShape(m_resource, child);

                    // A later part with the same name replaces the earlier one.
                    m_shapes[child.getNode("name").getValue()] = shape;
                }
                
                // A join must come after both parts it names, because the shapes are looked up as
                // soon as it is read; an unknown name throws KeyNotFoundException.
                if (child.getName() == "join")
                {
                    Join join = new Join();
                    join.m_shape1Name = child.getNode("part1").getValue();
                    join.m_shape1 = m_shapes[join.m_shape1Name];
                    join.m_shape2Name = child.getNode("part2").getValue();
                    join.m_shape2 = m_shapes[join.m_shape2Name];
                    join.m_vert1 = child.getNode("vert1").getValue();
                    join.m_vert2 = child.getNode("vert2").getValue();

                    m_joinLists.Add(join);
                }
            }
        }

        public AnimateShape getShape(String key)
        {
            return m_shapes[key];
        }

        public void render(Matrix transform, Camera c, Color col)
        {
            foreach (AnimateShape shape in m_shapes.Values)
            {
                // This plain render ignores animation and joins, using only each shape's own
                // transform.
                shape.m_shape.render(shape.m_transform * transform, c, col);
            }
        }

        public enum Corners
        {
            MinCorner, MaxCorner
        }

        public Vector3 getCorner(Corners whichCorner)
        {
            // With no parts, the result is Vector3.Zero.
            Vector3 corner = Vector3.Zero;
            int count = 0;
            foreach (AnimateShape shape in m_shapes.Values)
            {
                Vector3 sample = shape.getCorner(whichCorner);

                // The first sample seeds the result, so the zero default never takes part in the
                // comparison. Example: minimum corners (1,2,0) and (-1,3,0) give (-1,2,0).
                if (count == 0)
                    corner = sample;
                ++count;

                if (whichCorner == Corners.MinCorner)
                {
                    if (sample.X < corner.X)
                        corner.X = sample.X;
                    if (sample.Y < corner.Y)
                        corner.Y = sample.Y;
                    if (sample.Z < corner.Z)
                        corner.Z = sample.Z;
                }
                else
                {
                    if (sample.X > corner.X)
                        corner.X = sample.X;
                    if (sample.Y > corner.Y)
                        corner.Y = sample.Y;
                    if (sample.Z > corner.Z)
                        corner.Z = sample.Z;
                }
            }

            return corner;
        }
        
        public void breakWithAnimator(Matrix transform, Animator animator, Vector2 maxVel, float maxAngularVel, ComponentParticleManager cpm, Color color)
        {
            foreach (string key in m_shapes.Keys)
            {
                // A part is skipped if either its frame or its animation state is disabled, but
                // its joins are still turned into particles.
                Frame frame = animator.getCurrentState(key).m_currentFrame;
                if (frame.isEnabled() == false || animator.getCurrentState(key).m_enabled == false)
                    continue;
                // Frame rotations are in degrees, applied as yaw=X, pitch=Y and roll=Z before the
                // frame's translation. The product applies the frame transform first, then the
                // part's own transform, then the caller's.
                Matrix transform2 = (Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(frame.getRotation().X), MathHelper.ToRadians(frame.getRotation().Y), MathHelper.ToRadians(frame.getRotation().Z)) * Matrix.CreateTranslation(frame.getPosition()));

                AnimateShape item = m_shapes[key];
                item.m_shape.breakUp(transform2 * item.m_transform * transform, maxVel, maxAngularVel, cpm, color);
            }
            
            foreach (Join join in m_joinLists)
            {
                Frame frame = animator.getCurrentState(join.m_shape1Name).m_currentFrame;
                Frame frame2 = animator.getCurrentState(join.m_shape2Name).m_currentFrame;
                Matrix transform2 = (Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(frame.getRotation().X), MathHelper.ToRadians(frame.getRotation().Y), MathHelper.ToRadians(frame.getRotation().Z)) * Matrix.CreateTranslation(frame.getPosition()));
                Matrix transform3 = (Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(frame2.getRotation().X), MathHelper.ToRadians(frame2.getRotation().Y), MathHelper.ToRadians(frame2.getRotation().Z)) * Matrix.CreateTranslation(frame2.getPosition()));
                Vector3 point1 = join.m_shape1.m_shape.getNamedPoint(join.m_vert1, transform2 * join.m_shape1.m_transform * transform);
                Vector3 point2 = join.m_shape2.m_shape.getNamedPoint(join.m_vert2, transform3 * join.m_shape2.m_transform * transform);

                // Each join becomes one particle spanning its two points, with a random velocity
                // and spin capped by maxVel and maxAngularVel.
                cpm.addParticle(new Vector2(point1.X, point1.Y), new Vector2(point2.X, point2.Y), 3, 1, cpm.getRandVelocity(maxVel), cpm.getRandAngularVelocity(maxAngularVel), color, null, Vector2.Zero);
            }
        }
        
        public Vector3 getNamedPoint(String shape, String point)
        {
            return m_shapes[shape].m_shape.getNamedPoint(point);
        }

        public void renderWithAnimator(Matrix transform, Camera c, Animator animator, Color col, bool lines)
        {
            foreach (string key in m_shapes.Keys)
            {   
                AnimationState state = animator.getCurrentState(key);
                Frame frame = state.m_currentFrame;
                
                if (frame.isEnabled() == false || state.m_enabled == false)
                    continue;
                
                // Parts use the frame's own getTransform here, while joins below rebuild the
                // matrix from rotation and position.
                Matrix transform2 = frame.getTransform();
                AnimateShape item = m_shapes[key];

                // When lines is true, vector outlines are drawn in the state's colour if it
                // overrides, or in col otherwise. When false, the frame's texture is drawn
                // instead.
                if (lines == true)
                {
                    if (state.m_overrideColor)
                        item.m_shape.render(transform2 * item.m_transform * transform, c, state.m_color);
                    else
                        item.m_shape.render(transform2 * item.m_transform * transform, c, col);
                }
                else
                {
                    item.renderTexture(transform2 * item.m_transform * transform, c, frame.getTFrame());
                }
            }

            foreach (Join join in m_joinLists)
            {
               // look up the frames
               Frame frame = animator.getCurrentState(join.m_shape1Name).m_currentFrame;
               Frame frame2 = animator.getCurrentState(join.m_shape2Name).m_currentFrame;

               Matrix transform2 = (Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(frame.getRotation().X), MathHelper.ToRadians(frame.getRotation().Y), MathHelper.ToRadians(frame.getRotation().Z)) * Matrix.CreateTranslation(frame.getPosition()));
               Matrix transform3 = (Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(frame2.getRotation().X), MathHelper.ToRadians(frame2.getRotation().Y), MathHelper.ToRadians(frame2.getRotation().Z)) * Matrix.CreateTranslation(frame2.getPosition()));
               
               Vector3 point1 = join.m_shape1.m_shape.getNamedPoint(join.m_vert1, transform2 * join.m_shape1.m_transform * transform);
               Vector3 point2 = join.m_shape2.m_shape.getNamedPoint(join.m_vert2, transform3 * join.m_shape2.m_transform * transform);
                
               // A join line is drawn only when both ends have Z below 1, and it always uses col.
               if (point1.Z < 1 && point2.Z < 1)
                m_resource.getLineTool().drawLine(point1.X, point1.Y, point2.X, point2.Y, point1.Z, point2.Z, LineShape.s_lineThickness, col);
            }
        }

        public Animation getAnimation(String part, String anim)
        {
            return m_shapes[part].getAnimation(anim);
        }
        
        /// <summary>
        /// This returns the dictionary's live key collection, not a copy.
        /// </summary>
        public Dictionary<string, AnimateShape>.KeyCollection getKeyNames()
        {
            return m_shapes.Keys;
        }
    }
}
