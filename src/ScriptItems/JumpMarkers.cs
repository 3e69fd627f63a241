using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



/* Script commands to help scripts make jumps backwards or forwards, WITHOUT loading another line of script */
namespace ExcruciatingGuitarVoyage.ScriptItems
{
    //script: { jump_tag{ tag= myOtherTag } }
    //script: { wait { time=1.0 } }
    //script: { debug { value=I will say this second } }
    //script: { jump_to{ tag= myScriptTag } }
    //script: { wait { time=1.0 } }
    //script: { debug { value=I will never ever say this } } 
    //script: { debug { value=I will say this first } tag=myScriptTag} 
    //script: { wait { time=1.0 } }

    class JumpTag : IScriptItem
    {
        /// <summary>
        /// Label that a jumpto can target. It only reports its tag through getTag.
        /// </summary>
        String m_tag;

        public JumpTag(String tag)
        {
            m_tag = tag;
        }

        public override String getTag()
        {
            return m_tag;
        }
    }

    /// <summary>
    /// Carries the name of the label to jump to, reported through getJumpTo.
    /// </summary>
    class JumpTo : IScriptItem
    {
        String m_tag;

        public JumpTo(String tag)
        {
            m_tag = tag;
        }        

        public override String getJumpTo()
        {
            return m_tag;
        }
    }
}
