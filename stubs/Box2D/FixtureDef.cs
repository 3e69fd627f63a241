// Part of the Box2D.XNA stand-in: what a new fixture starts with (category 1, colliding with every category).
namespace Box2D.XNA
{
    public class FixtureDef
    {
        public Shape shape;
        public float density;
        public float restitution;
        public bool isSensor;
        public Filter filter;

        public FixtureDef()
        {
            filter.categoryBits = 1;
            filter.maskBits = 0xffff;
        }
    }
}
