using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using ExcruciatingGuitarVoyage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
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

        public static void ClearSaves()
        {
            if (Directory.Exists(SaveFolder))
            {
                Directory.Delete(SaveFolder, true);
            }
        }

        /// <summary>
        /// The statics that a fresh process starts empty (keys held, script variables, the talk queue) are cleared first.
        /// </summary>
        public TestGame()
        {
            Keyboard.Clear();
            GlobalScriptVariables.clear();
            ComponentTalkable.m_mainSlotQueue.Clear();
            Initialize();
        }

        /// <summary>
        /// Starts the game in the "game" state. A catalogue file given stands in for the shipped
        /// Content\Data\inventory.xml, which the game reads at start, while the game starts.
        /// </summary>
        public static TestGame InGame(string catalogue = null)
        {
            string shipped = Path.Combine("Content", "Data", "inventory.xml");
            string kept = File.ReadAllText(shipped);
            if (catalogue != null)
            {
                File.Copy(catalogue, shipped, true);
            }
            try
            {
                TestGame game = new TestGame();
                game.States.start("game");
                return game;
            }
            finally
            {
                File.WriteAllText(shipped, kept);
            }
        }

        /// <summary>
        /// Reads a private field of the object or of one of its base classes.
        /// </summary>
        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                {
                    return (T)f.GetValue(o);
                }
            }
        }

        public static Vector3 PositionOf(GameObject o)
        {
            return ((ComponentPosition)o.getComponent("position")).getPosition();
        }

        public GameResource Resource { get { return Field<GameResource>(this, "m_resource"); } }

        public StateManager States { get { return Field<StateManager>(this, "m_stateManager"); } }

        public string CurrentState { get { return Field<State>(States, "m_currentState").getName(); } }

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

        /// <summary>
        /// Runs Game1.Update with no time passed, so the game's update thread takes no step.
        /// </summary>
        public void UpdateWithoutTime()
        {
            Update(new GameTime(TimeSpan.Zero, TimeSpan.Zero));
        }

        public void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += 1.0f / 60.0f)
            {
                Step(1.0f / 60.0f);
            }
        }

        /// <summary>
        /// Presses and releases the key, a frame each.
        /// </summary>
        public void Press(Keys key, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                Keyboard.SetKeyDown(key, true);
                Step(1 / 60.0f);
                Keyboard.SetKeyDown(key, false);
                Step(1 / 60.0f);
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
            Field<Thread>(this, "m_updateThread").Join();
            Exiting = false;
            Resource.getPelveNor().close();
            base.Dispose(disposing);
        }
    }
}
