namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// The counterpart of MessageTrigger; carries no data.
    /// </summary>
    class MessageUntrigger : Message
    {

    }
}
