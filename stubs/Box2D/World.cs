// Part of the Box2D.XNA stand-in: moves bodies by their velocities, reports overlaps as contacts and casts rays; no collision response.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    public class World
    {
        private Vector2 _gravity;
        private List<Body> _bodies = new List<Body>();
        private List<Contact> _contacts = new List<Contact>();

        /// <summary>
        /// Bodies never fall asleep by themselves here, so doSleep changes nothing.
        /// </summary>
        public World(Vector2 gravity, bool doSleep)
        {
            _gravity = gravity;
        }

        public IContactListener ContactListener { get; set; }

        /// <summary>
        /// True while Step runs, contact callbacks included.
        /// </summary>
        public bool IsLocked { get; private set; }

        public Body CreateBody(BodyDef def)
        {
            Body b = new Body(def, this);
            _bodies.Add(b);
            return b;
        }

        /// <summary>
        /// As in Box2D, the touching contacts of a destroyed body are reported as ended.
        /// </summary>
        public void DestroyBody(Body b)
        {
            _bodies.Remove(b);
            List<Contact> ended = _contacts.FindAll(c => c.GetFixtureA().GetBody() == b || c.GetFixtureB().GetBody() == b);
            _contacts.RemoveAll(ended.Contains);
            if (ContactListener != null)
            {
                foreach (Contact c in ended)
                {
                    ContactListener.EndContact(c);
                }
            }
        }

        public void Step(float dt, int velocityIterations, int positionIterations)
        {
            IsLocked = true;
            foreach (Body b in _bodies)
            {
                b.advance(_gravity, dt);
            }
            updateContacts();
            IsLocked = false;
        }

        /// <summary>
        /// Finds the touching fixture pairs of different bodies, at least one of them dynamic, that
        /// their filters let meet; then reports the pairs that stopped touching and the new ones.
        /// </summary>
        private void updateContacts()
        {
            List<Contact> touching = new List<Contact>();
            List<Contact> begun = new List<Contact>();
            for (int i = 0; i < _bodies.Count; i++)
            {
                for (int j = i + 1; j < _bodies.Count; j++)
                {
                    Body a = _bodies[i];
                    Body b = _bodies[j];
                    if (a._type != BodyType.Dynamic && b._type != BodyType.Dynamic)
                    {
                        continue;
                    }
                    foreach (Fixture fa in a._fixtures)
                    {
                        foreach (Fixture fb in b._fixtures)
                        {
                            if (shouldCollide(fa._filter, fb._filter) && Collision.overlap(fa, fb))
                            {
                                Contact c = _contacts.Find(k => k.GetFixtureA() == fa && k.GetFixtureB() == fb);
                                if (c == null)
                                {
                                    c = new Contact(fa, fb);
                                    begun.Add(c);
                                }
                                touching.Add(c);
                            }
                        }
                    }
                }
            }
            List<Contact> ended = _contacts.FindAll(c => !touching.Contains(c));
            _contacts = touching;
            if (ContactListener != null)
            {
                foreach (Contact c in ended)
                {
                    ContactListener.EndContact(c);
                }
                foreach (Contact c in begun)
                {
                    ContactListener.BeginContact(c);
                }
            }
        }

        /// <summary>
        /// A shared non-zero group decides alone (positive meets, negative never); otherwise each
        /// mask must hold the other's category.
        /// </summary>
        private static bool shouldCollide(Filter a, Filter b)
        {
            if (a.groupIndex == b.groupIndex && a.groupIndex != 0)
            {
                return a.groupIndex > 0;
            }
            return (a.maskBits & b.categoryBits) != 0 && (a.categoryBits & b.maskBits) != 0;
        }

        /// <summary>
        /// Reports each fixture the segment enters, nearest first, with the entry point, normal and
        /// fraction along the segment. The callback's value: 0 ends the cast, below 0 ignores the
        /// fixture, otherwise it becomes the farthest fraction still reported (1 continues unclipped).
        /// </summary>
        public void RayCast(Func<Fixture, Vector2, Vector2, float, float> callback, Vector2 point1, Vector2 point2)
        {
            List<Tuple<float, Fixture, Vector2>> hits = new List<Tuple<float, Fixture, Vector2>>();
            foreach (Body b in _bodies)
            {
                foreach (Fixture f in b._fixtures)
                {
                    float fraction;
                    Vector2 normal;
                    if (f.rayCast(point1, point2, out fraction, out normal))
                    {
                        hits.Add(Tuple.Create(fraction, f, normal));
                    }
                }
            }
            hits.Sort((x, y) => x.Item1.CompareTo(y.Item1));

            float maxFraction = 1;
            foreach (Tuple<float, Fixture, Vector2> hit in hits)
            {
                if (hit.Item1 > maxFraction)
                {
                    return;
                }
                float value = callback(hit.Item2, point1 + (point2 - point1) * hit.Item1, hit.Item3, hit.Item1);
                if (value == 0)
                {
                    return;
                }
                if (value > 0)
                {
                    maxFraction = value;
                }
            }
        }
    }
}
