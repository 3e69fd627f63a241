/*
 * Moves the render scene's camera each update to frame a set of followed game objects. Objects
 * join the set by tag name through addFollow, setFollow or jumpFollow. update averages their
 * positions and eases the camera's X and Y toward that centre. It also eases the zoom toward the
 * size of their bounding box, then writes the result into the camera's position and look-at point
 * on the Z = 0 plane. The zoom is kept as a positive distance and written as a negative Z, and
 * cutscene messages change the minimum zoom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class ComponentCameraController : GameComponent, IGameUpdateable
    {
        List<GameObject> m_followObjects = new List<GameObject>();
        /// <summary>
        /// Positive distance from the Z = 0 plane; the camera sits at Z = -m_zoom.
        /// componentInitialise seeds it from the camera's current Z.
        /// </summary>
        float m_zoom;
        float m_minZoom = 30.0f;

        /// <summary>
        /// False until an update with followed objects has snapped the camera straight onto the
        /// centre instead of easing. jumpFollow clears it to force another snap.
        /// </summary>
        bool m_hasBeenSet;

        /// <summary>
        /// Easing rate. In the normal mode each update closes the fraction dt * speed of the
        /// remaining gap, capped at the whole gap.
        /// </summary>
        float m_speed;
        bool m_linearSpeed;
        
        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_zoom = -getGameResource().getRenderScene().getCamera().m_pos.Z;
            m_hasBeenSet = false;
            m_linearSpeed = false;
            m_speed = 4.0f;
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public void update(float dt)
        {
            // Vector3 is a struct, so this is a working copy that is written back to the camera at
            // the end.
            Vector3 origPos = getGameResource().getRenderScene().getCamera().m_pos;
            if (m_followObjects.Count > 0)
            {
                Vector3 centrePoint = Vector3.Zero;
                // The box starts inverted so the first position sets both corners.
                Vector3 minXY = new Vector3(float.MaxValue, float.MaxValue, 0.0f);
                Vector3 maxXY = new Vector3(float.MinValue, float.MinValue, 0.0f);
                int num = 0;
                foreach (GameObject obj in m_followObjects)
                {
                    // Followed objects without a position component are skipped and do not count
                    // toward the average.
                    ComponentPosition posComp = (ComponentPosition)obj.getComponent("position");
                    if (posComp != null)
                    {
                        Vector3 posVec = posComp.getPosition();
                        centrePoint += posVec;
                        num++;

                        if (posVec.X < minXY.X)
                        {
                            minXY.X = posVec.X;
                        }
                        if (posVec.Y < minXY.Y)
                        {
                            minXY.Y = posVec.Y;
                        }
                        if (posVec.X > maxXY.X)
                        {
                            maxXY.X = posVec.X;
                        }
                        if (posVec.Y > maxXY.Y)
                        {
                            maxXY.Y = posVec.Y;
                        }
                    }
                }
                centrePoint /= num;

                Vector3 diff = centrePoint - origPos;
                // Only X and Y are panned here; zoom is eased separately below.
                diff.Z = 0.0f;
                if (diff.Length() > 0.0f &&
                    m_linearSpeed)
                {
                    // Linear mode moves speed units a second; a step past the centre is cut to
                    // land on it.
                    float gap = diff.Length();
                    diff.Normalize();
                    Vector3 projected = diff * System.Math.Min(dt * m_speed, 1.0f);
                    if (projected.Length() > gap)
                    {
                        diff *= gap / projected.Length();
                    }
                }
                // Example for the normal mode: speed 4 and dt 0.1 give a factor of 0.4, so a 10
                // unit gap shrinks by 4 this update. Any dt * speed of 1 or more lands on the
                // centre at once.
                origPos += diff * System.Math.Min(dt * m_speed, 1.0f);

                diff = maxXY - minXY;
                // The box height is stretched by 1280/720 before the diagonal is taken, so
                // vertical spread raises the zoom more than the same horizontal spread. Example: a
                // 10 by 9 box gives sqrt(100 + 256), about 18.9, which is below the default
                // minimum of 30.
                diff.Y = diff.Y * (1280.0f / 720.0f);
                float targetZoom = diff.Length();
                // A single followed object has a zero-size box, so it always targets m_minZoom.
                targetZoom = MathHelper.Max(m_minZoom, targetZoom);
                float diffZ = targetZoom - m_zoom;

                m_zoom += diffZ * System.Math.Min(dt * m_speed, 1.0f);
                origPos.Z = -m_zoom;

                getGameResource().getRenderScene().getCamera().m_pos = origPos;
                getGameResource().getRenderScene().getCamera().m_lookAt = new Vector3(origPos.X, origPos.Y, 0.0f);

                // On the first framed update the eased position is replaced by an exact snap to
                // the centre at the just-eased zoom.
                if (!m_hasBeenSet)
                {
                    getGameResource().getRenderScene().getCamera().m_pos = new Vector3(centrePoint.X, centrePoint.Y, -m_zoom);
                    getGameResource().getRenderScene().getCamera().m_lookAt = new Vector3(centrePoint.X, centrePoint.Y, 0.0f);
                    m_hasBeenSet = true;
                }
            }
        }

        /// <summary>
        /// Objects already followed are skipped, so none is counted twice in the average.
        /// </summary>
        public void addFollow(String followName)
        {
            List<GameObject> objs = getGameResource().getGameObjectManager().getObjectsByTagName(followName);

            foreach (GameObject obj in objs)
            {
                if (!m_followObjects.Contains(obj))
                {
                    m_followObjects.Add(obj);
                }
            }
        }

        public void removeFollow(String followName)
        {
            List<GameObject> objs = getGameResource().getGameObjectManager()
                                                        .getObjectsByTagName(followName);
            foreach (GameObject obj in objs)
            {
                m_followObjects.Remove(obj);
            }
        }

        public void setSpeed(float speed, bool linear)
        {
            m_speed = speed;
            m_linearSpeed = linear;
        }

        public void setMinZoom(float csMinZoom)
        {
            m_minZoom = csMinZoom;
        }

        public void setZoom(float zoom)
        {
            m_zoom = zoom;
        }

        /// <summary>
        /// Replaces the followed set, but the camera still eases toward the new centre.
        /// </summary>
        public void setFollow(String followName)
        {
            m_followObjects.Clear();
            addFollow(followName);
        }

        /// <summary>
        /// Clearing m_hasBeenSet and running update with dt 0 leaves the easing at zero and makes
        /// the snap branch place the camera on the new centre immediately.
        /// </summary>
        public void jumpFollow(String followName)
        {
            m_followObjects.Clear();
            m_hasBeenSet = false;
            addFollow(followName);
            update(0.0f);
        }

        /// <summary>
        /// During a cutscene the camera may come in to 15 units; the end of the cutscene restores
        /// the default of 30.
        /// </summary>
        public override void sendMessage(Message msg)
        {
            if (msg is MessageCutsceneStart)
            {
                m_minZoom = 15.0f;
            }

            if (msg is MessageCutsceneEnd)
            {
                m_minZoom = 30.0f;
            }
        }
    }
}
