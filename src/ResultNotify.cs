/*
 * A callback that receives an integer result for an operation identified by an integer.
 */
namespace ExcruciatingGuitarVoyage
{
    interface ResultNotify
    {
        void setResult(int operation, int result);
    }
}
