// Stands in for Microsoft.VisualBasic.FileIO.TextFieldParser of the .NET Framework: see README.md.
// The delimited fields are read by CsvHelper's parser.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;

namespace Microsoft.VisualBasic.FileIO
{
    public class TextFieldParser : IDisposable
    {
        private readonly StreamReader reader;
        private CsvParser parser;
        private string[] next;

        public TextFieldParser(string path, Encoding defaultEncoding)
        {
            reader = new StreamReader(path, defaultEncoding, true);
        }

        /// <summary>
        /// This stub ignores the field type and always splits on delimiters, unlike the framework,
        /// which can also read fixed widths.
        /// </summary>
        public FieldType TextFieldType { get; set; }

        public string[] Delimiters { get; set; }

        public bool EndOfData
        {
            get
            {
                if (next == null)
                {
                    // blank lines are no records
                    do { next = Parser.Read(); }
                    while (next != null && next.Length == 1 && next[0].Length == 0);
                }
                return next == null;
            }
        }

        public string[] ReadFields()
        {
            if (EndOfData)
            {
                return null;
            }
            string[] fields = next;
            next = null;
            return fields;
        }

        private CsvParser Parser
        {
            get
            {
                if (parser == null)
                {
                    // Only Delimiters[0] is used here, while the framework splits on any listed
                    // delimiter.
                    Configuration configuration = new Configuration(CultureInfo.InvariantCulture)
                    {
                        Delimiter = Delimiters[0],
                        HasHeaderRecord = false,
                        TrimOptions = TrimOptions.Trim,
                        // a quote inside an unquoted field is a plain character, as the framework reads it
                        BadDataFound = null
                    };
                    parser = new CsvParser(reader, configuration);
                }
                return parser;
            }
        }

        public void Dispose()
        {
            parser?.Dispose();
            reader.Dispose();
        }
    }
}
