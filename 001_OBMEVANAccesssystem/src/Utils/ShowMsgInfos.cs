using System;
using System.Collections.Generic;
using System.IO;
using OBMEVAN.ConfigManager;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// The program's texts in the language the settings choose ("Language": en or zh), read from
    /// lang/&lt;language&gt;.txt beside the program: one "key=text" a line; a form's control is keyed
    /// "Form.Control".
    /// </summary>
    public static class ShowMsgInfos
    {
        private static Dictionary<string, string> texts;
        private static string textsLanguage;

        /// <summary>
        /// The text for the key in the chosen language, else the default.
        /// </summary>
        public static string GetInfo(string key, string defaultText)
        {
            string text;
            return Texts.TryGetValue(key, out text) ? text : defaultText;
        }

        internal static Dictionary<string, string> Texts
        {
            get
            {
                string language = AppSite.Instance.GetNodeValueByName("Language");
                if (texts == null || language != textsLanguage)
                {
                    Dictionary<string, string> read = new Dictionary<string, string>();
                    string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lang", (language == "" ? "en" : language) + ".txt");
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int i = line.IndexOf('=');
                            if (i > 0)
                            {
                                read[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                            }
                        }
                    }
                    texts = read;
                    textsLanguage = language;
                }
                return texts;
            }
        }
    }
}
