// Stand-in for Unity (UnityEngine), the host that runs this game: the vectors, rotations, colours
// and maths that the game's scripts call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float i_X, float i_Y)
        {
            x = i_X;
            y = i_Y;
        }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 left { get { return new Vector2(-1f, 0f); } }
        public static Vector2 right { get { return new Vector2(1f, 0f); } }
        public static Vector2 up { get { return new Vector2(0f, 1f); } }
        public static Vector2 down { get { return new Vector2(0f, -1f); } }
        public float sqrMagnitude { get { return x * x + y * y; } }

        /// <summary>
        /// Makes the length 1; a vector too short to have a direction becomes zero.
        /// </summary>
        public void Normalize()
        {
            float magnitude = (float)Math.Sqrt(sqrMagnitude);
            this = magnitude > 1e-5f ? new Vector2(x / magnitude, y / magnitude) : zero;
        }

        public static Vector2 operator +(Vector2 i_A, Vector2 i_B)
        {
            return new Vector2(i_A.x + i_B.x, i_A.y + i_B.y);
        }

        public static Vector2 operator *(Vector2 i_Vector, float i_Scale)
        {
            return new Vector2(i_Vector.x * i_Scale, i_Vector.y * i_Scale);
        }

        public static implicit operator Vector3(Vector2 i_Vector)
        {
            return new Vector3(i_Vector.x, i_Vector.y, 0f);
        }

        public static implicit operator Vector2(Vector3 i_Vector)
        {
            return new Vector2(i_Vector.x, i_Vector.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float i_X, float i_Y, float i_Z)
        {
            x = i_X;
            y = i_Y;
            z = i_Z;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float i_X, float i_Y, float i_Z, float i_W)
        {
            x = i_X;
            y = i_Y;
            z = i_Z;
            w = i_W;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        /// <summary>
        /// A rotation of the given degrees around Z, then X, then Y, in Unity's order.
        /// </summary>
        public static Quaternion Euler(float i_X, float i_Y, float i_Z)
        {
            double halfX = i_X * Math.PI / 360.0;
            double halfY = i_Y * Math.PI / 360.0;
            double halfZ = i_Z * Math.PI / 360.0;
            Quaternion aroundX = new Quaternion((float)Math.Sin(halfX), 0f, 0f, (float)Math.Cos(halfX));
            Quaternion aroundY = new Quaternion(0f, (float)Math.Sin(halfY), 0f, (float)Math.Cos(halfY));
            Quaternion aroundZ = new Quaternion(0f, 0f, (float)Math.Sin(halfZ), (float)Math.Cos(halfZ));
            return aroundY * aroundX * aroundZ;
        }

        /// <summary>
        /// The rotation i_B followed by i_A.
        /// </summary>
        public static Quaternion operator *(Quaternion i_A, Quaternion i_B)
        {
            return new Quaternion(
                i_A.w * i_B.x + i_A.x * i_B.w + i_A.y * i_B.z - i_A.z * i_B.y,
                i_A.w * i_B.y - i_A.x * i_B.z + i_A.y * i_B.w + i_A.z * i_B.x,
                i_A.w * i_B.z + i_A.x * i_B.y - i_A.y * i_B.x + i_A.z * i_B.w,
                i_A.w * i_B.w - i_A.x * i_B.x - i_A.y * i_B.y - i_A.z * i_B.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float i_R, float i_G, float i_B, float i_A)
        {
            r = i_R;
            g = i_G;
            b = i_B;
            a = i_A;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Epsilon = float.Epsilon;

        public static float Max(float i_A, float i_B)
        {
            return Math.Max(i_A, i_B);
        }

        /// <summary>
        /// From i_A to i_B by i_T, which is kept between 0 and 1.
        /// </summary>
        public static float Lerp(float i_A, float i_B, float i_T)
        {
            return i_A + (i_B - i_A) * Math.Clamp(i_T, 0f, 1f);
        }
    }

    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        /// <summary>
        /// A float from i_Min to i_Max.
        /// </summary>
        public static float Range(float i_Min, float i_Max)
        {
            // Draws from System.Random.NextDouble, which is below 1, so this almost never returns
            // i_Max, unlike Unity's float Range, which includes its maximum.
            return i_Min + (float)s_Random.NextDouble() * (i_Max - i_Min);
        }

        /// <summary>
        /// An int from i_Min to i_Max, i_Max excluded.
        /// </summary>
        public static int Range(int i_Min, int i_Max)
        {
            return s_Random.Next(i_Min, i_Max);
        }
    }
}
