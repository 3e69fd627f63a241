// Part of the Box2D.XNA stand-in: collision filtering data of a fixture.
namespace Box2D.XNA
{
    public struct Filter
    {
        public ushort categoryBits;
        public ushort maskBits;
        public short groupIndex;
    }
}
