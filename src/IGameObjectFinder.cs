namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Finds objects based on some criteria
    /// </summary>
    interface IGameObjectFinder
    {
        /// <summary>
        /// Predicate on a single object: true means g meets this finder's criteria.
        /// </summary>
        bool satisfies(GameObject g);
    }
}
