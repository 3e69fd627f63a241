/*
 * Draws a rail track through the tagged objects pattern_0, pattern_1 and so on, up to the first
 * missing index. A nav hint can join the track to the first point of another track. update
 * rebuilds the point list whenever the connection changes and eases the joining end toward its
 * target. render draws a segment between each consecutive pair of points, a small square at each
 * point, and wood sleepers every 2 units along the track. One mutex guards the list and the
 * connection across setConnection, update, render and getList.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System.Threading;

namespace ExcruciatingGuitarVoyage
{
    class ComponentMineTrack : GameComponent, IGameRenderable, IGameUpdateable
    {
        private string m_pattern;
        private Texture2D m_texture;
        private Texture2D m_woodTex;
        private bool m_shouldUpdateList;
        private GameObject m_connectionObject;
        private List<GameObject> m_drawList = new List<GameObject>();
        private Vector3 m_endPos;
        private Vector3 m_endPosTarg;
        private bool m_firstUpdate;

        Mutex m_listMutex = new Mutex();
        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_pattern = node.getNode("pattern").getValue();
            m_texture = getGameResource().getContentManager().Load<Texture2D>(node.getNode("texture").getValue());
            m_woodTex = getGameResource().getContentManager().Load<Texture2D>(node.getNode("texture2").getValue());
            // Makes the first update build the list.
            m_shouldUpdateList = true;
            m_connectionObject = null;
            m_firstUpdate = true;
        }

        public override void linkup()
        {
            getGameResource().getRenderScene().registerRenderable(this, RenderPriority.MINE_TRACK);
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public override void unregisterAll()
        {
            getGameResource().getRenderScene().deregisterRenderable(this, RenderPriority.MINE_TRACK);
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageNavHint)
            {
                MessageNavHint m = (MessageNavHint)msg;
                if (m_connectionObject != null)
                {
                    // The creak plays only when switching away from an existing connection, not
                    // when the first one is made.
                    getGameResource().getAudioManager().playAndDispose("creak");
                }
                setConnection(m.getNode());
            }
        }

        public void setConnection(string connection)
        {
            m_listMutex.WaitOne();
            // The connection is resolved by tag here, but the list is rebuilt only on the next
            // update.
            m_connectionObject = getObjectManager().getObjectByTagName(connection);
            m_shouldUpdateList = true;
            m_listMutex.ReleaseMutex();
        }

        public GameObject getConnection()
        {
            return m_connectionObject;
        }

        public void update(float dt)
        {
            m_listMutex.WaitOne();
            // The end position needs a previous point to pivot around. It first eases toward the
            // target at rate 5 per second, so dt=0.02 covers 10% of the gap. It is then set back
            // to the target's distance from the second-to-last point, so it swings along an arc.
            if (m_drawList.Count >= 2)
            {
                Vector3 amt = (m_endPosTarg - m_endPos);
                Vector3 last = ((ComponentPosition)m_drawList[m_drawList.Count - 2].getComponent("position")).getPosition();
                float distLast = (m_endPosTarg - last).Length();
                m_endPos += amt * dt * 5.0f;
                Vector3 normedLast = m_endPos - last;
                normedLast.Normalize();
                normedLast *= distLast;
                m_endPos = last + normedLast;
            }

            if (m_shouldUpdateList)
            {
                m_drawList.Clear();
                int i = 0;
                while (true)
                {
                    // The loop stops at the first missing index, so a gap in the numbering ends
                    // the track there.
                    GameObject next = getObjectManager().getObjectByTagName(m_pattern + "_" + i);
                    i++;
                    if (next == null)
                    {
                        break;
                    }

                    m_drawList.Add(next);
                }
                if (m_connectionObject != null)
                {
                    ComponentMineTrack track = (ComponentMineTrack)m_connectionObject.getComponent("mine_track");

                    // The connected track's first point becomes this list's last entry, which
                    // render replaces with m_endPos. Each getList call takes that track's mutex
                    // and returns a copy.
                    m_drawList.Add(track.getList()[0]);
             
                    m_endPosTarg = ((ComponentPosition)track.getList()[0].getComponent("position")).getPosition();

                    // Only the first connection snaps into place; later ones keep the old end
                    // position and ease toward the new target.
                    if (m_firstUpdate)
                    {
                        m_endPos = m_endPosTarg;
                        m_firstUpdate = false;
                    }
                }
                m_shouldUpdateList = false;
            }
            m_listMutex.ReleaseMutex();
        }

        public void render(Camera c)
        {
            bool begun = false;
            Vector3 lastDrawPos = Vector3.Zero;
            int count = 0;
            float continueLength = 0;
            m_listMutex.WaitOne();
            foreach (GameObject drawobj in m_drawList)
            {
                ComponentPosition pos = (ComponentPosition)drawobj.getComponent("position");
                Vector3 drawPos = pos.getPosition();
                if (begun)
                {
                    // The last segment ends at the eased end position instead of the connected
                    // object's actual position.
                    if (count == m_drawList.Count - 1 && m_connectionObject != null)
                    {
                        drawPos = m_endPos;
                    }
                    Vector2 avg = (new Vector2(drawPos.X, drawPos.Y) + new Vector2(lastDrawPos.X, lastDrawPos.Y)) * 0.5f;
                    float angle = (float)(Math.Atan2(drawPos.Y - lastDrawPos.Y, drawPos.X - lastDrawPos.X));
                    Vector3 dims = new Vector3((drawPos - lastDrawPos).Length() / 2.0f, 0.2f, 1.0f);
                    // continueLength carries the leftover distance between segments, which keeps
                    // sleepers 2 units apart across corners. With a leftover of 0.5 and a 3-unit
                    // segment, startLen is 1.5 and the total is 3.5. One sleeper goes at 1.5, and
                    // 1.5 is carried on.
                    float startLen = 2.0f - continueLength;
                    continueLength += (drawPos - lastDrawPos).Length();
                    Vector3 norm = drawPos - lastDrawPos;
                    norm.Normalize();
                    while (continueLength > 2.0f)
                    {
                        Vector3 newPos = lastDrawPos + norm * startLen;
                        Vector2 avg2 = new Vector2(newPos.X, newPos.Y);
                        getGameResource().drawSquare(avg2, angle, new Vector3(0.2f, 0.4f, 1.0f), c, m_woodTex, Color.White);
                        continueLength -= 2.0f;
                        startLen += 2.0f;
                    }
                    getGameResource().drawSquare(drawPos, angle, 0.2f, c, m_texture, Color.White);
                    // The rail piece is centred on the midpoint, and its x extent is half the
                    // segment length.
                    getGameResource().drawSquare(avg, angle, dims, c, m_texture, Color.White);
                }
                begun = true;
                lastDrawPos = drawPos;
                count++;
            }
            m_listMutex.ReleaseMutex();
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can iterate without holding this track's
        /// mutex.
        /// </summary>
        public List<GameObject> getList()
        {
            m_listMutex.WaitOne();
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject g in m_drawList)
            {
                l.Add(g);
            }
            m_listMutex.ReleaseMutex();
            return l;
        }
    }
}
