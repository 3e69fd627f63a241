// Part of the Box2D.XNA stand-in: only dynamic bodies move.
namespace Box2D.XNA
{
    public enum BodyType
    {
        Static,
        Dynamic,
    }
}
