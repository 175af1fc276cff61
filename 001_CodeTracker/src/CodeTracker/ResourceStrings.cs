using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace CodeTracker
{
    /// <summary>
    /// The texts of the add-in, read from the embedded data file Resources/ResourceStrings.txt (one line per id: id TAB text).
    /// </summary>
    public static class ResourceStrings
    {
        private static Dictionary<int, string> strings;

        /// <summary>Returns the text with the given id, or an empty string if there is none.</summary>
        public static string LookupString(int id)
        {
            if (strings == null)
            {
                strings = ReadTable("CodeTracker.Resources.ResourceStrings.txt");
            }
            return strings.TryGetValue(id, out string text) ? text : string.Empty;
        }

        /// <summary>Reads an embedded table of id TAB text lines; the text may hold the escapes \n \t \\.</summary>
        internal static Dictionary<int, string> ReadTable(string resourceName)
        {
            var table = new Dictionary<int, string>();
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    return table;
                }
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0 && int.TryParse(line.Substring(0, tab), out int id))
                        {
                            table[id] = Unescape(line.Substring(tab + 1));
                        }
                    }
                }
            }
            return table;
        }

        private static string Unescape(string text)
        {
            if (text.IndexOf('\\') < 0)
            {
                return text;
            }
            var sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    char next = text[++i];
                    switch (next)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 't': sb.Append('\t'); break;
                        case '\\': sb.Append('\\'); break;
                        default: sb.Append(c).Append(next); break;
                    }
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
