/*
 * Script item that passes the script named by its 'script' child to the script manager's queue,
 * with a null caller, each time it runs.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class RunScript : IScriptItem
    {
        private string m_script;
        private GameResource m_gameResource;

        public RunScript(DataNode n, GameResource gr)
        {
            m_script = n.getNode("script").getValue();
            m_gameResource = gr;
        }

        public override void run(float dt)
        {
            m_gameResource.getScriptManager().queueScript(m_script, null);
        }
    }
}
