namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Sent to an object as it is destroyed; carries no data.
    /// </summary>
    class MessageDestroyed : Message
    {

    }
}
