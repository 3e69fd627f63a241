// Part of the Box2D.XNA stand-in: three values held inline, as the vendored Triangle needs.
using System;

namespace Box2D.XNA
{
    public struct FixedArray3<T> where T : struct
    {
        private T _value0;
        private T _value1;
        private T _value2;

        public T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return _value0;
                    case 1: return _value1;
                    case 2: return _value2;
                    default: throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0: _value0 = value; break;
                    case 1: _value1 = value; break;
                    case 2: _value2 = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }
    }
}
