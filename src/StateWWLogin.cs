using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Login screen, laid out and driven like the sign-up screen (StateWWCreate). A successful login
    /// is remembered in the save system and offered again on the next visit.
    /// </summary>
    class StateWWLogin : State, ResultNotify
    {
        const string s_loginFile = "egv_login.dat";

        GameResource m_resource;
        String m_transition = null;
        TextInputBox m_username;
        TextInputBox m_password;
        PushButton m_login;
        PushButton m_create;

        String m_errorMessage = "";
        // The hash sent with the request in flight, saved when the login succeeds.
        String m_passwordHash;
        // The hash remembered from the last successful login, sent while the password box shows it
        // as saved.
        String m_savedHash;

        GUIItem m_currentItem;

        public StateWWLogin(GameResource res)
        {
            m_resource = res;
            m_username = new TextInputBox(false, false, 16, new Vector2(128.0f, 72.0f), m_resource, "Username");
            m_password = new TextInputBox(true, false, 16, new Vector2(128.0f, 100.0f), m_resource, "Password");
            m_login = new PushButton("Login", new Vector2(128.0f, 128.0f), m_resource);
            m_create = new PushButton("Create account", new Vector2(128.0f, 166.0f), m_resource);

            // Focus chain in screen order: username, password, login, create account.
            m_username.setNext(m_password);
            m_password.setPrev(m_username);
            m_password.setNext(m_login);
            m_login.setPrev(m_password);
            m_login.setNext(m_create);
            m_create.setPrev(m_login);
        }

        public override void draw()
        {
            m_resource.getGraphicsDevice().Clear(Color.Black);

            m_username.render();
            m_password.render();
            m_login.render();
            m_create.render();

            m_resource.renderText(0, "Log in with your PelveNor account, or create one.",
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

        public override void enter()
        {
            m_transition = null;
            m_username.setSelected(true);
            m_password.setSelected(false);
            m_login.setSelected(false);
            m_create.setSelected(false);
            m_login.reset();
            m_create.reset();

            m_currentItem = m_username;
            m_errorMessage = "";

            // The remembered login fills the username and marks the password box as saved.
            SaveSystemBuffer ssb = m_resource.getSaveSystem().loadFile(s_loginFile);
            if (ssb != null)
            {
                BinaryReader reader = new BinaryReader(ssb.toMemoryStream());
                m_username.setText(reader.ReadString());
                m_savedHash = reader.ReadString();
                m_password.setSavedPassword(true);
            }
        }

        /// <summary>
        /// op is not checked. Code 0 saves the login and moves on to the initial load state; 1 is an
        /// unknown user or wrong password, any other code gets the generic message.
        /// </summary>
        public void setResult(int op, int res)
        {
            if (res == 0)
            {
                MemoryStream memoryStream = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(memoryStream);
                writer.Write(m_username.getText());
                writer.Write(m_passwordHash);
                m_resource.getSaveSystem().saveToFile(s_loginFile, new SaveSystemBuffer(memoryStream));

                m_transition = "initial_load";
            }
            else if (res == 1)
            {
                m_errorMessage = "Could not log in: Wrong username or password";
            }
            else
            {
                m_errorMessage = "Could not log in - unknown error.";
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
        /// Edge test, as on the sign-up screen: true only on the frame a key goes down.
        /// </summary>
        public Boolean isPressed(Microsoft.Xna.Framework.Input.Keys key)
        {
            return m_state.IsKeyDown(key) && !m_lastState.IsKeyDown(key);
        }

        Microsoft.Xna.Framework.Input.KeyboardState m_lastState;
        Microsoft.Xna.Framework.Input.KeyboardState m_state;

        public override void update(float deltaTime)
        {
            m_lastState = m_state;
            m_state = m_resource.getPlayerManager().m_kbs;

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
                    // Keys cast straight to chars, letters lowered unless shift is held. These boxes
                    // take no symbols, so the sign-up screen's symbol mapping is not needed here.
                    char inchar = (char)key;

                    if (m_state.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) == false && m_state.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift) == false
                        && inchar >= 'A' && inchar <= 'Z')
                    {
                        inchar -= 'A';
                        inchar += 'a';
                    }

                    if (m_currentItem.input(inchar) == true)
                    {
                        m_errorMessage = "";
                    }
                }
            }

            if (m_login.isPushed() == true)
            {
                m_login.reset();
                // The box stays hidden until a character is typed into it, and then holds the new
                // password.
                if (m_password.isHidden() == true)
                {
                    m_passwordHash = m_savedHash;
                }
                else
                {
                    m_passwordHash = PelveNor.HashString(m_password.getText());
                }
                m_resource.getPelveNor().addTask(new NetTaskLogin(this, m_username.getText(), m_passwordHash));
            }

            if (m_create.isPushed() == true)
            {
                m_create.reset();
                m_transition = "ww_create";
            }
        }

        public override String getName()
        {
            return "ww_login";
        }
    }
}
