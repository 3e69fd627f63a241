/*
 * Message with no data; receivers act on its type alone.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class MessageReset : Message
    {
        public MessageReset()
        {
        }
    }
}
