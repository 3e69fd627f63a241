// Part of the XNA 3.1 stand-in: 4x4 matrix in XNA's row-vector convention (v * M, translation in M41..M43).
using System;

namespace Microsoft.Xna.Framework
{
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public static Matrix Identity { get { return fromArray(new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }); } }

        public Vector3 Translation { get { return new Vector3(M41, M42, M43); } }

        public static Matrix CreateTranslation(Vector3 p)
        {
            Matrix m = Identity;
            m.M41 = p.X; m.M42 = p.Y; m.M43 = p.Z;
            return m;
        }

        public static Matrix CreateScale(float s) { return CreateScale(new Vector3(s, s, s)); }

        public static Matrix CreateScale(Vector3 s)
        {
            Matrix m = Identity;
            m.M11 = s.X; m.M22 = s.Y; m.M33 = s.Z;
            return m;
        }

        static Matrix createRotationX(float r)
        {
            Matrix m = Identity;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            m.M22 = c; m.M23 = s; m.M32 = -s; m.M33 = c;
            return m;
        }

        public static Matrix CreateRotationY(float r)
        {
            Matrix m = Identity;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            m.M11 = c; m.M13 = -s; m.M31 = s; m.M33 = c;
            return m;
        }

        public static Matrix CreateRotationZ(float r)
        {
            Matrix m = Identity;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            m.M11 = c; m.M12 = s; m.M21 = -s; m.M22 = c;
            return m;
        }

        // Roll about Z first, then pitch about X, then yaw about Y.
        public static Matrix CreateFromYawPitchRoll(float yaw, float pitch, float roll)
        {
            return CreateRotationZ(roll) * createRotationX(pitch) * CreateRotationY(yaw);
        }

        // Right-handed view matrix.
        public static Matrix CreateLookAt(Vector3 position, Vector3 target, Vector3 up)
        {
            Vector3 z = position - target;
            z.Normalize();
            Vector3 x = cross(up, z);
            x.Normalize();
            Vector3 y = cross(z, x);
            return fromArray(new float[] {
                x.X, y.X, z.X, 0,
                x.Y, y.Y, z.Y, 0,
                x.Z, y.Z, z.Z, 0,
                -dot(x, position), -dot(y, position), -dot(z, position), 1 });
        }

        // Right-handed perspective projection, depth 0..1.
        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float near, float far)
        {
            // No argument checks here: XNA throws ArgumentOutOfRangeException when the field of
            // view is not between 0 and π, a plane distance is not positive, or near is not below
            // far.
            float ys = 1.0f / (float)Math.Tan(fieldOfView / 2);
            Matrix m = new Matrix();
            m.M11 = ys / aspectRatio;
            m.M22 = ys;
            m.M33 = far / (near - far);
            m.M34 = -1;
            m.M43 = near * far / (near - far);
            return m;
        }

        // Gauss-Jordan elimination with partial pivoting.
        public static Matrix Invert(Matrix matrix)
        {
            float[] a = matrix.toArray();
            float[] r = Identity.toArray();
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int i = c + 1; i < 4; i++)
                    if (Math.Abs(a[i * 4 + c]) > Math.Abs(a[p * 4 + c])) p = i;
                for (int j = 0; j < 4; j++)
                {
                    float t = a[c * 4 + j]; a[c * 4 + j] = a[p * 4 + j]; a[p * 4 + j] = t;
                    t = r[c * 4 + j]; r[c * 4 + j] = r[p * 4 + j]; r[p * 4 + j] = t;
                }
                float d = a[c * 4 + c];
                for (int j = 0; j < 4; j++) { a[c * 4 + j] /= d; r[c * 4 + j] /= d; }
                for (int i = 0; i < 4; i++)
                {
                    if (i == c) continue;
                    float f = a[i * 4 + c];
                    for (int j = 0; j < 4; j++) { a[i * 4 + j] -= f * a[c * 4 + j]; r[i * 4 + j] -= f * r[c * 4 + j]; }
                }
            }
            return fromArray(r);
        }

        public static Matrix operator *(Matrix x, Matrix y)
        {
            float[] a = x.toArray(), b = y.toArray(), r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += a[i * 4 + k] * b[k * 4 + j];
            return fromArray(r);
        }

        float[] toArray()
        {
            return new float[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }

        static Matrix fromArray(float[] a)
        {
            Matrix m;
            m.M11 = a[0]; m.M12 = a[1]; m.M13 = a[2]; m.M14 = a[3];
            m.M21 = a[4]; m.M22 = a[5]; m.M23 = a[6]; m.M24 = a[7];
            m.M31 = a[8]; m.M32 = a[9]; m.M33 = a[10]; m.M34 = a[11];
            m.M41 = a[12]; m.M42 = a[13]; m.M43 = a[14]; m.M44 = a[15];
            return m;
        }

        static Vector3 cross(Vector3 a, Vector3 b) { return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X); }
        static float dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
    }
}
