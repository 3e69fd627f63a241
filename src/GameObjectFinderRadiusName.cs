/*
 * Matches objects whose type name, the name of the data node they were built from, equals m_name
 * exactly. Their first "position" component must also lie within m_radius of m_pos, boundary
 * included. The name is checked first, so only objects of that type get a position lookup.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
	class GameObjectFinderRadiusName : IGameObjectFinder
	{
		Vector3 m_pos;
		float m_radius;
		string m_name;
		public GameObjectFinderRadiusName( string name, Vector3 pos, float radius )
		{
			m_name = name;
			m_pos = pos;
			m_radius = radius;
		}
		
		public bool satisfies( GameObject obj )
		{
			if ( obj.getTypeName() == m_name )
			{
				ComponentPosition posComp = (ComponentPosition)obj.getComponent( "position" );
				if ( posComp == null )
				{
					return false;
				}
				float distance = (posComp.getPosition() - m_pos).Length();
				return distance <= m_radius;
			}
			return false;
		}
	}
}
