/*
 * Implemented by objects added to the update manager; update receives the elapsed time dt.
 */
namespace ExcruciatingGuitarVoyage
{
    interface IGameUpdateable
    {
        void update(float dt);
    }
}
