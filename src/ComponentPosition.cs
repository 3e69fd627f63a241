/*
 * Holds an object's current position and rotation, plus base values read from the data node, and
 * registers with the render scene from linkup until unregisterAll. Teleport messages overwrite the
 * position and set the rotation to a Z rotation by the given angle. Reset messages are handled
 * only by primary components: they build a teleport back to the base position and send it to the
 * root object. lockPos takes a snapshot of the current position and rotation, which later callers
 * can read back.
 */
using System;

using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace ExcruciatingGuitarVoyage
{
    class ComponentPosition : GameComponent
    {
        private Vector3 m_position;
        private Vector3 m_basePosition;
        private Matrix m_rotation;
        private Matrix m_baseRotation;
        private bool m_primary;
        public override void componentInitialise(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
           
         
            
            float x =0,y=0,z = 0;
            float rx = 0, ry = 0, rz = 0;
            if (node.getNode("x") != null) { x = node.getNode("x").getValueF(); }
            if (node.getNode("y") != null) { y = node.getNode("y").getValueF(); }
            if (node.getNode("z") != null) { z = node.getNode("z").getValueF(); }
            if (node.getNode("rx") != null) { rx = node.getNode("rx").getValueF(); }
            if (node.getNode("ry") != null) { ry = node.getNode("ry").getValueF(); }
            if (node.getNode("rz") != null) { rz = node.getNode("rz").getValueF(); }
            m_basePosition = m_position= new Vector3(x,y,z);
            // Angles are read in degrees; rx is passed as yaw, ry as pitch and rz as roll, and the
            // result is kept both as the base rotation and as the current rotation.
            m_baseRotation = m_rotation = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(rx), MathHelper.ToRadians(ry), MathHelper.ToRadians(rz));

            m_primary = true;
            if (node.getNode("primary") != null)
            {
                m_primary = node.getNode("primary").getValueB();
            }
            // Only the locked position is seeded here; m_lockRot keeps its default value until
            // lockPos runs.
            m_lockPos = m_position;
        }
        public Vector3 getPosition()
        {
            return m_position;
        }
        public Vector3 getBasePosition()
        {
            return m_basePosition;
        }
        public Matrix getMatrix()
        {
            return m_rotation;
        }
        public void setMatrix(Matrix rot)
        {
            m_rotation = rot;
           
        }
        public void setPosition(Vector3 pos)
        {
            m_position = pos;
           
        }
        public void setBasePosition(Vector3 pos)
        {
            m_basePosition = pos;

        }
        public override void linkup()
        {
            getGameResource().getRenderScene().registerPosComp(this);
        }
        public override void unregisterAll()
        {
            getGameResource().getRenderScene().deregisterPosComp(this);
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageTeleport)
            {
                MessageTeleport teleport = (MessageTeleport)msg;
                m_position = teleport.getPosition();
                m_rotation = Matrix.CreateRotationZ(teleport.getAngle());
            }
            if (msg is MessageReset && m_primary)
            {
                // The base rotation is reduced to a single angle in the XY plane: with rz 90 and
                // rx, ry 0, (1,0) maps to (0,1) and Atan2 gives π/2, which the teleport turns back
                // into a Z rotation.
                Vector2 nv = Vector2.Transform(new Vector2(1.0f, 0.0f), m_baseRotation);
                float angle = (float)Math.Atan2(nv.Y, nv.X);
                MessageTeleport teleport = new MessageTeleport(m_basePosition, angle);
                getRootObject().sendMessage(teleport);
            }
        }
        private Vector3 m_lockPos;
        private Matrix m_lockRot;
        public void lockPos()
        {
            m_lockPos = m_position;
            m_lockRot = m_rotation;
        }
        public Vector3 getLockPos()
        {
            return m_lockPos;
        }
        public Matrix getLockRot()
        {
            return m_lockRot;
        }
    }
}
