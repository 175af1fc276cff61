/*
 * Turns code collections held by CodeItemSelectors and CodeItemSelectors2 into text tables,
 * rewrites semicolon-delimited files into output framed by header, per-row and closing strings
 * looked up in ResourceStrings, writes a report of Revit categories, and shows codes read from a
 * file that the selectors do not know. The methods share no state apart from the read-only
 * _docCats list, so they can be called in any order. The table writers first check that the target
 * folder exists and then overwrite the file in Windows-1252. The readers parse Windows-1252 input
 * with TextFieldParser split on ';' and drop records that fail to parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using System.Windows.Forms;
using System.IO;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using CodeTracker;

/// <summary>
/// Each method opens and closes its own files; an instance holds only the category exclusion list
/// used by WriteCategoryReport.
/// </summary>
internal class CodeExporter
{
    /// <summary>
    /// Writes one line for each code of two or more characters: the code, a separator and a running
    /// number that restarts at 101 whenever the first character of the sorted codes changes.
    /// Example: codes A, A1, A2, B, B1 give A1 101, A2 102, B1 101. A and B get no line, but B
    /// still resets the counter. Nothing is written if the folder of ifn does not exist.
    /// </summary>
    public void WriteCodeSheet(string ifn)
    {
        if (Directory.Exists(Path.GetDirectoryName(ifn)))
        {
            // ToDictionary throws on a repeated Code, so SubCodeItems must hold unique codes.
            var items = CodeItemSelectors.SubCodeItems.ToDictionary(k => k.Code, v => v.ShortDescription).ToList();
            // The SortedDictionary orders codes by the default string comparer, which puts codes
            // sharing a first character next to each other for the grouping below.
            var sItems = new SortedDictionary<string, string>(items.ToDictionary(k => k.Key, v => v.Value));

            // First throws when there are no items. Seeding with the first key's character keeps
            // the first code from triggering a reset.
            char lastChar = sItems.First().Key[0];

            string separator = ResourceStrings.LookupString(114005);
            // Code page 1252 matches the encoding the parsing methods further down use for their
            // input.
            Encoding WinANSIEncoding = System.Text.Encoding.GetEncoding(1252);
            using (StreamWriter sw = new StreamWriter(ifn, false, WinANSIEncoding))
            {
                // i is the running number; 101 is the value each group starts from.
                int i = 101;
                // The body runs once: m starts at 101, the bound is 102, and the break after the
                // inner loop ends it in any case.
                for (int m = i; m < 101+1; m++)
                {
                    

                    int y = 0;
                    for (; y < sItems.Count; y++)
                    {
                        // ElementAt(y) walks the sorted dictionary in key order, so y follows the
                        // sorted sequence.
                        var currentAddin = sItems.ElementAt(y);
                        string sKey = currentAddin.Key.Trim();

                        // The group check comes before the length check, so a one-character key
                        // still starts a new group and resets the counter. A key that is empty
                        // after trimming would throw here.
                        if (lastChar != sKey[0])
                        {
                            lastChar = sKey[0];
                            i = 101;
                        }

                        // Single-character codes produce no line and do not advance the counter.
                        if (sKey.Length < 2)
                        {
                            // skip
                        }
                        else
                        {
                            // The number written is the value before the increment, so the first
                            // code of each group gets 101.
                            sw.WriteLine(sKey + separator + i.ToString());
                            i++;
                        }
                    }
                    break;
                }
                sw.Close();
            }
        }


    }


    /// <summary>
    /// Uses the same numbering as WriteCodeSheet, but over RuleSetCodeMap in its own enumeration
    /// order without sorting. The group check sits inside the length branch, so single-character
    /// keys neither print nor reset the counter. A leading character that appears again later
    /// restarts at 101. Example: A, A1, B, B1, A2 gives A1 101, B1 101, A2 101.
    /// </summary>
    public void WriteGroupedEntries(string ifn)
    {

        string separator = ResourceStrings.LookupString(114005);

        Encoding WinANSIEncoding = System.Text.Encoding.GetEncoding(1252);
        

        if (Directory.Exists(Path.GetDirectoryName(ifn)))
        {
            using (StreamWriter sw = new StreamWriter(ifn, false, WinANSIEncoding))
            {
                int i = 101;

                // Seeded from the untrimmed first key; First throws if the map is empty.
                char lastChar = CodeItemSelectors2.RuleSetCodeMap.First().Key[0];

                for (int m = i; m < 101+1; m++)
                {

                    int y = 0;
                    for (; y < CodeItemSelectors2.RuleSetCodeMap.Count(); y++)
                    {
                        var currentAddin = CodeItemSelectors2.RuleSetCodeMap.ElementAt(y);
                        string sKey = currentAddin.Key.Trim();

                        if (sKey.Length < 2)
                        {
                            // skip!
                        }
                        else
                        {
                            // Only keys of two or more characters reach this check, so the reset
                            // happens at the first longer key with a new leading character.
                            if (sKey[0] != lastChar)
                            {
                                i = 101;
                                lastChar = sKey[0];
                            }
                            sw.WriteLine(sKey + separator + i.ToString());
                            i++;
                        }
                    }
                    break;
                }
                sw.Close();
            }
        }


    }

    /// <summary>
    /// Writes one line per sorted code with four fields: the code, its short description, a rank of
    /// the code's length, and -1. The fields are joined with a separator looked up from
    /// ResourceStrings. Nothing is written if the folder does not exist.
    /// </summary>
    public void WriteCodeIndex(string ifn)
    {
        if (Directory.Exists(Path.GetDirectoryName(ifn)))
        {
            var items = CodeItemSelectors.SubCodeItems.ToDictionary(k => k.Code, v => v.ShortDescription).ToList();
            var sItems = new SortedDictionary<string, string>(items.ToDictionary(k => k.Key, v => v.Value));

            Encoding WinANSIEncoding = System.Text.Encoding.GetEncoding(1252);
            string separator = ResourceStrings.LookupString(114011);
            using (StreamWriter sw = new StreamWriter(ifn, false, WinANSIEncoding))
            {
                // exclude lists each distinct key length in the order it first appears among the
                // sorted keys. The rank is that position plus one. Example: sorted keys A, A1,
                // A11, B give lengths 1, 2, 3, so A11 gets 3 and B gets 1. Ranks follow first
                // appearance rather than length size, so a longer key that sorts first takes rank
                // 1.
                var exclude = sItems.Keys.Select(r => r.Length)
                        .Distinct().ToList();

                foreach (KeyValuePair<string, string> addin in sItems)
                {
                    int index = exclude.IndexOf(addin.Key.Length) + 1;
                    // abr is -1 on every line.
                    int abr = -1;
                    var strArray = new List<string>
                        {
                            addin.Key,
                            addin.Value,
                            index.ToString(),
                            abr.ToString()
                        };
                    var strLine = string.Join(separator, strArray);
                    sw.WriteLine(strLine);
                }
                sw.Close();
            }
        }
    }


    /// <summary>
    /// Makes two passes over RuleSetCodeMap. The first writes each single-character key with its
    /// value. The second goes through those keys and writes every longer key that starts with one
    /// of them, with its value and a parent code formed by dropping the last character. Example:
    /// A12 is written with parent A1, and A1 with parent A. A key whose first character has no
    /// single-character entry is never written.
    /// </summary>
    public void WriteHierarchy(string ifn)
    {

        Encoding WinANSIEncoding = System.Text.Encoding.GetEncoding(1252);
        string separator = ResourceStrings.LookupString(114011);

        if (Directory.Exists(Path.GetDirectoryName(ifn)))
        {
            
            using (StreamWriter sw = new StreamWriter(ifn, false, WinANSIEncoding))
            {
                
                // Representatives is a deferred query, so each foreach below evaluates it again
                // against the map.
                var Representatives = CodeItemSelectors2.RuleSetCodeMap.Where(r => r.Key.Length==1);
                foreach (KeyValuePair<string, string> addin in Representatives)
                {
                    sw.WriteLine(addin.Key + separator + addin.Value);
                }

                foreach (KeyValuePair<string, string> addin in Representatives)
                {
                    // StartsWith also matches the representative itself, which the length check
                    // below filters out.
                    var subItems = CodeItemSelectors2.RuleSetCodeMap.Where(r => r.Key.StartsWith(addin.Key));
                    for (int y = 0; y < subItems.Count(); y++)
                    {
                        var currentAddin = subItems.ElementAt(y);
                        if (currentAddin.Key.Length==1)
                        {
                            // skip!
                        }
                        else
                        {
                            // Dropping the last character gives the code one level up, which is
                            // written as the third field.
                            string sAbr = currentAddin.Key.Remove(currentAddin.Key.Length - 1, 1);
                            sw.WriteLine(currentAddin.Key + separator + currentAddin.Value + separator + sAbr);
                        }
                    }
                }
                sw.Close();
            }
        }
    }

    /// <summary>
    /// Writes the same two-pass layout as WriteHierarchy, with root keys first and then children
    /// with parent codes, read from BuiltInCodeMap instead.
    /// </summary>
    public void WriteAlternateHierarchy(string ifn)
    {

        Encoding WinANSIEncoding = System.Text.Encoding.GetEncoding(1252);
        string separator = ResourceStrings.LookupString(114011);

        if (Directory.Exists(Path.GetDirectoryName(ifn)))
        {

            using (StreamWriter sw = new StreamWriter(ifn, false, WinANSIEncoding))
            {

                var Representatives = CodeItemSelectors2.BuiltInCodeMap.Where(r => r.Key.Length == 1);
                foreach (KeyValuePair<string, string> addin in Representatives)
                {
                    sw.WriteLine(addin.Key + separator + addin.Value);
                }

                foreach (KeyValuePair<string, string> addin in Representatives)
                {
                    var subItems = CodeItemSelectors2.BuiltInCodeMap.Where(r => r.Key.StartsWith(addin.Key));
                    for (int y = 0; y < subItems.Count(); y++)
                    {
                        var currentAddin = subItems.ElementAt(y);
                        if (currentAddin.Key.Length == 1)
                        {
                            // skip!
                        }
                        else
                        {
                            string sAbr = currentAddin.Key.Remove(currentAddin.Key.Length - 1, 1);
                            sw.WriteLine(currentAddin.Key + separator + currentAddin.Value + separator + sAbr);
                        }
                    }
                }
                sw.Close();
            }
        }
    }

    /// <summary>
    /// Writes the same two-pass layout as WriteHierarchy, read from RuleSetCodeMap.
    /// </summary>
    public void WriteHierarchyFiltered(string ifn)
    {

        Encoding WinANSIEncoding = System.Text.Encoding.GetEncoding(1252);
        string separator = ResourceStrings.LookupString(114011);

        if (Directory.Exists(Path.GetDirectoryName(ifn)))
        {

            using (StreamWriter sw = new StreamWriter(ifn, false, WinANSIEncoding))
            {

                var Representatives = CodeItemSelectors2.RuleSetCodeMap.Where(r => r.Key.Length == 1);
                foreach (KeyValuePair<string, string> addin in Representatives)
                {
                    sw.WriteLine(addin.Key + separator + addin.Value);
                }

                foreach (var addin in Representatives)
                {
                    var subItems = CodeItemSelectors2.RuleSetCodeMap.Where(r => r.Key.StartsWith(addin.Key));
                    for (int y = 0; y < subItems.Count(); y++)
                    {
                        var currentAddin = subItems.ElementAt(y);
                        if (currentAddin.Key.Length == 1)
                        {
                            // skip!
                        }
                        else
                        {
                            string sAbr = currentAddin.Key.Remove(currentAddin.Key.Length - 1, 1);
                            sw.WriteLine(currentAddin.Key + separator + currentAddin.Value + separator + sAbr);
                        }
                    }
                }
                sw.Close();
            }
        }
    }

    /// <summary>
    /// Writes fn in StreamWriter's default UTF-8, not 1252. The output starts with two header
    /// lines, with HFW inserted between resource strings in the first. One line follows for each
    /// record of ifn, then a closing line. Records with three or more fields write the code and the
    /// second field. Records with one or two fields write the code only, so the value in a
    /// two-field record is dropped. The parser is created outside the try blocks, so a missing ifn
    /// throws out of the method after the header is written.
    /// </summary>
    public void ConvertCsvWithHeader(string ifn, string fn, string HFW)
    {
        using (StreamWriter sw = new StreamWriter(fn))
        {
            sw.WriteLine(ResourceStrings.LookupString(114009) + HFW + ResourceStrings.LookupString(113976));
            sw.WriteLine(ResourceStrings.LookupString(113936));

            using(Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(ifn, Encoding.GetEncoding(1252)))
            {

                parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                parser.Delimiters = new string[] { ";" };

                // The outer catch ends reading on any error the inner catch lets through; the
                // closing line is still written after it.
                try
                {
                    while (!parser.EndOfData)
                    {
                        // The inner catch drops only the failing record, for example one that
                        // ReadFields cannot split, and continues with the next line.
                        try
                        {
                            var fields = parser.ReadFields();
                            if (fields.Count() < 1)
                            {
                                continue;
                            }

                            var sCode = fields[0].Trim();


                            // Three fields are needed before the second field is used as a value.
                            if (fields.Count() > 2)
                            {
                                var sValue = fields[1].Trim();

                                string s = ResourceStrings.LookupString(113942) + sCode + ResourceStrings.LookupString(113930) + sValue + ResourceStrings.LookupString(114172);
                                sw.WriteLine(s);
                            }
                            else
                            {
                                string s = ResourceStrings.LookupString(113942) + sCode + ResourceStrings.LookupString(114132);
                                sw.WriteLine(s);
                            }
                        }
                        catch
                        {
                            // skip
                        }
                    }
                }
                catch
                {
                    // skip                        
                }

            }


            sw.WriteLine(ResourceStrings.LookupString(114081));
            sw.Close();
        }



    }

    /// <summary>
    /// Same conversion as ConvertCsvWithHeader: value rows for records of three or more fields,
    /// code-only rows otherwise. Only the first header line uses different resource strings around
    /// HFW.
    /// </summary>
    public void ConvertCsvWithHeaderAlt(string ifn, string fn, string HFW)
    {
        using (StreamWriter sw = new StreamWriter(fn))
        {
            sw.WriteLine(ResourceStrings.LookupString(114084) + HFW + ResourceStrings.LookupString(114052));
            sw.WriteLine(ResourceStrings.LookupString(113936));

            using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(ifn, Encoding.GetEncoding(1252)))
            {

                parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                parser.Delimiters = new string[] { ";" };

                try
                {
                    while (!parser.EndOfData)
                    {
                        try
                        {
                            var fields = parser.ReadFields();
                            if (fields.Count() < 1)
                            {
                                continue;
                            }

                            var sCode = fields[0].Trim();

                            if (fields.Count() > 2)
                            {
                                var sValue = fields[1].Trim();

                                string s = ResourceStrings.LookupString(113942) + sCode + ResourceStrings.LookupString(113930) + sValue + ResourceStrings.LookupString(114172);
                                sw.WriteLine(s);
                            }
                            else
                            {
                                string s = ResourceStrings.LookupString(113942) + sCode + ResourceStrings.LookupString(114132);
                                sw.WriteLine(s);
                            }
                        }
                        catch
                        {
                            // skip
                        }
                    }
                }
                catch
                {
                    // skip
                }

            }

            sw.WriteLine(ResourceStrings.LookupString(114081));
            sw.Close();
        }
    }

    /// <summary>
    /// Reads records of at least two fields from ifn, keys them by the first field parsed as an
    /// int, and writes them in ascending numeric order between the same header and closing lines as
    /// ConvertCsvWithHeader. Example: records 12;x then 3;y come out as 3 before 12, whereas string
    /// order would put 12 first.
    /// </summary>
    public void WriteSortedCodeFile(string ifn, string fn, string HFW)
    {
        SortedDictionary<int, string> sortedByIndexDictionary = new SortedDictionary<int, string>();
        using (StreamWriter sw = new StreamWriter(fn))
        {
            sw.WriteLine(ResourceStrings.LookupString(114009) + HFW + ResourceStrings.LookupString(113976));
            sw.WriteLine(ResourceStrings.LookupString(113936));

            using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(ifn, Encoding.GetEncoding(1252)))
            {

                parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                parser.Delimiters = new string[] { ";" };
                try
                {
                    while (!parser.EndOfData)
                    {
                        try
                        {
                            var fields = parser.ReadFields();
                            if (fields.Count() < 2)
                            {
                                continue;
                            }

                            // A first field that is not an integer makes ToInt32 throw; the inner
                            // catch drops that record.
                            int sCode = System.Convert.ToInt32(fields[0].Trim());
                            var sValue = fields[1].Trim();

                            // Add throws on a repeated number, and the inner catch swallows it, so
                            // the first occurrence in the file wins.
                            sortedByIndexDictionary.Add(sCode, sValue);
                        }
                        catch
                        {
                            // skip
                        }
                    }
                    // Rows are written inside the outer try, so a failure here stops the remaining
                    // rows, but the closing line still follows.
                    foreach (KeyValuePair<int, string> entry in sortedByIndexDictionary)
                    {
                        string s = ResourceStrings.LookupString(113942) + entry.Key.ToString() + ResourceStrings.LookupString(113930) + entry.Value + ResourceStrings.LookupString(114172);
                        sw.WriteLine(s);
                    }
                }
                catch
                {
                    // skip
                }

            }

            sw.WriteLine(ResourceStrings.LookupString(114081));
            sw.Close();
        }
    }

    /// <summary>
    /// Works like WriteSortedCodeFile, then fills in four-character keys from CodeLookup, converted
    /// to numbers, wherever the file had no row with that number. Values from the file take
    /// priority. Example: a lookup key 0012 parses to 12 and is ignored if the file already had 12.
    /// </summary>
    public void MergeSortedCodeFile(string ifn, string fn, string HFW)
    {
        SortedDictionary<int, string> sortedByIndexDictionary = new SortedDictionary<int, string>();
        using (StreamWriter sw = new StreamWriter(fn))
        {
            sw.WriteLine(ResourceStrings.LookupString(114009) + HFW + ResourceStrings.LookupString(113976));
            sw.WriteLine(ResourceStrings.LookupString(113936));

            using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(ifn, Encoding.GetEncoding(1252)))
            {

                parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                parser.Delimiters = new string[] { ";" };
                try
                {
                    while (!parser.EndOfData)
                    {
                        try
                        {
                            var fields = parser.ReadFields();
                            if (fields.Count() < 2)
                            {
                                continue;
                            }

                            int sCode = System.Convert.ToInt32(fields[0].Trim());
                            var sValue = fields[1].Trim();

                            sortedByIndexDictionary.Add(sCode, sValue);
                        }
                        catch
                        {
                            // skip
                        }
                    }

                    // A four-character key that is not a number makes ToInt32 throw to the outer
                    // catch, so no rows are written; the header and closing line remain.
                    var except = CodeItemSelectors.CodeLookup.Where(r => r.Key.Length == 4);
                    foreach(KeyValuePair<string, string> entry in except.ToList())
                    {
                        var key =  System.Convert.ToInt32(entry.Key);
                        // Comparing by parsed number means keys differing only in leading zeros
                        // collide, and the first one kept stays.
                        if (!sortedByIndexDictionary.ContainsKey(key))
                        {
                            sortedByIndexDictionary.Add(key, entry.Value);
                        }
                    }
                    foreach (KeyValuePair<int, string> entry in sortedByIndexDictionary)
                    {
                        string s = ResourceStrings.LookupString(113942) + entry.Key.ToString() + ResourceStrings.LookupString(113930) + entry.Value + ResourceStrings.LookupString(114172);
                        sw.WriteLine(s);
                    }
                }
                catch
                {
                    // skip                        
                }

            }

            sw.WriteLine(ResourceStrings.LookupString(114081));
            sw.Close();
        }



    }

    /// <summary>
    /// These categories are left out of WriteCategoryReport; they are matched by the category's
    /// ElementId value.
    /// </summary>
    private readonly List<ElementId> _docCats = new List<ElementId>
        {
            new ElementId(BuiltInCategory.OST_RailingSystemBaluster),
            new ElementId(BuiltInCategory.OST_Areas),
            new ElementId(BuiltInCategory.OST_RvtLinks),
            new ElementId(BuiltInCategory.OST_ShaftOpening),
            new ElementId(BuiltInCategory.OST_Materials),
            new ElementId(BuiltInCategory.OST_ProjectInformation),
            new ElementId(BuiltInCategory.OST_HVAC_Zones),
            new ElementId(BuiltInCategory.OST_Sheets),
            new ElementId(BuiltInCategory.OST_CurtainWallPanels),
            new ElementId(BuiltInCategory.OST_StairsCutMarks),
            new ElementId(BuiltInCategory.OST_DetailComponents),
            new ElementId(BuiltInCategory.OST_DuctCurvesInsulation),
            new ElementId(BuiltInCategory.OST_PipeCurvesInsulation),
            new ElementId(BuiltInCategory.OST_DuctInsulations),
            new ElementId(BuiltInCategory.OST_PipeInsulations),
            new ElementId(BuiltInCategory.OST_RailingSystemHandRail),
            new ElementId(BuiltInCategory.OST_MassOpening),
            new ElementId(BuiltInCategory.OST_MassRoof),
            new ElementId(BuiltInCategory.OST_Rooms),
            new ElementId(BuiltInCategory.OST_MEPSpaces),
            new ElementId(BuiltInCategory.OST_AnalyticSpaces),
            new ElementId(BuiltInCategory.OST_MassShade),
            new ElementId(BuiltInCategory.OST_Mass),
            new ElementId(BuiltInCategory.OST_PathOfTravelLines),
            new ElementId(BuiltInCategory.OST_StructConnectionProfiles),
            new ElementId(BuiltInCategory.OST_SitePropertyLineSegment),
            new ElementId(BuiltInCategory.OST_SiteProperty),
            new ElementId(BuiltInCategory.OST_RebarShape),
            new ElementId(BuiltInCategory.OST_TopographyLink),
            new ElementId(BuiltInCategory.OST_Levels),
        };

    /// <summary>
    /// Writes to a path looked up from ResourceStrings, starting with fixed header lines. It then
    /// writes one line for each BuiltInCategory value not in _docCats whose category exists in doc,
    /// allows bound parameters and is a model category. Two closing lines end the file. Lines
    /// follow the order Enum.GetValues returns.
    /// </summary>
    public void WriteCategoryReport(Document doc)
    {

        using (var textWriter = new StreamWriter(ResourceStrings.LookupString(114301)))
        {
            textWriter.WriteLine(ResourceStrings.LookupString(114229));
            textWriter.WriteLine(ResourceStrings.LookupString(114194));
            textWriter.WriteLine(ResourceStrings.LookupString(114204));
            textWriter.WriteLine("");
            textWriter.WriteLine(ResourceStrings.LookupString(114402));
            textWriter.WriteLine(ResourceStrings.LookupString(113936));
            textWriter.WriteLine("");
            textWriter.WriteLine(ResourceStrings.LookupString(114388));
            textWriter.WriteLine(ResourceStrings.LookupString(113936));

            foreach (BuiltInCategory builtInCategory in Enum.GetValues(typeof(BuiltInCategory)))
            {
                // A new ElementId is built for the comparison; List.Contains relies on ElementId's
                // value equality to find it.
                if (_docCats.Contains(new ElementId(builtInCategory)))
                    continue;

                Category category = null;
                try
                {
                    // GetCategory can throw for some enum values; those are skipped, as are values
                    // that return null below.
                    category = Category.GetCategory(doc, builtInCategory);
                }
                catch
                {
                    continue;
                }

                // All three conditions must hold; annotation and other non-model categories are
                // left out.
                if (category != null && category.AllowsBoundParameters && category.CategoryType == CategoryType.Model)
                {
                    textWriter.WriteLine(ResourceStrings.LookupString(114314) + builtInCategory.ToString() + ResourceStrings.LookupString(114555));
                }
            }

            textWriter.WriteLine(ResourceStrings.LookupString(114081));
            textWriter.WriteLine(ResourceStrings.LookupString(114553));
            textWriter.Close();
        }

    }

    /// <summary>
    /// Reads the file named by a resource string and collects the trimmed first field of each
    /// record. It then shows, one per line in a message box, every three-character code that is
    /// absent from the three-character codes of SecondaryCodeItems. A code repeated in the file is
    /// listed once per occurrence. The parser is created outside the try, so an unreadable file
    /// throws out of the method.
    /// </summary>
    public void ShowMissingCodes()
    {
        string ifn = ResourceStrings.LookupString(114559);
        List<string> missingCodes = new List<string>();

        using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(ifn, Encoding.GetEncoding(1252)))
        {

            parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
            parser.Delimiters = new string[] { ";" };

            try
            {
                List<string> readCodes = new List<string>();
                while (!parser.EndOfData)
                {
                    try
                    {
                        var fields = parser.ReadFields();
                        if (fields.Count() == 0)
                        {
                            continue;
                        }

                        // Every first field is kept here; filtering by length happens after
                        // reading.
                        readCodes.Add(fields[0].Trim());
                    }
                    catch
                    {
                        // skip
                    }
                }

                // Only codes of exactly three characters are compared on either side; longer and
                // shorter ones are ignored.
                var knownCodes = CodeItemSelectors.SecondaryCodeItems.Where(r => r.Code.Length == 3).Select(r => r.Code).ToList();
                foreach (var sCode in readCodes.Where(r => r.Length == 3).ToList())
                {
                    if (!knownCodes.Contains(sCode))
                    {
                        missingCodes.Add(sCode);
                    }
                }
            }
            catch (Exception)
            {
                // skip
            }
        }

        // With nothing missing, the message stays empty but the box is still shown.
        string message = "";
        foreach (var sCode in missingCodes)
        {
            message = message + sCode + Environment.NewLine;
        }
        System.Windows.MessageBox.Show(message);
    }

    /// <summary>
    /// Runs the same check as ShowMissingCodes on a different resource-named file, comparing its
    /// three-character codes against the three-character keys of RuleSetCodeMap.
    /// </summary>
    public void ShowMissingEntries()
    {
        string ifn = ResourceStrings.LookupString(114477);
        List<string> missingCodes = new List<string>();

        using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(ifn, Encoding.GetEncoding(1252)))
        {

            parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
            parser.Delimiters = new string[] { ";" };

            try
            {
                List<string> readCodes = new List<string>();
                while (!parser.EndOfData)
                {
                    try
                    {
                        var fields = parser.ReadFields();
                        if (fields.Count() == 0)
                        {
                            continue;
                        }

                        readCodes.Add(fields[0].Trim());
                    }
                    catch
                    {
                        // skip
                    }
                }

                // Known keys come from the map's keys rather than from item Code properties as in
                // ShowMissingCodes.
                var knownCodes = CodeItemSelectors2.RuleSetCodeMap.Where(r => r.Key.Length == 3).Select(r => r.Key).ToList();
                foreach (var sCode in readCodes.Where(r => r.Length == 3).ToList())
                {
                    if (!knownCodes.Contains(sCode))
                    {
                        missingCodes.Add(sCode);
                    }
                }
            }
            catch (Exception)
            {
                // skip
            }
        }

        // Each missing code ends with a newline; an empty list shows an empty box.
        string message = "";
        foreach (var sCode in missingCodes)
        {
            message = message + sCode + Environment.NewLine;
        }
        System.Windows.MessageBox.Show(message);
    }
}
