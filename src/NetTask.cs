namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// A request to the account server. PelveNor runs its tasks one at a time on its worker thread.
    /// </summary>
    abstract class NetTask
    {
        public abstract void run(PelveNor pelveNor);
    }
}
