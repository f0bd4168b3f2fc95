// Stand-in for UnityEngine.Color (Unity is not available here): RGBA colour with float components.
using System;

namespace UnityEngine
{
    [Serializable]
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

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

        // Approximate equality, as Unity (compares as Vector4).
        public static bool operator ==(Color lhs, Color rhs)
        {
            return (Vector4)lhs == (Vector4)rhs;
        }

        public static bool operator !=(Color lhs, Color rhs)
        {
            return !(lhs == rhs);
        }

        public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }

        public override bool Equals(object other)
        {
            if (!(other is Color)) return false;
            Color o = (Color)other;
            return r.Equals(o.r) && g.Equals(o.g) && b.Equals(o.b) && a.Equals(o.a);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int h = r.GetHashCode();
                h = h * 397 ^ g.GetHashCode();
                h = h * 397 ^ b.GetHashCode();
                h = h * 397 ^ a.GetHashCode();
                return h;
            }
        }
    }
}
