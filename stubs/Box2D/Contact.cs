// Part of the Box2D.XNA stand-in: a touching pair of fixtures, the same object from begin to end.
namespace Box2D.XNA
{
    public class Contact
    {
        private Fixture _fixtureA;
        private Fixture _fixtureB;

        internal Contact(Fixture fixtureA, Fixture fixtureB)
        {
            _fixtureA = fixtureA;
            _fixtureB = fixtureB;
        }

        public Fixture GetFixtureA()
        {
            return _fixtureA;
        }

        public Fixture GetFixtureB()
        {
            return _fixtureB;
        }
    }
}
