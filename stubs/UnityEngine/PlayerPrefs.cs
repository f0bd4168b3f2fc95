// Stand-in for UnityEngine.PlayerPrefs (Unity is not available here): a dictionary kept in the text
// file playerprefs.txt under Application.persistentDataPath, read on first use and written on Save
// and when the application quits, as on the phone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps ints and strings in one static dictionary, which Values loads lazily and loads again
    /// whenever Application.persistentDataPath gives another path, dropping unsaved changes. Save
    /// writes every key in ordinal order as a tab-separated type, key and value line, escaping
    /// backslash, tab and line breaks. Load skips lines that do not split into three parts and ints
    /// that do not parse. Unlike Unity, there are no float values.
    /// </summary>
    public static class PlayerPrefs
    {
        public const string FileName = "playerprefs.txt";

        private static Dictionary<string, object> sValues;
        private static string sFilePath;

        #region Storage
        private static string CurrentFilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        /// <summary>The values, read from the file on first use or when persistentDataPath has changed.</summary>
        private static Dictionary<string, object> Values
        {
            get
            {
                string tPath = CurrentFilePath;
                if (sValues == null || sFilePath != tPath) Load(tPath);
                return sValues;
            }
        }

        private static void Load(string pPath)
        {
            sValues = new Dictionary<string, object>();
            sFilePath = pPath;
            if (!File.Exists(pPath)) return;
            foreach (string tLine in File.ReadAllLines(pPath, Encoding.UTF8))
            {
                string[] tParts = tLine.Split('\t');
                if (tParts.Length != 3) continue;
                string tKey = Unescape(tParts[1]);
                string tValue = Unescape(tParts[2]);
                switch (tParts[0])
                {
                    case "int":
                        int tInt;
                        if (int.TryParse(tValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out tInt)) sValues[tKey] = tInt;
                        break;
                    case "string":
                        sValues[tKey] = tValue;
                        break;
                }
            }
        }

        private static void Write()
        {
            Dictionary<string, object> tValues = Values;
            StringBuilder tFile = new StringBuilder();
            List<string> tKeys = new List<string>(tValues.Keys);
            tKeys.Sort(StringComparer.Ordinal);
            foreach (string tKey in tKeys)
            {
                object tValue = tValues[tKey];
                string tType = tValue is int ? "int" : "string";
                string tValueText = tValue is int ? ((int)tValue).ToString(CultureInfo.InvariantCulture) : (string)tValue;
                tFile.Append(tType).Append('\t').Append(Escape(tKey)).Append('\t').Append(Escape(tValueText)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(sFilePath));
            File.WriteAllText(sFilePath, tFile.ToString(), new UTF8Encoding(false));
        }

        private static string Escape(string pText)
        {
            return pText.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string pText)
        {
            StringBuilder tResult = new StringBuilder(pText.Length);
            for (int i = 0; i < pText.Length; ++i)
            {
                char tChar = pText[i];
                if (tChar == '\\' && i + 1 < pText.Length)
                {
                    char tNext = pText[++i];
                    tResult.Append(tNext == 't' ? '\t' : tNext == 'n' ? '\n' : tNext == 'r' ? '\r' : tNext);
                }
                else
                {
                    tResult.Append(tChar);
                }
            }
            return tResult.ToString();
        }

        private static void Set(string pKey, object pValue)
        {
            if (pKey == null) throw new ArgumentNullException("pKey");
            Values[pKey] = pValue;
        }
        #endregion

        public static bool HasKey(string pKey)
        {
            return pKey != null && Values.ContainsKey(pKey);
        }

        public static void SetInt(string pKey, int pValue)
        {
            Set(pKey, pValue);
        }

        public static int GetInt(string pKey)
        {
            return GetInt(pKey, 0);
        }

        public static int GetInt(string pKey, int pDefaultValue)
        {
            object tValue;
            if (pKey != null && Values.TryGetValue(pKey, out tValue) && tValue is int) return (int)tValue;
            return pDefaultValue;
        }

        public static void SetString(string pKey, string pValue)
        {
            Set(pKey, pValue ?? string.Empty);
        }

        public static string GetString(string pKey)
        {
            return GetString(pKey, string.Empty);
        }

        public static string GetString(string pKey, string pDefaultValue)
        {
            object tValue;
            if (pKey != null && Values.TryGetValue(pKey, out tValue) && tValue is string) return (string)tValue;
            return pDefaultValue;
        }

        public static void Save()
        {
            Write();
        }
    }
}
