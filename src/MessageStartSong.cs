namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Tells an object its song has started; carries no data.
    /// </summary>
    class MessageStartSong : Message
    {

    }
}
