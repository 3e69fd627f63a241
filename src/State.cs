namespace ExcruciatingGuitarVoyage
{
    abstract class State
    {
        public abstract void enter();

        public abstract void exit();

        public abstract void draw();

        public abstract void update(float deltaTime);

        /// <summary>
        /// The name of the state to move to, or null to stay.
        /// </summary>
        public abstract string getTransition();

        public abstract string getName();
    }
}
