// Stand-in for Unity's immediate-mode GUI (Unity is not available here): GUI, GUISkin, GUIStyle;
// the settings are kept and nothing is drawn.
using System;

namespace UnityEngine
{
    public static class GUI
    {
        private static GUISkin sSkin;

        public static Color color = new Color(1f, 1f, 1f, 1f);

        public static GUISkin skin
        {
            get
            {
                if (sSkin == null) sSkin = new GUISkin();
                return sSkin;
            }
        }

        /// <summary>
        /// Both draw calls do nothing in this stub; Unity draws during OnGUI and throws when they
        /// are called outside it.
        /// </summary>
        public static void DrawTexture(Rect pPosition, Texture pImage)
        {
        }

        public static void Label(Rect pPosition, string pText, GUIStyle pStyle)
        {
        }
    }

    public sealed class GUISkin : ScriptableObject
    {
        [SerializeField] private GUIStyle m_label = new GUIStyle();

        public GUIStyle label
        {
            get { return m_label; }
        }
    }

    [Serializable]
    public sealed class GUIStyle
    {
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] private int m_FontSize;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle pOther)
        {
            m_Alignment = pOther.m_Alignment;
            m_FontSize = pOther.m_FontSize;
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleCenter = 4,
    }
}
