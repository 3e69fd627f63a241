/*
 * Reads a precache description file and loads what it lists ahead of use: data node files through
 * DataNodeResource, textures through the content manager, and vector character animations.
 * Textures go into one of two static lists depending on whether the type is "global", so clear
 * drops only the level list and keeps the global one. m_isPrecaching is true while the loading
 * runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class GlobalPrecache
    {
        private static List<Texture2D> m_cachedTexturesGlobal = new List<Texture2D>();
        private static List<Texture2D> m_cachedTexturesLevel = new List<Texture2D>();
        public static bool m_isPrecaching = false;

        public static void precache( GameResource gr, String filename )
        {
            DataNode node = DataNode.createFromFile( filename );

            // Any type other than "global" counts as level.
            bool global = (node.getNode( "type" ).getValue() == "global");
            
            m_isPrecaching = true;

            DataNode tex = node.getNode( "texture" );
            DataNode data = node.getNode( "data_node" );
            DataNode anims = node.getNode( "anim" );

            if( data != null )
            {
                for( int i=0,size=data.getNodeCount(); i<size; i++)
                {
                    String filenameData = data.getNode( i ).getNode( "filename" ).getValue();

                    // The result is not kept here; the call is made only for what it does inside
                    // DataNodeResource.
                    DataNodeResource.getDataNode( filenameData );
                }
            }

            if( tex != null )
            {
                for( int i=0,size=tex.getNodeCount(); i<size; i++)
                {
                    String filenameTex = tex.getNode( i ).getNode( "filename" ).getValue();

                    if( global )
                    {
                        // Keeping the reference in a list holds the texture for as long as that
                        // list keeps it.
                        m_cachedTexturesGlobal.Add( gr.getContentManager().Load<Texture2D>( filenameTex ) );
                    }
                    else
                    {
                        m_cachedTexturesLevel.Add( gr.getContentManager().Load<Texture2D>( filenameTex ) );
                    }
                }
            }

            if( anims != null )
            {
                for( int i=0,size=anims.getNodeCount(); i<size; i++)
                {
                    String filenameAnim = anims.getNode( i ).getNode( "filename" ).getValue();

                    gr.getVectorCharacterResource().getCharacter( filenameAnim );
                }
            }

            m_isPrecaching = false;
        }

        public static void clear()
        {
            // Only removes the level references from the list; the ContentManager still holds the
            // loaded assets until they are unloaded there.
            m_cachedTexturesLevel.Clear();
        }
    }
}
