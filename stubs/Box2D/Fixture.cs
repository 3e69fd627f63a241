// Part of the Box2D.XNA stand-in: a shape on a body, with its density, filter and sensor flag.
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    public class Fixture
    {
        private Body _body;
        private bool _isSensor;
        internal Shape _shape;
        internal float _density;
        internal Filter _filter;

        internal Fixture(Body body, FixtureDef def)
        {
            _body = body;
            _shape = def.shape;
            _density = def.density;
            _filter = def.filter;
            _isSensor = def.isSensor;
        }

        public bool IsSensor()
        {
            return _isSensor;
        }

        public Body GetBody()
        {
            return _body;
        }

        /// <summary>
        /// Casts the world segment in the body's frame; the normal comes back in world space.
        /// </summary>
        internal bool rayCast(Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal)
        {
            bool hit = _shape.rayCast(_body.getLocalPoint(p1), _body.getLocalPoint(p2), out fraction, out normal);
            normal = _body.getWorldVector(normal);
            return hit;
        }
    }
}
