/*
 * Implemented by objects registered with the render scene, which are drawn through render with a
 * camera.
 */
namespace ExcruciatingGuitarVoyage
{
    interface IGameRenderable
    {
        void render(Camera c);
    }
}
