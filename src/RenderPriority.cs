namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Render pass indices: gradient fills draw on "bg" under the level lines, the mine track on
    /// "fg" above them.
    /// </summary>
    static class RenderPriority
    {
        public const int GRADIENT = 1;
        public const int MINE_TRACK = 3;
    }
}
