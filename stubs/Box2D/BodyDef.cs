// Part of the Box2D.XNA stand-in: what a new body starts with.
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    public class BodyDef
    {
        public BodyType type;
        public Vector2 position;
        public float angle;
        /// <summary>
        /// Kept for the callers; without collision response there is nothing to tunnel through.
        /// </summary>
        public bool bullet;
    }
}
