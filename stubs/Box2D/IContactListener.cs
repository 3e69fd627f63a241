// Part of the Box2D.XNA stand-in: told when fixtures start and stop touching, from inside World.Step.
namespace Box2D.XNA
{
    public interface IContactListener
    {
        void BeginContact(Contact contact);
        void EndContact(Contact contact);
    }
}
