/*
 * A Message subtype that adds no data or behaviour of its own.
 */
namespace ExcruciatingGuitarVoyage
{
    class MessageTrigger : Message
    {

    }
}
