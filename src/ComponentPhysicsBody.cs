/*
 * Builds a Box2D body from a data node. The single shape definition (polygon paths, box or circle)
 * becomes fixtures with the configured filter, density, restitution and sensor flag, and linkup
 * creates the body in the physics manager's world. Each update syncs the body and the object's
 * position component in one of three directions: an animated named shape drives the body, a solid
 * body drives the position component, and a sensor follows the position component. A teleport that
 * arrives while the world is locked is stored and applied on the next update. The nested shape
 * classes share one contract for fixture creation, point transforms and outline rendering.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Box2D.XNA;

namespace ExcruciatingGuitarVoyage
{
    class ComponentPhysicsBody : GameComponent, IGameUpdateable
    {
        private Body m_body;
        private Color m_color;
        private IShape m_shape;        
        private float m_density;
        private bool m_bullet;
        private bool m_static;
        private float m_elasticity;
        private ComponentPosition m_position;
        private bool m_teleported;
        private Vector2 m_telePos;
        private float m_teleAng;
        private ushort m_categoryBits;
        private ushort m_maskBits;
        private bool m_ignorePush;
        private String m_shapeName;
        private bool m_sleepInitially;
        private bool m_sensor;
        private bool m_applyGravity;
        private int m_groupIndex;

        private ComponentAnimate m_animate;

        #region Shapes
        /// <summary>
        /// Of the shape classes only Polygon supports transformPoints; Box and Circle throw. A
        /// shape used with "named_shape" must therefore be given as points.
        /// </summary>
        private abstract class IShape
        {
            public abstract void transformPoints(Matrix t);
            public abstract void createFixtures(Body body, FixtureDef fd);
            public abstract void prepareRenderer();
            public abstract void render(LineTool lt, Color color,Matrix world);            
        }
        private class Polygon : IShape
        {
            Vector2[][] m_points;
            
            public Polygon(Vector2[][] points)
            {
                m_points = points;
            }
            public override void transformPoints(Matrix t)
            {
                foreach (Vector2[] path in m_points)
                {
                    int l = path.Length;
                    for (int i = 0; i<l; i++)
                    {
                        // Points are rewritten in place. Lifting them to z 0 lets a 3D matrix
                        // transform 2D points, and only X and Y are kept.
                        Vector3 v = Vector3.Transform(new Vector3(path[i], 0), t);
                        path[i] = new Vector2(v.X, v.Y);
                    }
                }
            }

            public override void createFixtures(Body body, FixtureDef fd)
            {
                foreach(Vector2[] path in m_points){
                    // Each path is split into convex pieces, because Box2D polygon fixtures must
                    // be convex. All the pieces share one FixtureDef, so they get the same filter,
                    // density and restitution.
                    Box2D.XNA.Contributions.Utilities.ConvexDecomposition.Polygon.DecomposeConvexAndAddTo(new Box2D.XNA.Contributions.Utilities.ConvexDecomposition.Polygon(path),body,fd);
                }
            }

            public override void prepareRenderer()
            {                
            }

            public override void render(LineTool lt, Color color, Matrix world)
            {                
                foreach (Vector2[] path in m_points)
                {
                    ComponentOutline.renderClosedPath(path, lt, color,world);
                }
            }
        }
        private class Box : IShape
        {
            private float m_hWidth;
            private float m_hHeight;
            private Vector2[] m_points;

            public Box(float width, float height, bool originIsBottomLeft)
            {
                m_hWidth = width/2;
                m_hHeight = height/2;

                // With the origin at bottom-left the corners shift by half the size. Width 2 and
                // height 1 give (2,0), (0,0), (0,-1) and (2,-1), so the box spans x 0..2 and y
                // -1..0 instead of being centred.
                float ox = (originIsBottomLeft ? m_hWidth : 0);
                float oy = (originIsBottomLeft ? -m_hHeight : 0);

                // The corners run anticlockwise in standard axes, which is the winding
                // PolygonShape.Set expects.
                m_points = new Vector2[4];
                m_points[0].X = m_hWidth + ox;
                m_points[0].Y = m_hHeight + oy;
                m_points[1].X = -m_hWidth + ox;
                m_points[1].Y = m_hHeight + oy;
                m_points[2].X = -m_hWidth + ox;
                m_points[2].Y = -m_hHeight + oy;
                m_points[3].X = m_hWidth + ox;
                m_points[3].Y = -m_hHeight + oy;
            }
            public override void transformPoints(Matrix t)
            {
                throw new NotImplementedException("Can't use animator with this physics shape type.");
            }
            public override void createFixtures(Body body, FixtureDef fd)
            {
                PolygonShape ps = new PolygonShape();
                ps.Set(m_points, m_points.Length);
                fd.shape = ps;
                body.CreateFixture(fd);
            }
            public override void prepareRenderer()
            {                
            }
            public override void render(LineTool lt, Color color, Matrix world)
            {
                ComponentOutline.renderClosedPath(m_points, lt, color, world);
            }
        }        
        private class Circle : IShape
        {
            private float m_radius;
            private Vector2[] m_points;

            public Circle(float radius)
            {
                m_radius = radius;
            }
            public override void transformPoints(Matrix t)
            {
                throw new NotImplementedException("Can't use animator with this physics shape type.");
            }
            public override void createFixtures(Body body, FixtureDef fd)
            {
                CircleShape cs = new CircleShape();
                cs._radius = m_radius;
                fd.shape = cs;
                body.CreateFixture(fd);
            }
            public override void prepareRenderer()
            {
                // The number of outline segments grows with the radius: r 0.5 gives 10, and r 0.1
                // gives 2, which is raised to the minimum of 3. render draws these points, so it
                // relies on this method having run first.
                int segs = (int)Math.Max(3,m_radius*20);
                m_points = new Vector2[segs];
                float step = MathHelper.TwoPi/segs;
                float ang = 0;
                for (int i = 0; i<segs; i++)
                {
                    m_points[i].X = (float)Math.Sin(ang)*m_radius;
                    m_points[i].Y = (float)Math.Cos(ang)*m_radius;

                    ang+=step;
                }
            }
            public override void render(LineTool lt, Color color, Matrix world)
            {
                ComponentOutline.renderClosedPath(m_points, lt, color, world);
            }
        }
        #endregion
        
        private static IShape getShape(DataNode node)
        {
            DataNode points = node.getNode("points");
            DataNode width = node.getNode("w");
            DataNode radius = node.getNode("r");

            int c = 0;
            if (points != null) c++;
            if (width != null) c++;
            if (radius != null) c++;

            // A count other than one only prints a warning and loading goes on. The first
            // definition present wins, in the order points, then w, then r.
            if (c!=1)
            {
                Console.Out.WriteLine("physics body has " + c + " shape defs...should have ONE");
            }

            if (points != null)
            {
                return new Polygon(ComponentOutline.loadPoints(points));
            }
            else if (width != null)
            {
                DataNode origin = node.getNode("origin_is_bottom_left");
                // A box needs both "w" and "h". "origin_is_bottom_left" is optional, and without
                // it the box is centred.
                return new Box(width.getValueF(), node.getNode("h").getValueF(), (origin!=null ? origin.getValueB() : false));
            }
            else if (radius != null)
            {
                return new Circle(radius.getValueF());
            }
            // Reached only when none of the three definitions is present.
            throw new NotSupportedException();            
        }        

        public override void componentInitialise(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_shape = getShape(node);

            DataNode isStatic = node.getNode("static");
            m_static = isStatic != null && isStatic.getValueB();
            DataNode sensor = node.getNode("sensor");
            m_sensor = sensor != null && sensor.getValueB();

            DataNode elas = node.getNode("elasticity");
            m_elasticity = elas==null ? 0 : elas.getValueF();

            DataNode c = node.getNode("category");
            // Without "category", a static body uses the physics manager's static category and any
            // other body uses bit 1. The mask defaults to 0xffff, which collides with every
            // category.
            m_categoryBits = (c==null ? (ushort)(m_static ? PhysicsManager.s_staticCategory : 1) : (ushort)c.getValueI());
            
            DataNode mask = node.getNode("mask");
            m_maskBits = (mask==null ? (ushort)0xffff : (ushort)mask.getValueI());

            DataNode group = node.getNode("group");
            m_groupIndex = (group!=null ? group.getValueI() : 0);

            DataNode ignorePush = node.getNode("ignore_push");
            m_ignorePush = ignorePush!=null && ignorePush.getValueB();

            DataNode bullet = node.getNode("bullet");
            m_bullet = bullet!=null && bullet.getValueB();
            DataNode density = node.getNode("density");
            // Defaults when keys are missing: density 1, restitution 0, group 0, and the flags
            // false.
            m_density = density == null ? 1 : density.getValueF();

            DataNode shapeName = node.getNode("named_shape");
            m_shapeName = (shapeName==null ? null : shapeName.getValue());

            DataNode sleepInit = node.getNode("sleep_initially");
            m_sleepInitially = sleepInit != null && sleepInit.getValueB();

            DataNode gravity = node.getNode("gravity");
            m_applyGravity = gravity != null && gravity.getValueB();
        }

        public override void linkup()
        {
            GameObject root = getRootObject();
            GameResource gr = getGameResource();
            
            if (root.getComponent("color")!=null)
            {
                m_color = ((ComponentColor)root.getComponent("color")).getColor();
            }
           
            if (m_shapeName!=null)
            {
                m_animate = (ComponentAnimate)root.getComponent("animate");
                // The polygon is moved into the named shape's local space by the inverse of that
                // shape's transform. getAnimatedTransform applies the transform again, together
                // with the animation, on each update, so the outline lines up with the animated
                // shape. This step requires an "animate" component that holds that shape name.
                m_shape.transformPoints(Matrix.Invert(m_animate.getShapeTransform(m_shapeName)));
            }
            m_position = (ComponentPosition)root.getComponent("position");
                        
            BodyDef bd = new BodyDef();
            bd.type = (m_static ? BodyType.Static : BodyType.Dynamic);

            if (m_position != null)
            {
                // The component goes on the update list only when a position component exists.
                // Without one the body keeps Box2D's default placement and is never synced.
                gr.getUpdateManager().addUpdatable(this);
                Vector3 fullPos = m_position.getPosition();
                bd.position = new Vector2(fullPos.X, fullPos.Y);
                Vector3 forward = Vector3.Transform(new Vector3(1,0,0),m_position.getMatrix());
                // The body angle is the direction the object's matrix sends the X axis. For
                // example, a 90° Z rotation maps (1,0,0) to (0,1,0), giving atan2(1,0) = π/2.
                bd.angle = (float)Math.Atan2(forward.Y, forward.X);
            }

            bd.bullet = m_bullet;
            m_body = gr.getPhysicsManager().getWorld().CreateBody(bd);

            FixtureDef fd = new FixtureDef();
            fd.density = m_density;
            fd.filter.categoryBits = m_categoryBits;
            fd.filter.maskBits = m_maskBits;
            fd.restitution = m_elasticity;
            fd.isSensor = m_sensor;
            // groupIndex is narrowed to short here.
            fd.filter.groupIndex = (short)m_groupIndex;

            m_shape.createFixtures(m_body,fd);

            m_body.SetUserData(root);

            if (m_sleepInitially)
            {
                // A sleeping body is left out of simulation until Box2D wakes it.
                m_body.SetAwake(false);
            }
        }

        public override void unregisterAll()
        {
            // The body is destroyed first. Removal from the update list uses the same condition as
            // the registration in linkup.
            m_body.GetWorld().DestroyBody(m_body);

            GameResource gr = getGameResource();
            if (m_position != null)
            {
                gr.getUpdateManager().removeUpdatable(this);
            }
        }

        private Matrix getAnimatedTransform()
        {
            Frame fr = m_animate.getAnimationTransform(m_shapeName);
            Matrix mat = fr.getTransform() * m_animate.getShapeTransform(m_shapeName);

            // In row-vector order this applies the animation frame transform, then the shape
            // transform, then the object's rotation matrix, then its translation.
            Matrix pos = m_position.getMatrix() * Matrix.CreateTranslation(m_position.getPosition());

            return mat * pos;
        }

         public void update(float dt)
        {
            if (m_teleported)
            {
                // Applies a teleport that arrived while the world was locked.
                m_body.SetTransform(m_telePos, m_teleAng);
                m_teleported = false;
            }

            if (m_shapeName!=null)
            {
                Matrix m = getAnimatedTransform() ;

                // The position is where the origin lands. The angle comes from the transformed
                // unit X minus that origin, so the translation does not skew it.
                Vector3 p = Vector3.Transform(Vector3.Zero, m);
                Vector3 f = Vector3.Transform(Vector3.UnitX,m) - p;
                // An animated body is placed directly on each update, overriding the simulation's
                // result for that body.
                m_body.SetTransform(new Vector2(p.X,p.Y),(float)Math.Atan2(f.Y,f.X));
            }
            else
                if (!m_sensor)
                {
                    // A solid body without animation drives the position component: its position,
                    // with Z 0, and its orientation are copied across.
                    m_position.setPosition(new Vector3(m_body.GetPosition(),0));
                    m_position.setMatrix(PhysicsManager.getOrientationMatrix(m_body));
                }
                else
                {
                    // A sensor follows the position component instead. Only X and Y are copied,
                    // and the body angle is left alone.
                    m_body.Position = new Vector2(m_position.getPosition().X, m_position.getPosition().Y);
                }

            if (m_applyGravity)
            {
                // Applies an impulse of 10*dt in +Y at the body origin, the same as a constant
                // force of 10 over the frame. For example, dt 0.016 gives 0.16.
                m_body.ApplyImpulse(new Vector2(0,10*dt),m_body.GetWorldPoint(Vector2.Zero));
            }
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageTeleport)
            {
                MessageTeleport mt = (MessageTeleport)msg;
                m_telePos = new Vector2(mt.getPosition().X,mt.getPosition().Y);
                m_teleAng = mt.getAngle();
                // Box2D does not allow a body's transform to change while the world is locked
                // during a step, so in that case the teleport waits for the next update.
                if (!getGameResource().getPhysicsManager().getWorld().IsLocked)
                {
                    m_body.SetTransform(m_telePos, m_teleAng);
                }
                else
                {
                    m_teleported = true;
                }
            }
            if (msg is MessageReset)
            {
                // Reset clears linear and angular velocity but leaves the position and angle as
                // they are.
                m_body.SetLinearVelocity(Vector2.Zero);
                m_body.SetAngularVelocity(0);
            }
        }

        public void setVelocity(Vector2 vel)
        {
            m_body.SetLinearVelocity(vel);
        }
        public void setAngle(float ang)
        {
            // The angle here and in getAngle is in radians, as Box2D stores it.
            m_body.Rotation = ang;
        }

        public Vector2 getVelocity()
        {
            return m_body.GetLinearVelocity();
        }
        public float getAngularVelocity()
        {
            return m_body.GetAngularVelocity();
        }
        public float getAngle()
        {
            return m_body.Rotation;
        }
        public Vector2 getPosition()
        {
            return m_body.Position;
        }
        public Body getBody()
        {
            return m_body;
        }
        
    }
}
