// Stand-in for Unity's immediate-mode GUI (Unity is not available here): GUI, GUISkin, GUIStyle;
// the settings are kept, nothing is drawn and no button is ever pressed.
using System;

namespace UnityEngine
{
    public static class GUI
    {
        private static GUISkin sSkin;

        public static Color color = new Color(1f, 1f, 1f, 1f);
        public static Color backgroundColor = new Color(1f, 1f, 1f, 1f);
        public static Color contentColor = new Color(1f, 1f, 1f, 1f);
        public static bool enabled = true;
        public static int depth;

        public static GUISkin skin
        {
            get
            {
                if (sSkin == null) sSkin = new GUISkin();
                return sSkin;
            }
            set { sSkin = value; }
        }

        public static void DrawTexture(Rect pPosition, Texture pImage)
        {
        }

        public static void DrawTexture(Rect pPosition, Texture pImage, ScaleMode pScaleMode)
        {
        }

        public static void DrawTexture(Rect pPosition, Texture pImage, ScaleMode pScaleMode, bool pAlphaBlend)
        {
        }

        public static void Label(Rect pPosition, string pText)
        {
        }

        public static void Label(Rect pPosition, string pText, GUIStyle pStyle)
        {
        }

        public static void Label(Rect pPosition, Texture pImage)
        {
        }

        public static void Box(Rect pPosition, string pText)
        {
        }

        public static void Box(Rect pPosition, string pText, GUIStyle pStyle)
        {
        }

        public static void Box(Rect pPosition, Texture pImage)
        {
        }

        /// <summary>Nobody clicks an immediate-mode button here.</summary>
        public static bool Button(Rect pPosition, string pText)
        {
            return false;
        }

        public static bool Button(Rect pPosition, string pText, GUIStyle pStyle)
        {
            return false;
        }

        public static bool Button(Rect pPosition, Texture pImage)
        {
            return false;
        }
    }

    public sealed class GUISkin : ScriptableObject
    {
        [SerializeField] private GUIStyle m_label = new GUIStyle();
        [SerializeField] private GUIStyle m_button = new GUIStyle();
        [SerializeField] private GUIStyle m_box = new GUIStyle();

        public GUIStyle label
        {
            get { return m_label; }
            set { m_label = value ?? new GUIStyle(); }
        }

        public GUIStyle button
        {
            get { return m_button; }
            set { m_button = value ?? new GUIStyle(); }
        }

        public GUIStyle box
        {
            get { return m_box; }
            set { m_box = value ?? new GUIStyle(); }
        }
    }

    [Serializable]
    public sealed class GUIStyle
    {
        [SerializeField] private string m_Name = string.Empty;
        [SerializeField] private GUIStyleState m_Normal = new GUIStyleState();
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] private int m_FontSize;
        [SerializeField] private FontStyle m_FontStyle = FontStyle.Normal;
        [SerializeField] private bool m_WordWrap;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle pOther)
        {
            if (pOther == null) return;
            m_Name = pOther.m_Name;
            m_Normal = new GUIStyleState { textColor = pOther.m_Normal.textColor, background = pOther.m_Normal.background };
            m_Alignment = pOther.m_Alignment;
            m_FontSize = pOther.m_FontSize;
            m_FontStyle = pOther.m_FontStyle;
            m_WordWrap = pOther.m_WordWrap;
        }

        public string name
        {
            get { return m_Name; }
            set { m_Name = value ?? string.Empty; }
        }

        public GUIStyleState normal
        {
            get { return m_Normal; }
            set { m_Normal = value ?? new GUIStyleState(); }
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

        public FontStyle fontStyle
        {
            get { return m_FontStyle; }
            set { m_FontStyle = value; }
        }

        public bool wordWrap
        {
            get { return m_WordWrap; }
            set { m_WordWrap = value; }
        }

        public static GUIStyle none
        {
            get { return new GUIStyle(); }
        }
    }

    [Serializable]
    public sealed class GUIStyleState
    {
        public Color textColor = new Color(0f, 0f, 0f, 1f);
        public Texture2D background;
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8,
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3,
    }

    public enum ScaleMode
    {
        StretchToFill = 0,
        ScaleAndCrop = 1,
        ScaleToFit = 2,
    }
}
