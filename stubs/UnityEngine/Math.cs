// Stand-in for Unity's math types (Vector2, Vector3, Quaternion about z, Color, Mathf, Random, LayerMask),
// written from what the game's scripts call; not Unity's code.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0.0f, 0.0f); }
        }

        public float magnitude
        {
            get { return Mathf.Sqrt(x * x + y * y); }
        }

        public Vector2 normalized
        {
            get { return magnitude > 1E-05f ? this / magnitude : zero; }
        }

        public void Normalize()
        {
            this = normalized;
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (a - b).magnitude;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static Vector2 operator *(float d, Vector2 a)
        {
            return a * d;
        }

        public static Vector2 operator /(Vector2 a, float d)
        {
            return new Vector2(a.x / d, a.y / d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0.0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0.0f, 0.0f, 0.0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1.0f, 1.0f, 1.0f); }
        }

        public static Vector3 right
        {
            get { return new Vector3(1.0f, 0.0f, 0.0f); }
        }

        public float magnitude
        {
            get { return Mathf.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { return magnitude > 1E-05f ? this / magnitude : zero; }
        }

        public void Normalize()
        {
            this = normalized;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        /// <summary>
        /// For a zero-length argument this gives 90, because normalized returns zero and the cosine
        /// is 0; Unity returns 0 instead.
        /// </summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            float cosine = Dot(from.normalized, to.normalized);
            return (float)System.Math.Acos(System.Math.Clamp(cosine, -1.0f, 1.0f)) * Mathf.Rad2Deg;
        }

        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        internal static Vector3 Unscale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return a * d;
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }
    }

    public struct Quaternion
    {
        internal float m_degrees;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        /// <summary>
        /// Only the z angle is kept and x and y are ignored, unlike Unity, which rotates about all
        /// three axes.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { m_degrees = z };
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return Euler(0.0f, 0.0f, -rotation.m_degrees);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return Euler(0.0f, 0.0f, a.m_degrees + b.m_degrees);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            float radians = rotation.m_degrees * Mathf.Deg2Rad;
            float cos = (float)System.Math.Cos(radians);
            float sin = (float)System.Math.Sin(radians);
            return new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, point.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1.0f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red
        {
            get { return new Color(1.0f, 0.0f, 0.0f); }
        }

        public static Color green
        {
            get { return new Color(0.0f, 1.0f, 0.0f); }
        }

        public static Color blue
        {
            get { return new Color(0.0f, 0.0f, 1.0f); }
        }

        public static Color yellow
        {
            get { return new Color(1.0f, 0.92f, 0.016f); }
        }

        public static Color white
        {
            get { return new Color(1.0f, 1.0f, 1.0f); }
        }

        public static Color black
        {
            get { return new Color(0.0f, 0.0f, 0.0f); }
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)System.Math.PI / 180.0f;
        public const float Rad2Deg = 180.0f / (float)System.Math.PI;

        public static float Sqrt(float f)
        {
            return (float)System.Math.Sqrt(f);
        }

        public static float Abs(float f)
        {
            return System.Math.Abs(f);
        }

        public static float Atan2(float y, float x)
        {
            return (float)System.Math.Atan2(y, x);
        }

        public static float Floor(float f)
        {
            return (float)System.Math.Floor(f);
        }
    }

    public static class Random
    {
        /// <summary>
        /// Fixed seed 1, so every run draws the same sequence, unlike Unity, whose generator gets a
        /// different seed at each start.
        /// </summary>
        private static System.Random s_generator = new System.Random(1);

        public static int Range(int minInclusive, int maxExclusive)
        {
            return s_generator.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble stays below 1, so maxInclusive is never returned, although Unity's float
            // Range can return it.
            return minInclusive + (float)s_generator.NextDouble() * (maxInclusive - minInclusive);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0.0f, 2.0f * (float)System.Math.PI);
                float radius = Mathf.Sqrt(Range(0.0f, 1.0f));
                return new Vector2((float)System.Math.Cos(angle), (float)System.Math.Sin(angle)) * radius;
            }
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }
}
