/*
 * Reads a semicolon-separated code table from an embedded resource into a list of CodeItem
 * objects, one per usable line; the constructors and properties only hold the code and its two
 * descriptions.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace CodeTracker
{
    /// <summary>One entry of a code table: a system or component class code with its descriptions.</summary>
    public class CodeItem
    {
        public CodeItem()
        {
        }

        public CodeItem(string code, string description, string shortDescription)
        {
            Code = code;
            Description = description;
            ShortDescription = shortDescription;
        }

        public string Code { get; set; }

        public string Description { get; set; }

        public string ShortDescription { get; set; }

        /// <summary>
        /// Reads a code table embedded under Resources (lines code;description;shortDescription).
        /// A missing short description is the description.
        /// </summary>
        public static List<CodeItem> Load(string fileName)
        {
            var items = new List<CodeItem>();
            // The resource name is the fixed prefix plus the file name, so "X.txt" is looked up as
            // CodeTracker.Resources.X.txt; a missing resource gives an empty list rather than an
            // error.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CodeTracker.Resources." + fileName))
            {
                if (stream == null)
                {
                    return items;
                }
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string[] parts = line.Split(';');
                        // Lines with no description field or a blank code, such as an empty line,
                        // are skipped.
                        if (parts.Length < 2 || string.IsNullOrWhiteSpace(parts[0]))
                        {
                            continue;
                        }
                        // An absent or empty third field falls back to the description: "A1;Pump;"
                        // splits into three parts with an empty third, so the short description is
                        // "Pump". Only the code is trimmed.
                        string shortDescription = parts.Length > 2 && parts[2].Length > 0 ? parts[2] : parts[1];
                        items.Add(new CodeItem(parts[0].Trim(), parts[1], shortDescription));
                    }
                }
            }
            return items;
        }
    }
}
