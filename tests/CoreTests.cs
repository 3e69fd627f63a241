using System.Xml;
using ExcruciatingGuitarVoyage;
using Xunit;

namespace Tests
{
    public class CoreTests
    {
        [Fact]
        public void ScriptStepsAdvanceJumpAndYield()
        {
            GlobalScriptVariables.clear();
            Script script = new Script("core_steps.script", null, null);

            // One-shot steps run on in the same frame, the jump skips core_b, the wait yields.
            Assert.True(script.run(0.1f));
            Assert.Equal(1, GlobalScriptVariables.getValueI("core_a"));
            Assert.Equal(0, GlobalScriptVariables.getValueI("core_b"));
            Assert.Equal(0, GlobalScriptVariables.getValueI("core_c"));

            // The wait ends but still hands the frame back; the next call runs on from after it.
            Assert.True(script.run(0.5f));
            Assert.Equal(0, GlobalScriptVariables.getValueI("core_c"));
            Assert.True(script.run(0.1f));
            Assert.Equal(1, GlobalScriptVariables.getValueI("core_c"));

            // The jump back reaches the wait again, which holds its full time afresh.
            Assert.True(script.run(0.3f));
            Assert.True(script.run(0.2f));
            Assert.Equal(1, GlobalScriptVariables.getValueI("core_c"));
            Assert.False(script.run(0.1f));
            Assert.Equal(2, GlobalScriptVariables.getValueI("core_c"));
            Assert.Equal(1, GlobalScriptVariables.getValueI("core_a"));
        }

        [Fact]
        public void OverrideFindsItsNodeByAttributePastAnElementOfThatName()
        {
            // As a scene entry's override merges into its object file.
            XmlDocument file = new XmlDocument(), entry = new XmlDocument();
            file.LoadXml("<o><component type='lift'><stop x='0' y='0'/></component><component type='sprite' stop='a' x='1'/></o>");
            entry.LoadXml("<object name='o.object'><override override='component' unique='stop' name='a'><data x='5'/></override></object>");
            DataNode node = new DataNode(file.DocumentElement);
            node.merge(new DataNode(entry.DocumentElement));
            Assert.Equal(5, node.getNode("component", 1).getNode("x").getValueI());
        }
    }
}
