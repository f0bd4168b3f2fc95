// Stand-in for UnityEngine.AnimationCurve (Unity is not available here): Hermite curve through keys.
using System;

namespace UnityEngine
{
    // Keys are in time order. Between two keys the curve is a cubic Hermite spline using
    // the left key's outTangent and the right key's inTangent; outside the keys it is clamped.
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] m_Keys;

        public AnimationCurve()
        {
            m_Keys = new Keyframe[0];
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys;
        }

        // A copy of the keys (changing the returned array does not change the curve).
        public Keyframe[] keys
        {
            get { return m_Keys == null ? new Keyframe[0] : (Keyframe[])m_Keys.Clone(); }
        }

        public float Evaluate(float time)
        {
            Keyframe[] k = m_Keys;
            if (k == null || k.Length == 0) return 0f;
            if (k.Length == 1 || time <= k[0].time) return k[0].value;
            Keyframe last = k[k.Length - 1];
            if (time >= last.time) return last.value;

            int i = 0;
            while (i < k.Length - 2 && time >= k[i + 1].time) i++;
            Keyframe k0 = k[i];
            Keyframe k1 = k[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            float s = (time - k0.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float dt = timeEnd - timeStart;
            float slope = dt != 0f ? (valueEnd - valueStart) / dt : 0f;
            return new AnimationCurve(
                new Keyframe(timeStart, valueStart, 0f, slope),
                new Keyframe(timeEnd, valueEnd, slope, 0f));
        }
    }
}
