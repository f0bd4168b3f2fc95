// Stand-in for UnityEngine.Bounds (Unity is not available here): axis-aligned bounding box.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        /// <summary>
        /// These fields are public here, while Unity keeps m_Center and m_Extents private, so code
        /// that uses them would not compile against Unity.
        /// </summary>
        public Vector3 m_Center;
        public Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        /// <summary>
        /// center, size, min and max can only be read here, while Unity's Bounds lets each of them
        /// be set; this stub also has no extents property.
        /// </summary>
        public Vector3 center
        {
            get { return m_Center; }
        }

        public Vector3 size
        {
            get { return m_Extents * 2f; }
        }

        public Vector3 min
        {
            get { return m_Center - m_Extents; }
        }

        public Vector3 max
        {
            get { return m_Center + m_Extents; }
        }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            m_Extents = (max - min) * 0.5f;
            m_Center = min + m_Extents;
        }

        public void Encapsulate(Vector3 point)
        {
            SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
        }

        // Inclusive of the faces.
        public bool Contains(Vector3 point)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            return point.x >= lo.x && point.x <= hi.x
                && point.y >= lo.y && point.y <= hi.y
                && point.z >= lo.z && point.z <= hi.z;
        }

        public bool Intersects(Bounds bounds)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            Vector3 olo = bounds.min;
            Vector3 ohi = bounds.max;
            return lo.x <= ohi.x && hi.x >= olo.x
                && lo.y <= ohi.y && hi.y >= olo.y
                && lo.z <= ohi.z && hi.z >= olo.z;
        }

        // Slab test. distance is where the ray enters the box (0 when the origin is inside).
        public bool IntersectRay(Ray ray, out float distance)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            Vector3 o = ray.origin;
            Vector3 d = ray.direction;
            double tNear = double.NegativeInfinity;
            double tFar = double.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                double oi = o[i];
                double di = d[i];
                if (Math.Abs(di) < 1e-12)
                {
                    if (oi < lo[i] || oi > hi[i])
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                double t1 = (lo[i] - oi) / di;
                double t2 = (hi[i] - oi) / di;
                if (t1 > t2)
                {
                    double t = t1;
                    t1 = t2;
                    t2 = t;
                }
                if (t1 > tNear) tNear = t1;
                if (t2 < tFar) tFar = t2;
                if (tNear > tFar)
                {
                    distance = 0f;
                    return false;
                }
            }
            if (tFar < 0.0)
            {
                distance = 0f;
                return false;
            }
            distance = tNear > 0.0 ? (float)tNear : 0f;
            return true;
        }
    }
}
