namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// One script step. By default a step does nothing, completes at once, lets the script go on
    /// in the same frame and neither jumps nor is a jump tag.
    /// </summary>
    class IScriptItem
    {
        public virtual void reset()
        {
        }

        public virtual void run(float dt)
        {
        }

        public virtual bool shouldUpdateGame()
        {
            return false;
        }

        public virtual bool isComplete()
        {
            return true;
        }

        public virtual string getJumpTo()
        {
            return null;
        }

        public virtual string getTag()
        {
            return null;
        }
    }
}
