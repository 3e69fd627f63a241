/*
 * Runs the account-creation screen: three text boxes and two buttons form an Up/Down focus chain,
 * and update turns fresh key presses into characters for the focused item. Pressing create queues
 * a network task that reports back through setResult, which either sets the transition to
 * initial_load or stores an error message for draw. Cancel sets the transition to ww_login, and
 * getTransition hands back whichever was set; while the network is busy, input is ignored and draw
 * shows Connecting.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class StateWWCreate : State, ResultNotify
    {
        GameResource m_resource;
        String m_transition = null;
        TextInputBox m_username;
        TextInputBox m_password;
        TextInputBox m_email;
        PushButton m_create;
        PushButton m_cancel;

        /// <summary>
        /// Empty means no message; it is cleared on navigation and on accepted input.
        /// </summary>
        String m_errorMessage = "";

        GUIItem m_currentItem;

        public StateWWCreate(GameResource res)
        {
            m_resource = res;
            m_username = new TextInputBox(false, false, 16, new Vector2(128.0f, 72.0f), m_resource, "Username");
            m_password = new TextInputBox(true, false, 16, new Vector2(128.0f, 100.0f), m_resource, "Password");
            m_email = new TextInputBox(false, true, 40, new Vector2(128.0f, 128.0f), m_resource, "E-mail");
            m_create = new PushButton("Create account", new Vector2(128.0f, 156.0f), m_resource);
            m_cancel = new PushButton("Cancel", new Vector2(128.0f, 194.0f), m_resource);

            // Nothing gives username a previous item or cancel a next one, so Up and Down stop at
            // the ends of the chain.
            m_username.setNext(m_password);
            m_password.setPrev(m_username);
            m_password.setNext(m_email);
            m_email.setPrev(m_password);
            m_email.setNext(m_create);
            m_create.setPrev(m_email);
            m_create.setNext(m_cancel);
            m_cancel.setPrev(m_create);
        }

        public override void draw()
        {
            m_resource.getGraphicsDevice().Clear(Color.Black);

            m_username.render();
            m_password.render();
            m_email.render();
            m_create.render();
            m_cancel.render();

            m_resource.renderText(0,
                "Create a PelveNor account to register high-scores, win awards, etc.etc..\r\n" +
                "We send out occasional e-mails, and you can opt out of these in your profile preferences!\r\n" +
                "No spamming etc.. :)",
                new Vector2(128.0f, 400.0f), Color.White, false);


            if (m_resource.getPelveNor().isBusy() == true)
            {
                m_resource.renderText(0, "Connecting...",
                    new Vector2(128.0f, 500.0f), Color.White, false);
            }
            else
            {
                m_resource.renderText(0, m_errorMessage,
                    new Vector2(128.0f, 500.0f), Color.White, false);
            }
        }

        /// <summary>
        /// Clears the transition and button states so a return to this screen neither leaves at
        /// once nor acts on an old press; focus restarts at username.
        /// </summary>
        public override void enter()
        {
            m_transition = null;
            m_username.setSelected(true);
            m_password.setSelected(false);
            m_email.setSelected(false);
            m_create.setSelected(false);
            m_cancel.setSelected(false);
            m_create.reset();
            m_cancel.reset();

            m_currentItem = m_username;
            m_errorMessage = "";
        }


        /// <summary>
        /// op is not used; res 0 is success, 3 to 5 have their own messages, and any other code
        /// gives the generic one.
        /// </summary>
        public void setResult(int op, int res)
        {
            if (res == 0)
            {
                m_transition = "initial_load";
            }
            else if (res == 3)
            {
                m_errorMessage = "Could not create account: E-mail address already in use";
            }
            else if (res == 4)
            {
                m_errorMessage = "Could not create account: Username already in use";
            }
            else if (res == 5)
            {
                m_errorMessage = "Could not create account: Invalid email address";
            }
            else
            {
                m_errorMessage = "Could not create account - unknown error.";
            }
        }
        public override void exit()
        {

        }
        public override String getTransition()
        {
            return m_transition;
        }

        /// <summary>
        /// True only on the update where the key went from up to down, so holding a key types one
        /// character.
        /// </summary>
        public Boolean isPressed(Microsoft.Xna.Framework.Input.Keys key)
        {
            if (m_state.IsKeyDown(key) && !m_lastState.IsKeyDown(key))
            {
                return true;
            }
            return false;
        }

        Microsoft.Xna.Framework.Input.KeyboardState m_lastState;
        Microsoft.Xna.Framework.Input.KeyboardState m_state;

        public override void update(float deltaTime)
        {
            // Order matters: saving the old snapshot after reading the new one would make both
            // equal, and isPressed would never fire.
            m_lastState = m_state;
            m_state = m_resource.getPlayerManager().m_kbs;

            // Returns after the snapshots are updated, so keys held during a request are not seen
            // as new presses afterwards.
            if (m_resource.getPelveNor().isBusy() == true)
            {
                return;
            }

            if (isPressed(Microsoft.Xna.Framework.Input.Keys.Down) == true && m_currentItem.getNext() != null)
            {
                m_currentItem.setSelected(false);
                m_currentItem.getNext().setSelected(true);
                m_currentItem = m_currentItem.getNext();

                m_errorMessage = "";
            }

            if (isPressed(Microsoft.Xna.Framework.Input.Keys.Up) == true && m_currentItem.getPrev() != null)
            {
                m_currentItem.setSelected(false);
                m_currentItem.getPrev().setSelected(true);
                m_currentItem = m_currentItem.getPrev();

                m_errorMessage = "";
            }

            foreach (Microsoft.Xna.Framework.Input.Keys key in m_state.GetPressedKeys())
            {
                if (isPressed(key) == true)
                {
                    // The key enum value becomes the character; letter and digit keys match their
                    // uppercase and digit codes, so the A key gives 'A' and the 2 key gives '2'.
                    char inchar = (char)key;

                    if (m_state.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) == true || m_state.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift) == true)
                    {
                        // With shift, the 2 key and several other codes become '@', code 189
                        // becomes '_' and 190 becomes '.'; letters stay uppercase.
                        if (inchar == '2' || inchar == '"' || inchar == '\\' || inchar == (char)188 || inchar == (char)222 || inchar == (char)192)
                        {
                            inchar = '@';
                        }
                        if (inchar == (char)189 || inchar == '-')
                        {
                            inchar = '_';
                        }
                        if (inchar == (char)190 || inchar == '>')
                        {
                            inchar = '.';
                        }
                    }
                    else
                    {
                        if (inchar == (char)189 || inchar == '-')
                        {
                            inchar = '-';
                        }
                        if (inchar == (char)190 || inchar == '>')
                        {
                            inchar = '.';
                        }

                        // Lowercases letters when shift is up: 'C' - 'A' + 'a' = 'c'.
                        if (inchar >= 'A' && inchar <= 'Z')
                        {
                            inchar -= 'A';
                            inchar += 'a';
                        }

                    }

                    if (m_currentItem.input(inchar) == true)
                    {
                        m_errorMessage = "";
                    }
                }
            }

            // Reset right away so one push queues one task; this state is passed as the
            // ResultNotify for the outcome.
            if (m_create.isPushed() == true)
            {
                m_create.reset();
                m_resource.getPelveNor().addTask(new NetTaskCreate(this, m_username.getText(), m_password.getText(), m_email.getText()));
            }

            if (m_cancel.isPushed() == true)
            {
                m_cancel.reset();
                // Cancel leaves for the ww_login state without contacting the network.
                m_transition = "ww_login";
            }

        }

        public override String getName()
        {
            return "ww_create";
        }
    }
}
