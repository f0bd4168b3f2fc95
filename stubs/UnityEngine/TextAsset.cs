// Stand-in for UnityEngine.TextAsset (Unity is not available here): the bytes of a text file in
// Resources or an asset bundle, and their UTF-8 text.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        [SerializeField]
        private byte[] m_Bytes = new byte[0];

        public TextAsset()
        {
        }

        internal TextAsset(string pName, byte[] pBytes)
        {
            name = pName;
            m_Bytes = pBytes ?? new byte[0];
        }

        public string text
        {
            get
            {
                string tText = Encoding.UTF8.GetString(m_Bytes);
                return tText.Length > 0 && tText[0] == '\uFEFF' ? tText.Substring(1) : tText;
            }
        }
    }
}
