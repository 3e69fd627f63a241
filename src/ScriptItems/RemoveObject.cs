/*
 * Script step that marks for deletion every object matching a type name, a tag name or both, taken
 * from optional name and tag nodes when the step is built.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class RemoveObject : IScriptItem
    {
                string m_name;
                string m_tagName;
                GameResource m_gameResource;
                public RemoveObject(DataNode n, GameResource gr)
                {
                    m_gameResource = gr;
                    // Either node may be missing, which leaves its field null.
                    if (n.getNode("name") != null)
                    {
                        m_name = n.getNode("name").getValue();
                    }
                    if (n.getNode("tag") != null)
                    {
                        m_tagName = n.getNode("tag").getValue();
                    }
                }

                public override void run(float dt)
                {
                    List<GameObject> objects = null;
                    // With both set, objects must match both; with one set, that one alone
                    // decides; with neither, objects stays null and nothing is marked.
                    if (m_name != null && m_tagName != null)
                    {
                        objects = m_gameResource.getGameObjectManager().getObjectsByTypeAndTagName(m_name, m_tagName);
                    }
                    else if(m_name != null)
                    {
                        objects = m_gameResource.getGameObjectManager().getObjectsByTypeName(m_name);
                    }
                    else if(m_tagName != null)
                    {
                        objects = m_gameResource.getGameObjectManager().getObjectsByTagName(m_tagName);
                    }

                    if (objects != null)
                    {
                        foreach (GameObject g in objects)
                        {
                            // Objects are only marked here; the object manager's removeMarked
                            // later unregisters and drops them.
                            g.markForDelete();
                        }
                    }
                }
        }
}
