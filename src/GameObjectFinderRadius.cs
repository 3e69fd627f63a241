/*
 * Matches objects whose first "position" component lies within m_radius of m_pos, boundary
 * included; objects without one never match. For pos (0,0,0) and radius 5, an object at (3,4,0) is
 * exactly 5 away and matches.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
	class GameObjectFinderRadius : IGameObjectFinder
	{
		Vector3 m_pos;
		float m_radius;
		public GameObjectFinderRadius( Vector3 pos, float radius )
		{
			m_pos = pos;
			m_radius = radius;
		}
		
		public bool satisfies( GameObject obj )
		{
			ComponentPosition posComp = (ComponentPosition)obj.getComponent( "position" );
			if ( posComp == null )
			{
				return false;
			}
			float distance = (posComp.getPosition() - m_pos).Length();
			return distance <= m_radius;
		}
	}
}
