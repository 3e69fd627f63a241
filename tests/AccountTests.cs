/*
 * Drives the account screens end to end: each test builds a TestGame, starts a state by name,
 * presses keys through the boxes and rows, then checks the state name, the screen's error text or
 * the ids the server stored. The constructor points the game's static server address at a freshly
 * started local Server before any TestGame exists, and Dispose stops that server. Type turns text
 * into key presses. Answer waits out one request and lets the screen act on the reply. Error reads
 * the message the current screen shows.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using AccountServer;
using ExcruciatingGuitarVoyage;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Login and sign-up screens against the account-server stand-in, driven by keys through the states as
    /// Game1 joins them. Saves are removed before and after each test.
    /// </summary>
    public class AccountTests : IDisposable
    {
        /// <summary>
        /// The login the game keeps on disk; the second test expects it to be absent after a
        /// refused login.
        /// </summary>
        static readonly string s_savedLogin = Path.Combine(TestGame.SaveFolder, "egv_login.dat");
        /// <summary>
        /// Built with port 0; the address below uses the Port it reports after start, not a fixed
        /// number.
        /// </summary>
        Server m_server = new Server(0);

        public AccountTests()
        {
            TestGame.ClearSaves();
            m_server.start();
            // A static setting, so it holds for every game in the process; it is set here, before
            // any TestGame in the test is built.
            PelveNor.s_server = "http://127.0.0.1:" + m_server.Port + "/";
        }

        public void Dispose()
        {
            m_server.stop();
            TestGame.ClearSaves();
        }

        /// <summary>
        /// Presses one key per character through TestGame.Press: '@' as D2 with LeftShift held, '.'
        /// as OemPeriod, and any other character as the Keys value of its upper-case code, e.g. 'b'
        /// gives 'B' = 66.
        /// </summary>
        static void Type(TestGame g, string text)
        {
            foreach (char c in text)
            {
                if (c == '@')
                {
                    Keyboard.SetKeyDown(Keys.LeftShift, true);
                    g.Press(Keys.D2);
                    // Shift is released straight after, so later presses are not seen with it
                    // held.
                    Keyboard.SetKeyDown(Keys.LeftShift, false);
                }
                else
                {
                    g.Press(c == '.' ? Keys.OemPeriod : (Keys)char.ToUpperInvariant(c));
                }
            }
        }

        // Steps frames until the request in flight is answered and the state has acted on the answer.
        static void Answer(TestGame g)
        {
            // Remembering the state lets the loop stop once the screen has moved on, e.g. to
            // initial_load after a success.
            string state = g.CurrentState;
            // At most 1000 rounds of a 5 ms sleep and one 1/60 s frame, so a server that never
            // answers ends the wait instead of hanging the test.
            for (int i = 0; i < 1000 && g.CurrentState == state && g.Resource.getPelveNor().isBusy(); i++)
            {
                Thread.Sleep(5);
                g.Step(1 / 60.0f);
            }
            // If the state is unchanged, the reply may have come during the last sleep with no
            // frame left to handle it; one more frame lets the screen set its error before Error
            // reads it.
            if (g.CurrentState == state)
            {
                g.Step(1 / 60.0f);
            }
        }

        static string Error(TestGame g)
        {
            // The field names are passed as strings, so the compiler does not catch a rename of
            // either field.
            return TestGame.Field<string>(TestGame.Field<State>(g.States, "m_currentState"), "m_errorMessage");
        }

        [Fact]
        public void CreateScreenCreatesAnAccountRefusesBadOnesAndCancels()
        {
            using (TestGame g = new TestGame())
            {
                g.States.start("ww_login");
                // From the name box, three Downs reach the row that opens the create screen.
                g.Press(Keys.Down, 3);
                g.Press(Keys.Enter);
                Assert.Equal("ww_create", g.CurrentState);

                Type(g, "bob");
                g.Press(Keys.Down);
                Type(g, "secret");
                g.Press(Keys.Down);
                Type(g, "bob@x");
                g.Press(Keys.Down);
                // Enter on that row sends the request; the address has no dot, so the
                // invalid-address reply is expected.
                g.Press(Keys.Enter);
                Answer(g);
                Assert.Equal("Could not create account: Invalid email address", Error(g));

                g.Press(Keys.Up);
                Type(g, ".com");
                g.Press(Keys.Down);
                g.Press(Keys.Enter);
                Answer(g);
                Assert.Equal("initial_load", g.CurrentState);
                // initial_load sends its id for the account just created.
                for (int i = 0; i < 1000 && g.Resource.getPelveNor().isBusy(); i++)
                {
                    Thread.Sleep(5);
                }
                Assert.Equal(new[] { "GAME_ID_PLACEHOLDER" }, m_server.getIds("bob"));

                // The create screen keeps bob's fields, so creating again is refused.
                g.States.start("ww_login");
                g.Press(Keys.Down, 3);
                g.Press(Keys.Enter);
                // The test expects focus back on the name box, so three Downs again reach the
                // create row.
                g.Press(Keys.Down, 3);
                g.Press(Keys.Enter);
                Answer(g);
                Assert.Equal("Could not create account: Username already in use", Error(g));

                g.Press(Keys.Up, 3);
                // Three Backs delete 'bob', leaving the name empty; the expected text is then the
                // generic unknown-error message.
                g.Press(Keys.Back, 3);
                g.Press(Keys.Down, 3);
                g.Press(Keys.Enter);
                Answer(g);
                Assert.Equal("Could not create account - unknown error.", Error(g));

                // The row below create leads back to the login screen.
                g.Press(Keys.Down);
                g.Press(Keys.Enter);
                Assert.Equal("ww_login", g.CurrentState);
            }
        }

        [Fact]
        public void LoginGoesOnWithTheRightPasswordAndOffersTheSavedLoginNextTime()
        {
            using (TestGame g = new TestGame())
            {
                // Creates ann directly, with PelveNor.HashString of the password, and expects post
                // to return 0 for this success.
                NameValueCollection form = new NameValueCollection { { "user", "ann" }, { "hash", PelveNor.HashString("pw1") }, { "email", "ann@x.com" } };
                Assert.Equal(0, g.Resource.getPelveNor().post("create", form));

                g.States.start("ww_login");
                Type(g, "ann");
                g.Press(Keys.Down);
                Type(g, "wrong");
                g.Press(Keys.Down);
                g.Press(Keys.Enter);
                Answer(g);
                Assert.Equal("Could not log in: Wrong username or password", Error(g));
                // A refused login must leave no saved login for the next start.
                Assert.False(File.Exists(s_savedLogin));

                g.Press(Keys.Up);
                // Five Backs remove 'wrong' exactly before pw1 is typed.
                g.Press(Keys.Back, 5);
                Type(g, "pw1");
                g.Press(Keys.Down);
                g.Press(Keys.Enter);
                Answer(g);
                Assert.Equal("initial_load", g.CurrentState);
            }

            // Next start: the boxes hold the saved name and hash, so Login alone goes on.
            using (TestGame g = new TestGame())
            {
                g.States.start("ww_login");
                // Two Downs from the name box reach the login row.
                g.Press(Keys.Down, 2);
                g.Press(Keys.Enter);
                Answer(g);
                Assert.Equal("initial_load", g.CurrentState);
            }
        }
    }
}
