/*
 * A yes/no test that callers evaluate on demand through isTrue.
 */
namespace ExcruciatingGuitarVoyage.Conditions
{
    interface ICondition
    {
        bool isTrue();
    }
}
