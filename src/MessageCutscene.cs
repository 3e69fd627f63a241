/*
 * Empty marker messages for a cutscene starting and ending; receivers act on the type alone.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class MessageCutsceneStart : Message
    {
    }
    class MessageCutsceneEnd : Message
    {
    }
}
