/*
 * Implements a single-line text field that takes typed characters. Letters and digits are always
 * accepted, and @ _ - . + are accepted only in email mode. Backspace removes the last character,
 * and the text is cut to m_len. Password mode draws asterisks. While the saved-password flag is
 * set, a placeholder is drawn, and the first accepted key clears the flag and the stored text.
 */
using System;

using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace ExcruciatingGuitarVoyage
{
    class TextInputBox : GUIItem
    {
        bool m_password;
        bool m_savedPassword;
        string m_text;
        bool m_email;
        int m_len;
        Vector2 m_pos;
        GameResource m_resource;
        string m_prefix;
        public TextInputBox(bool password,bool email, int len, Vector2 pos, GameResource gr, string prefix)
        {
            m_password = password;
            m_email = email;
            m_len = len;
            m_pos = pos;
            m_resource = gr;
            m_prefix = prefix;
            m_text = "";
        }
        public void setText(string text)
        {
            if (text != null)
            {
                m_text = text;
            }
            else
            {
                m_text = "";
            }
        }
        public void setSavedPassword(bool saved)
        {
            m_savedPassword = saved;
        }
        public override bool input(char input)
        {
            bool inputted = false;
            // Any key, even one that is then rejected, wipes the text while a saved password is
            // shown; the flag itself is only cleared below when the key was accepted.
            if (m_savedPassword)
                m_text = "";
            if (input >= 'a' && input <= 'z')
            {
                m_text += input;
                inputted = true;
            }
            if (input >= 'A' && input <= 'Z')
            {
                m_text += input;
                inputted = true;
            }
            if (input >= '0' && input <= '9')
            {
                m_text += input;
                inputted = true;
            }            
            if (input == '@' || input == '_' || input == '-'|| input == '.' || input == '+')
            {
                if (m_email)
                {
                    m_text += input;
                    inputted = true;
                }
            }
            
            if(input == '\b')
            {
                if(m_text.Length > 0)
                {
                    m_text = m_text.Substring(0,m_text.Length-1);
                    inputted = true;
                }
                // Backspace on a saved password always counts as input, so it clears the flag even
                // though the text is already empty.
                if (m_savedPassword)
                {
                    m_savedPassword = false;
                    inputted = true;
                }
            }
            // Over-long text is cut back and still reported as input: with m_len 3 and "abc",
            // typing 'd' gives "abcd", then "abc", and returns true.
            if (m_text.Length > m_len)
            {
                inputted = true;
                m_text = m_text.Substring(0, m_len);
            }
            if(m_savedPassword)
            {
                if(inputted)
                m_savedPassword = false;
            }
            return inputted;
        }
        public void render()
        {
            string cursor="";
            Color clr = Color.White;
            // The cursor shows only while selected and only when the millisecond count modulo 500
            // is above 250, so it blinks about twice a second.
            if (DateTime.UtcNow.Millisecond % 500 > 250&&isSelected()) { cursor="_"; }
            if (!isSelected()) { clr = Color.Gray; }
            if (m_savedPassword)
            {
                m_resource.renderText(0, m_prefix + ": #SAVED# ", m_pos, clr, false);
            }
            else if(m_password)
            {
                string masked="";
                // One asterisk per character, so the mask matches the text length.
                while(masked.Length < m_text.Length)
                {
                    masked+="*";
                }
                m_resource.renderText(0,m_prefix + ": " +masked + cursor,m_pos,clr,false);
            }
            else
            {
                m_resource.renderText(0, m_prefix + ": " + m_text + cursor, m_pos, clr, false);
            }
        }
        public string getText()
        {
            return m_text;
        }
        public bool isHidden()
        {
            return m_savedPassword;
        }
    }
}
