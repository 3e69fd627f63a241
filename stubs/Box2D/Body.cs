// Part of the Box2D.XNA stand-in: a body keeps its pose, velocities, awake flag, user data and fixtures.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    public class Body
    {
        internal BodyType _type;
        internal List<Fixture> _fixtures = new List<Fixture>();
        private World _world;
        private Vector2 _position;
        private float _angle;
        private Vector2 _linearVelocity;
        private float _angularVelocity;
        private bool _awake = true;
        private object _userData;
        private float _mass = 1;
        private Vector2 _localCenter;

        internal Body(BodyDef def, World world)
        {
            _world = world;
            _type = def.type;
            _position = def.position;
            _angle = def.angle;
        }

        /// <summary>
        /// The fixture takes the definition's values, so one definition can serve several fixtures.
        /// </summary>
        public Fixture CreateFixture(FixtureDef def)
        {
            Fixture f = new Fixture(this, def);
            _fixtures.Add(f);
            resetMass();
            return f;
        }

        /// <summary>
        /// Mass is density times area summed over the fixtures, centred on their centroids; a body
        /// without mass counts as mass 1.
        /// </summary>
        private void resetMass()
        {
            float mass = 0;
            Vector2 center = Vector2.Zero;
            foreach (Fixture f in _fixtures)
            {
                float m = f._density * f._shape.area();
                mass += m;
                center += f._shape.centroid() * m;
            }
            _mass = mass > 0 ? mass : 1;
            _localCenter = mass > 0 ? center / mass : Vector2.Zero;
        }

        public void SetUserData(object data)
        {
            _userData = data;
        }

        public object GetUserData()
        {
            return _userData;
        }

        /// <summary>
        /// A sleeping body stops and stays where it is until woken.
        /// </summary>
        public void SetAwake(bool flag)
        {
            _awake = flag;
            if (!flag)
            {
                _linearVelocity = Vector2.Zero;
                _angularVelocity = 0;
            }
        }

        public World GetWorld()
        {
            return _world;
        }

        /// <summary>
        /// Ignored while the world is locked, that is during a step.
        /// </summary>
        public void SetTransform(Vector2 position, float angle)
        {
            if (_world.IsLocked)
            {
                return;
            }
            _position = position;
            _angle = angle;
        }

        public Vector2 GetPosition()
        {
            return _position;
        }

        public Vector2 Position
        {
            get { return _position; }
            set { SetTransform(value, _angle); }
        }

        public float Rotation
        {
            get { return _angle; }
            set { SetTransform(_position, value); }
        }

        /// <summary>
        /// Only a dynamic body responds: it wakes and its velocity changes by impulse over mass. The
        /// point is not used, since bodies are not spun by impulses here.
        /// </summary>
        public void ApplyImpulse(Vector2 impulse, Vector2 point)
        {
            if (_type != BodyType.Dynamic)
            {
                return;
            }
            _awake = true;
            _linearVelocity += impulse / _mass;
        }

        public Vector2 GetWorldPoint(Vector2 localPoint)
        {
            return _position + rotate(localPoint, _angle);
        }

        public Vector2 GetWorldCenter()
        {
            return GetWorldPoint(_localCenter);
        }

        public void SetLinearVelocity(Vector2 v)
        {
            _linearVelocity = v;
        }

        public Vector2 GetLinearVelocity()
        {
            return _linearVelocity;
        }

        public void SetAngularVelocity(float w)
        {
            _angularVelocity = w;
        }

        public float GetAngularVelocity()
        {
            return _angularVelocity;
        }

        /// <summary>
        /// The local frame of a world point: the inverse of GetWorldPoint.
        /// </summary>
        internal Vector2 getLocalPoint(Vector2 worldPoint)
        {
            return rotate(worldPoint - _position, -_angle);
        }

        internal Vector2 getWorldVector(Vector2 localVector)
        {
            return rotate(localVector, _angle);
        }

        private static Vector2 rotate(Vector2 v, float angle)
        {
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            return new Vector2(c * v.X - s * v.Y, s * v.X + c * v.Y);
        }

        /// <summary>
        /// An awake dynamic body gains gravity and moves by its velocities for dt.
        /// </summary>
        internal void advance(Vector2 gravity, float dt)
        {
            if (_type != BodyType.Dynamic || !_awake)
            {
                return;
            }
            _linearVelocity += gravity * dt;
            _position += _linearVelocity * dt;
            _angle += _angularVelocity * dt;
        }
    }
}
