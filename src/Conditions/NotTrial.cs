/*
 * A condition whose isTrue returns true in every case.
 */
namespace ExcruciatingGuitarVoyage.Conditions
{
    class NotTrial : ICondition
    {
        public bool isTrue()
        {
            return true;
        }
    }
}
