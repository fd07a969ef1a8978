// A stand-in for the Unity engine, which is not rebuilt here: the vector, rotation and colour types that this project's
// parts, example and tests call, with Unity's left-handed axes (X right, Y up, Z forward) and System.Numerics' math.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => MathF.Sqrt(Dot(this, this));

        public Vector3 normalized => this.magnitude > 1e-5f ? this / this.magnitude : zero;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        /// <summary>
        /// Equals uses the tolerance of == in this stub, unlike Unity, where Equals compares the
        /// three components exactly.
        /// </summary>
        public override bool Equals(object other) => other is Vector3 v && this == v;

        /// <summary>
        /// Every vector hashes to 0 in this stub, unlike Unity, which hashes its components.
        /// </summary>
        public override int GetHashCode() => 0;

        public override string ToString() => $"({this.x:F2}, {this.y:F2}, {this.z:F2})";
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public override string ToString() => $"({this.x:F2}, {this.y:F2}, {this.z:F2}, {this.w:F2})";
    }

    public struct Quaternion
    {
        private readonly Numerics.Quaternion value;

        private Quaternion(Numerics.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        // Unity turns about Z, then X, then Y: roll, pitch, then yaw.
        public static Quaternion Euler(float x, float y, float z)
        {
            var toRadians = MathF.PI / 180f;
            return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * toRadians, x * toRadians, z * toRadians));
        }

        // CreateWorld points its Z row away from the forward that it is given, so it is given the opposite.
        public static Quaternion LookRotation(Vector3 forward)
        {
            var world = Numerics.Matrix4x4.CreateWorld(Numerics.Vector3.Zero, new Numerics.Vector3(-forward.x, -forward.y, -forward.z), Numerics.Vector3.UnitY);
            return new Quaternion(Numerics.Quaternion.CreateFromRotationMatrix(world));
        }

        public static Quaternion Inverse(Quaternion rotation) => new Quaternion(Numerics.Quaternion.Inverse(rotation.value));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var rotated = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation.value);
            return new Vector3(rotated.X, rotated.Y, rotated.Z);
        }

        public static bool operator ==(Quaternion a, Quaternion b) => Numerics.Quaternion.Dot(a.value, b.value) > 0.999999f;

        public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

        /// <summary>
        /// Equals uses the dot-product test of == in this stub, unlike Unity, where Equals compares
        /// the four components exactly.
        /// </summary>
        public override bool Equals(object other) => other is Quaternion q && this == q;

        /// <summary>
        /// Every rotation hashes to 0 in this stub, unlike Unity, which hashes its components.
        /// </summary>
        public override int GetHashCode() => 0;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);

        public static Color green => new Color(0, 1, 0, 1);

        public static Color cyan => new Color(0, 1, 1, 1);

        public override string ToString() => $"RGBA({this.r:F3}, {this.g:F3}, {this.b:F3}, {this.a:F3})";
    }
}
