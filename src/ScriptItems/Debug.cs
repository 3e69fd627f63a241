using System;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// Writes its "value" to the console.
    /// </summary>
    class Debug : IScriptItem
    {
        private string m_value;

        public Debug(DataNode n)
        {
            m_value = n.getNode("value").getValue();
        }

        public override void run(float dt)
        {
            Console.Out.WriteLine(m_value);
        }
    }
}
