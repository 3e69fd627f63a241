/*
 * Maps string keys to LanguageData entries loaded at construction from a fixed list of XML files,
 * using each top-level child's name as the key. It can also clear the played marks on all entries
 * and list the entries that have an audio cue.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class Language
    {
        GameResource m_gameResource;
        Dictionary<String, LanguageData> m_language = new Dictionary<String, LanguageData>();

        public void addLanguage( String filename )
        {
            DataNode dn = DataNode.createFromFile( filename );
            for( int i = 0, size = dn.getNodeCount(); i < size; i++ )
            {
                DataNode k = dn.getNode( i );

                // A duplicate name replaces the earlier entry, so later files override earlier
                // ones.
                m_language[k.getName()] = new LanguageData( k );
            }
        }

        public Language( GameResource gr )
        {
            m_gameResource = gr;

            addLanguage( "content\\language\\base_language.xml" );
            addLanguage( "content\\language\\mainhub_language.xml" );
            addLanguage( "content\\language\\asylum_language.xml" );
            addLanguage( "content\\language\\intro_language.xml" );
            addLanguage( "content\\language\\canyon_language.xml" );
            addLanguage( "content\\language\\skyfortress_language.xml" );
        }

        public void clearMarked()
        {
            foreach( LanguageData ld in m_language.Values )
            {
                ld.clearMarked();
            }
        }

        public System.Collections.Generic.List<LanguageData> getAllSpoken()
        {
            List<LanguageData> result = new System.Collections.Generic.List<LanguageData>();

            foreach( LanguageData ld in m_language.Values )
            {
                // The argument is ignored, and entries without an audio node return null.
                if( ld.getAudioCueName( null ) != null )
                {
                    result.Add( ld );
                }
            }

            return result;
        }

        public LanguageData getLanguage( String key )
        {
            // The Dictionary indexer throws KeyNotFoundException for an unknown key.
            return m_language[key];
        }
    }
}
