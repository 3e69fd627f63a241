/*
 * Holds one colour that other code may read or replace. It is read at initialisation from a data
 * node's r, g and b children, and each missing child defaults to 255, so a node with none of them
 * gives white.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentColor : GameComponent
    {
        private Color m_color;

        /// <summary>
        /// The channel child names are parameters, so a colour can be read from nodes that use
        /// other names.
        /// </summary>
        public static Color getColor( DataNode node, String r, String g, String b )
        {
            DataNode rNode = node.getNode( r );
            DataNode gNode = node.getNode( g );
            DataNode bNode = node.getNode( b );

            // Convert.ToByte throws on a value that is not numeric or lies outside 0 to 255.
            byte rN = (rNode==null)?(byte)255:Convert.ToByte( rNode.getValue() );
            byte gN = (gNode==null)?(byte)255:Convert.ToByte( gNode.getValue() );
            byte bN = (bNode==null)?(byte)255:Convert.ToByte( bNode.getValue() );

            return new Color( rN, gN, bN );
        }

        public static Color getColor( DataNode node )
        {
            return getColor( node, "r", "g", "b" );
        }

        public override void componentInitialise( String name, DataNode node, GameResource gameResource,
            GameObjectManager objectManager, GameObject gameObject )
        {
            m_color = getColor( node );
        }

        public Color getColor()
        {
            return m_color;
        }

        /// <summary>
        /// Registers nothing, so there is nothing to undo.
        /// </summary>
        public override void unregisterAll()
		{
		}
        
        public void setColor( Color c )
        {
            m_color = c;
        }
    }
}
