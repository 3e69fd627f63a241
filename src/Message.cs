namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Base of every message; components tell them apart by type.
    /// </summary>
    class Message
    {

    }
}
