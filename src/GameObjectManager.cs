/*
 * Owns the list of live game objects. It creates them from XML definition files or data nodes,
 * answers lookups by type name, tag name, component name or a finder, and broadcasts messages.
 * Each lookup scans the whole list in insertion order, so single-result lookups return the first
 * match, and each one bumps a static search counter. Deletion takes two steps: objects are marked,
 * then removeMarked unregisters and drops them. clear unregisters everything and resets the scene
 * score totals.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ExcruciatingGuitarVoyage
{
    class GameObjectManager
    {
        private List<GameObject> m_gameObjects;

        /// <summary>
        /// These counters are static, so every manager shares them; in this class searches and
        /// spawns only increase, and the constructor zeroes only s_maxSearches.
        /// </summary>
        public static int s_numSearches;
        public static int s_maxSearches;
        public static int s_numSpawns;
        private GameResource m_gameResource;

        /// <summary>
        /// Scene score parts: getTotalSceneScore returns their sum, and clear zeroes them and marks
        /// the score as not computable.
        /// </summary>
        private float m_totalSceneHealth;
        private float m_totalSceneKillScores;
        private bool m_totalSceneScoreComputable;

        public int numObjects()
        {
            return m_gameObjects.Count;
        }

        public GameObjectManager(GameResource gameResource)
        {
            m_gameResource = gameResource;
            s_maxSearches = 0;

            m_gameObjects = new List<GameObject>();
        }

        /// <summary>
        /// Loads an object definition file and builds a game object from its root element.
        /// </summary>
        public GameObject addObject(String filename)
        {
            XmlDocument doc = new XmlDocument();
            // A null XmlResolver stops the document from fetching external DTDs or entities while
            // loading.
            doc.XmlResolver = null;
            doc.Load(filename);

            DataNode node = new DataNode(doc.DocumentElement);

            return addObject(node);
        }

        public GameObject addObject(DataNode node)
        {
            // Counts the spawn; because the object is appended, lookups find it after every older
            // object.
            s_numSpawns++;
            GameObject obj = new GameObject(node, this, m_gameResource);
            m_gameObjects.Add(obj);
            return obj;
        }

        public GameObject addObject(String filename, DataNode over)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);

            DataNode node = new DataNode(doc.DocumentElement);
            // The given node is merged into the file's root node before the object is built, and
            // s_numSpawns counts it once.
            node.merge(over);
            s_numSpawns++;
            GameObject obj = new GameObject(node, this, m_gameResource);
            m_gameObjects.Add(obj);
            
            return obj;

        }

        /// <summary>
        /// Adds an already-built object without counting a spawn.
        /// </summary>
        public GameObject addObject(GameObject obj)
        {
            m_gameObjects.Add(obj);
            return obj;
        }

        public void loadScene(String sceneFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(sceneFile);

            // Only the first element, the document root, is read. Each direct child named object
            // loads Content\Objects\ plus its name value, so name crate.xml gives
            // Content\Objects\crate.xml, with the object node merged in.
            foreach (XmlNode a in doc.ChildNodes)
            {
                if (a is XmlElement)
                {
                    DataNode d = new DataNode((XmlElement)a);

                    int numN = d.getNodeCount();

                    for (int i = 0; i < numN; i++)
                    {
                        DataNode n = d.getNode(i);

                        if (n.getName() == "object")
                        {
                            String name = "Content\\Objects\\" + n.getNode("name").getValue();

                            addObject(name, n);
                        }
                    }

                    break;
                }
            }

        }

        public GameObject getObjectByTypeName(String name)
        {
            s_numSearches++;

            foreach (GameObject g in m_gameObjects)
            {
                if (g.getTypeName() == name)
                {
                    return g;
                }
            }

            return null;
        }

        public GameObject getObjectByTypeAndTagName(String name, String tagName)
        {
            s_numSearches++;

            foreach (GameObject g in m_gameObjects)
            {
                if (g.getTypeName() == name && g.getTagName() == tagName)
                {
                    return g;
                }
            }

            return null;
        }

        public GameObject getObjectByComponentName(String name)
        {
            s_numSearches++;

            foreach (GameObject g in m_gameObjects)
            {
                if (g.hasComponent(name))
                {
                    return g;
                }
            }

            return null;
        }

        public List<GameObject> getObjectsByTypeName(String name)
        {
            s_numSearches++;

            // Returns a new list on each call, empty when nothing matches.
            List<GameObject> matching = new List<GameObject>();

            foreach (GameObject g in m_gameObjects)
            {
                if (g.getTypeName() == name)
                {
                    matching.Add(g);
                }
            }

            return matching;
        }

        /// <summary>
        /// Tags are compared with string ==, so a null tag matches the first object whose tag is
        /// null.
        /// </summary>
        public GameObject getObjectByTagName(String tag)
        {
            s_numSearches++;

            foreach (GameObject g in m_gameObjects)
            {
                if (g.getTagName() == tag)
                {
                    return g;
                }
            }

            return null;
        }

        public List<GameObject> getObjectsByTagName(String tag)
        {
            s_numSearches++;

            List<GameObject> matching = new List<GameObject>();

            foreach (GameObject g in m_gameObjects)
            {
                if (g.getTagName() == tag)
                {
                    matching.Add(g);
                }
            }

            return matching;
        }

        public List<GameObject> getObjectsByTypeAndTagName(String name, String tag)
        {
            s_numSearches++;

            List<GameObject> matching = new List<GameObject>();

            foreach (GameObject g in m_gameObjects)
            {
                if (g.getTypeName() == name && g.getTagName() == tag)
                {
                    matching.Add(g);
                }
            }

            return matching;
        }

        public List<GameObject> getObjectsByComponentName(String name)
        {
            s_numSearches++;

            List<GameObject> matching = new List<GameObject>();

            foreach (GameObject g in m_gameObjects)
            {
                if (g.hasComponent(name))
                {
                    matching.Add(g);
                }
            }

            return matching;
        }

        /// <summary>
        /// Every object is tested against the finder, and all that satisfy it are returned in list
        /// order.
        /// </summary>
        public List<GameObject> getObjectsByConstraint(IGameObjectFinder finder)
        {
            s_numSearches++;

            List<GameObject> matching = new List<GameObject>();

            foreach (GameObject g in m_gameObjects)
            {
                if (finder.satisfies(g))
                {
                    matching.Add(g);
                }
            }

            return matching;
        }

        /// <summary>
        /// Collects every component of that name, several per object when present, taken by index 0
        /// to count-1 within each object, with objects in list order.
        /// </summary>
        public List<GameComponent> getComponentsByComponentName(String name)
        {
            s_numSearches++;

            List<GameComponent> components = new List<GameComponent>();

            foreach (GameObject g in m_gameObjects)
            {
                int num = g.numOfComponent(name);
                
                for(int i = 0; i < num; i++)
                {
                    components.Add(g.getComponent(name, i));
                }                
            }

            return components;
        }

        /// <summary>
        /// Each object in the list receives the same message instance.
        /// </summary>
        public void sendMessageToAll(Message msg)
        {
            foreach (GameObject g in m_gameObjects)
            {
                g.sendMessage(msg);
            }
        }

        public void sendMessageToAllByTypeName(String name, Message msg)
        {
            // This counts as two searches, since getObjectsByTypeName counts one as well.
            s_numSearches++;

            List<GameObject> objs = getObjectsByTypeName(name);

            foreach (GameObject g in objs)
            {
                g.sendMessage(msg);
            }
        }

        public void clear()
        {
            // Every object unregisters before the list is emptied.
            foreach (GameObject o in m_gameObjects)
            {
                o.unregisterAll();
            }

            m_gameObjects.Clear();

            m_totalSceneHealth = 0;
            m_totalSceneKillScores = 0;
            m_totalSceneScoreComputable = false;
        }

        public void removeMarked()
        {
            // Marked objects are gathered into a second list because removing from m_gameObjects
            // inside its own foreach would throw.
            List<GameObject> toRemove = new List<GameObject>();

            foreach (GameObject o in m_gameObjects)
            {
                if (o.isMarkedForDelete())
                {
                    // Unregistering happens during the scan, before any object leaves the list.
                    o.unregisterAll();
                    toRemove.Add(o);
                }
            }

            foreach (GameObject o in toRemove)
            {
                m_gameObjects.Remove(o);
            }
        }

        /// <summary>
        /// The sum is returned even when isTotalSceneScoreComputable is false.
        /// </summary>
        public float getTotalSceneScore()
        {
            return m_totalSceneHealth + m_totalSceneKillScores;
        }

        public bool isTotalSceneScoreComputable()
        {
            return m_totalSceneScoreComputable;
        }
    }
}
