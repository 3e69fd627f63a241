namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Ends a looping environmental effect; carries no data.
    /// </summary>
    class MessageEnvironmentalEndLoop : Message
    {

    }
}
