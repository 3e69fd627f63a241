using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using ExcruciatingGuitarVoyage;
using Xunit;

// The game keeps much of its state in statics (builders, script variables, keyboard), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as Program does, without the window: Initialize loads the content, registers every
    /// builder and state and starts "splasher". Step runs one frame in the order Update, ThreadedUpdate and
    /// Draw do (the game's own update thread stays idle, because only Update feeds it time).
    /// </summary>
    class TestGame : Game1
    {
        static TestGame()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // Saves and settings go to a folder of the test run, not the user's own.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "userdata"));
        }

        /// <summary>
        /// Where the game's SaveSystem keeps its files during tests.
        /// </summary>
        public static string SaveFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game"); }
        }

        public TestGame()
        {
            Initialize();
        }

        T Field<T>(string name)
        {
            return (T)typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }

        public GameResource Resource { get { return Field<GameResource>("m_resource"); } }

        public StateManager States { get { return Field<StateManager>("m_stateManager"); } }

        public string CurrentState
        {
            get
            {
                State s = (State)typeof(StateManager).GetField("m_currentState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(States);
                return s.getName();
            }
        }

        public void Step(float dt)
        {
            GameResource r = Resource;
            r.getPlayerManager().updateKeyboard();
            r.getPlayerManager().update(dt);
            r.physUpdate(dt);
            r.update(dt);
            States.update(dt);
            r.render();
        }

        public void Run(float seconds, float dt = 1.0f / 60.0f)
        {
            for (float t = 0; t < seconds; t += dt)
            {
                Step(dt);
            }
        }

        /// <summary>
        /// Builds an object from object-file XML through the GameObjectManager, as a level load does.
        /// </summary>
        public GameObject Add(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return Resource.getGameObjectManager().addObject(new DataNode(doc.DocumentElement));
        }

        public static bool Exiting
        {
            get { return (bool)typeof(Game1).GetField("s_exiting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
            set { typeof(Game1).GetField("s_exiting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value); }
        }

        protected override void Dispose(bool disposing)
        {
            Game1.exit();
            Field<Thread>("m_updateThread").Join();
            Exiting = false;
            Resource.getPelveNor().close();
            base.Dispose(disposing);
        }
    }
}
