namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Sent to every object when the game pauses; carries no data.
    /// </summary>
    class MessagePause : Message
    {

    }
}
