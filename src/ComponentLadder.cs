/*
 * Passes physics contacts with a ladder on to the touching object as ladder messages. A contact
 * sends true and an uncontact sends false, so that object can track whether it is on the ladder.
 * The "top" flag swaps the message type to MessageLadderTop, for the top section of a ladder.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace ExcruciatingGuitarVoyage
{
    class ComponentLadder : GameComponent
    {
        private bool m_top;

	    public override void componentInitialise(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
	    {
            // "top" is optional. Without it m_top stays false and the object acts as a normal
            // ladder section.
            if (node.getNode("top")!=null)                
            {
                m_top = node.getNode("top").getValueB();
            }
        }

	    public override void sendMessage(Message msg)
	    {
		    if (!m_top)
            {
                if (msg is MessageContact)
                {
	                // getOther is cast to GameObject, so any other type in a contact message
	                // throws an InvalidCastException.
	                MessageContact mcontact = (MessageContact)msg;
	                GameObject go = (GameObject)mcontact.getOther();
	                go.sendMessage(new MessageLadder(true));
                }
                if (msg is MessageUncontact)
                {
	                MessageUncontact mcontact = (MessageUncontact)msg;
	                GameObject go = (GameObject)mcontact.getOther();
	                go.sendMessage(new MessageLadder(false));
                }
            }
            else
            {
                if (msg is MessageContact)
                {
                    MessageContact mcontact = (MessageContact)msg;
	                GameObject go = (GameObject)mcontact.getOther();
                    go.sendMessage(new MessageLadderTop(true));
                }
                if (msg is MessageUncontact)
                {
	                MessageUncontact mcontact = (MessageUncontact)msg;
	                GameObject go = (GameObject)mcontact.getOther();
                    go.sendMessage(new MessageLadderTop(false));
                }
            }
	    }        
    }
}
