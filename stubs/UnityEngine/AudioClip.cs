// Stand-in for UnityEngine.AudioClip (Unity is not available here): a sound's length and format;
// nothing is heard.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        [SerializeField] internal int m_Samples;
        [SerializeField] internal int m_Frequency = 44100;

        public AudioClip()
        {
        }

        internal AudioClip(string pName, int pSamples, int pFrequency)
        {
            name = pName;
            m_Samples = Math.Max(0, pSamples);
            m_Frequency = Math.Max(1, pFrequency);
        }

        /// <summary>A .wav file of Assets/Resources as Resources.Load gives it: its format and length.</summary>
        internal static AudioClip FromWavFile(string pPath, string pName)
        {
            byte[] tData = System.IO.File.ReadAllBytes(pPath);
            int tChannels = 1, tFrequency = 44100, tBits = 16, tDataSize = 0;
            for (int i = 12; i + 8 <= tData.Length; )
            {
                string tChunk = System.Text.Encoding.ASCII.GetString(tData, i, 4);
                int tSize = BitConverter.ToInt32(tData, i + 4);
                if (tChunk == "fmt ")
                {
                    tChannels = BitConverter.ToInt16(tData, i + 10);
                    tFrequency = BitConverter.ToInt32(tData, i + 12);
                    tBits = BitConverter.ToInt16(tData, i + 22);
                }
                else if (tChunk == "data")
                {
                    tDataSize = Math.Min(tSize, tData.Length - i - 8);
                }
                i += 8 + tSize + (tSize & 1);
            }
            return new AudioClip(pName, tDataSize / Math.Max(1, tChannels * tBits / 8), tFrequency);
        }

        /// <summary>Seconds.</summary>
        public float length
        {
            get { return m_Frequency <= 0 ? 0f : (float)m_Samples / m_Frequency; }
        }
    }
}
