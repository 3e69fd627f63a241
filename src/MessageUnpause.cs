namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Sent to every object when the game resumes; carries no data.
    /// </summary>
    class MessageUnpause : Message
    {

    }
}
