/*
 * Script items that act on global variables. SetGlobalVariableInt applies a value string to an
 * integer variable through VarSetter.process, CopyGlobalVariableInt copies one variable's value
 * into another, and Fade sets the post-process fade target. Each item reads its parameters at
 * construction and acts when run is called.
 */
using System;
using Microsoft.Xna.Framework;
using System.Globalization;
using System.Linq;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    internal class VarSetter
    {
        /// <summary>
        /// A string containing + or - is parsed as a signed number and added. "|" toggles the
        /// value, and anything else is assigned as a literal. Example with inValue 5: "+2" gives 7,
        /// "-3" gives 2, "|" gives 1, and "4" gives 4.
        /// </summary>
        public static int process( String set, int inValue )
        {            
            //contains a plus
            if( set.Contains( "+" ) )
            {
                return inValue + Convert.ToInt32( set, CultureInfo.InvariantCulture );
            }
            else if( set.Contains( "-" ) )
            {
                // Adding here is also correct for subtraction, because the minus sign is parsed as
                // part of the number.
                return inValue + Convert.ToInt32( set, CultureInfo.InvariantCulture );
            }
            else if (set.Contains("|"))
            {
                if (inValue == 1)
                {
                    return 0;
                }
                 // Any input other than 1, including 0 or 5, becomes 1.
                 return 1;
            }
            else
            {
                return Convert.ToInt32( set, CultureInfo.InvariantCulture );
            }
        }
    }
    
    internal class SetGlobalVariableInt : IScriptItem
    {
		private String m_key;
		private String m_value;
		
        public SetGlobalVariableInt( DataNode n )
        {
		    m_key = n.getNode( "variable" ).getValue();
		    m_value = n.getNode( "value" ).getValue();
        }

        public override void run( float dt )
        {
            int inV = GlobalScriptVariables.getValueI( m_key );

            int newValue = VarSetter.process( m_value, inV );
			
			GlobalScriptVariables.setValue( m_key, newValue );
        }
    }

    internal class CopyGlobalVariableInt : IScriptItem
    {
        private String m_key;
        private String m_value;

        public CopyGlobalVariableInt(DataNode n)
        {
            m_key = n.getNode("variable").getValue();
            m_value = n.getNode("value").getValue();
        }

        public override void run(float dt)
        {
            // Here m_value names the source variable; it is not a number.
            int copyValue = GlobalScriptVariables.getValueI(m_value);

            GlobalScriptVariables.setValue(m_key, copyValue);
        }
    }

    internal class Fade : IScriptItem
    {
        private float m_target;
        private GameResource m_gameResource;

        public Fade( DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_target = n.getNode("target").getValueF();
        }

        public override void run( float dt )
        {
            // run only sets the target value.
            m_gameResource.getPostProcess().setFadeTarget( m_target );
        }
    }
}
