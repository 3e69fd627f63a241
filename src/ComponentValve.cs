/*
 * Turns an object into a valve: touching it offers an "Open valve" action, pressing that action
 * opens it, and an untrigger closes it and offers the action again to an object still touching it.
 * linkup registers for updates and finds two "position" components by the indices read at
 * initialisation. Each update eases m_interp toward the open or closed end, then writes the input
 * position, with a rotation, into the output component.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
	class ComponentValve : GameComponent, IGameUpdateable
	{
		/// <summary>
		/// Half the swing in radians, applied around 90 degrees in update.
		/// </summary>
		float m_angle = 1.5f;
		int m_inputPosition;
		int m_outputPosition;
		ComponentPosition m_posCompIn;
		ComponentPosition m_posCompOut;
		bool m_on;
		bool m_done;
		/// <summary>
		/// Opening progress from 0 to 1, moved by dt each update, so a full swing takes about one
		/// second of summed dt.
		/// </summary>
		float m_interp;
		GameObject m_touchObj = null;

		public override void componentInitialise( string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
		{
			m_inputPosition = node.getNode( "in_pos" ).getValueI();
			m_outputPosition = node.getNode( "out_pos" ).getValueI();
		}

		public override void unregisterAll()
		{
			getGameResource().getUpdateManager().removeUpdatable( this );
		}
		
		public override void linkup()
		{
			getGameResource().getUpdateManager().addUpdatable( this );
			m_posCompIn = (ComponentPosition)( getRootObject().getComponent( "position", m_inputPosition ) );
			m_posCompOut = (ComponentPosition)( getRootObject().getComponent( "position", m_outputPosition ) );
		}
		
		public override void sendMessage( Message msg )
		{
			if ( msg is MessageContact )
			{
				MessageContact contact = (MessageContact)( msg );
				GameObject other = (GameObject)contact.getOther();
				// The open action is offered only while the valve is off. m_touchObj is remembered
				// so an untrigger can offer the open action again.
				if ( m_on == false )
				{
					other.sendMessage( new MessageAddAction( getRootObject(), "Open valve", null, "valve" ) );
				}
				m_touchObj = other;
			}
			
			if ( msg is MessageUncontact )
			{
				MessageUncontact contact = (MessageUncontact)( msg );
				GameObject other = (GameObject)contact.getOther();
				other.sendMessage( new MessageRemoveAction( getRootObject(), null, null ) );
				m_touchObj = null;
			}
			
			if ( msg is MessageActionPress )
			{
				if ( m_on == false )
				{
					getGameResource().getAudioManager().playAndDispose( "lever" );
				}
				m_on = true;
				MessageActionPress action = (MessageActionPress)msg;
				GameObject other = action.getUser();
				other.sendMessage( new MessageRemoveAction( getRootObject(), null, null ) );
			}
			
			if ( msg is MessageUntrigger )
			{
				if ( m_on )
				{
					m_on = false;
					m_done = false;
					if ( m_touchObj != null )
					{
						m_touchObj.sendMessage( new MessageAddAction( getRootObject(), "Open valve", null, "valve" ) );
					}
				}
			}
		}

		public void update( float dt )
		{
			if ( m_on )
			{
				if ( m_interp < 1.0f )
				{
					m_interp += dt;
				}
				else if ( m_done == false )
				{
					m_done = true;
				}
			}
			else if ( m_interp > 0.0f )
			{
				m_interp -= dt;
			}
			
			// Adding dt can overshoot, e.g. 0.99 + 0.02 = 1.01, so the clamp keeps progress within
			// 0 to 1.
			m_interp = MathHelper.Clamp( m_interp, 0.0f, 1.0f );
			// Progress 0 gives -m_angle and 1 gives +m_angle; with 1.5, progress 0.25 gives -1.5 +
			// 3.0 × 0.25 = -0.75.
			float rotation = -m_angle + m_angle * 2.0f * m_interp;
			m_posCompOut.setPosition( m_posCompIn.getPosition() );
			m_posCompOut.setMatrix( Matrix.CreateRotationZ( MathHelper.ToRadians( 90.0f ) + rotation ) );
		}
	}
}
