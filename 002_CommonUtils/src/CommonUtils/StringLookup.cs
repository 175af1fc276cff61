/*
 * Loads an id-to-text table from a resource embedded in the assembly the first time a text is
 * asked for. Every later lookup is answered from memory.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CommonUtils
{
    /// <summary>
    /// The library's texts by id, read from the embedded data file StringLookup.txt (one "id TAB text" a line;
    /// \n, \t and \\ in a text stand for a line break, a tab and a backslash).
    /// </summary>
    public static class StringLookup
    {
        private static Dictionary<int, string> _texts;

        public static string LookupString(int id)
        {
            if (_texts == null)
            {
                _texts = Load();
            }

            // An unknown id gives an empty string, not an error.
            return _texts.TryGetValue(id, out var text) ? text : string.Empty;
        }

        private static Dictionary<int, string> Load()
        {
            var texts = new Dictionary<int, string>();
            using (var stream = typeof(StringLookup).Assembly.GetManifestResourceStream("CommonUtils.StringLookup.txt"))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var tab = line.IndexOf('\t');
                    // Lines with no tab or a non-numeric id are skipped, and a repeated id keeps
                    // the text of its last line.
                    if (tab < 0 || !int.TryParse(line.Substring(0, tab), out var id))
                    {
                        continue;
                    }

                    texts[id] = Unescape(line.Substring(tab + 1));
                }
            }

            return texts;
        }

        private static string Unescape(string text)
        {
            var sb = new StringBuilder(text.Length);
            for (var i = 0; i < text.Length; i++)
            {
                // A backslash takes the next character. \n and \t become a line break and a tab,
                // and any other character is kept as is, so \\ gives one backslash. A backslash at
                // the very end is kept unchanged.
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    var next = text[++i];
                    sb.Append(next == 'n' ? '\n' : next == 't' ? '\t' : next);
                }
                else
                {
                    sb.Append(text[i]);
                }
            }

            return sb.ToString();
        }
    }
}
