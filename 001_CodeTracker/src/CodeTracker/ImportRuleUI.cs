/*
 * Turns a user-picked CSV file into a list of Rule objects and writes it as the systems or
 * components ruleset. Execute asks for the file first, then for the ruleset kind, and parses only
 * after both, so cancelling either dialog leaves the saved ruleset untouched. ConvertCsv reads
 * every line into a Rule. A line that throws is dropped on its own. A failure of the reader itself
 * makes the whole conversion return null, which Execute reports as a failed command.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CodeTracker
{
    /// <summary>
    /// Converts a ';'-separated CSV file (code page 1252) into the ruleset for systems or components and saves it
    /// where RuleSetStorageEx reads it (CodeTrackerUtils.GetDefaultRulesetPath), replacing the ruleset there.
    /// One rule a line: Classification;Parameter;CompareType;Operator;Value[;Value...]
    /// Parameter is a PropertyId name or the name of a text parameter of the project, empty: family and type;
    /// an empty CompareType is Contains, an empty Operator is OR. A line that does not read as a rule is passed over.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class ImportRuleUI : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var doc = commandData.Application.ActiveUIDocument.Document;
            // A family document ends the command at once with Succeeded, before any dialog opens,
            // so nothing is read or saved.
            if (doc.IsFamilyDocument) return Result.Succeeded;

            string fileName;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                if (dialog.ShowDialog() != DialogResult.OK)
                { return Result.Cancelled; }
                fileName = dialog.FileName;
            }

            var choice = new TaskDialog("Convert CSV to Ruleset");
            choice.MainInstruction = fileName;
            choice.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, "Ruleset Systems");
            choice.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, "Ruleset Component");
            choice.CommonButtons = TaskDialogCommonButtons.Cancel;
            SourceType sourceType;
            // Only the two command links pick a ruleset; the Cancel button and closing the dialog
            // both fall to default and return Cancelled.
            switch (choice.Show())
            {
                case TaskDialogResult.CommandLink1: sourceType = SourceType.TFMSystem; break;
                case TaskDialogResult.CommandLink2: sourceType = SourceType.TFMComponentType; break;
                default: return Result.Cancelled;
            }

            List<Rule> rules = ConvertCsv(doc, fileName);
            // Null comes only from the outer catch of ConvertCsv. A file whose lines are all
            // passed over gives an empty list, which is still saved and reported as 0 rules.
            if (rules == null)
            {
                message = fileName + " could not be read";
                return Result.Failed;
            }
            string path = CodeTrackerUtils.GetDefaultRulesetPath(sourceType);
            // Creates the ruleset folder when it is missing so SaveXML can write the file; an
            // existing folder is left as it is.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            CodeTrackerUtils.SaveXML(rules, path);
            TaskDialog.Show("Convert CSV to Ruleset", rules.Count + " rules saved to " + path);
            return Result.Succeeded;
        }

        public static List<Rule> ConvertCsv(Document doc, string fileName)
        {
            var rules = new List<Rule>();
            // Collected once before parsing, so the Parameter name of every line is looked up in
            // the same list.
            List<ParameterData> parameters = CodeTrackerUtils.GetParameters(doc, -1);

            using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(fileName, Encoding.GetEncoding(1252)))
            {
                parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                parser.Delimiters = new string[] { ";" };

                try
                {
                    while (!parser.EndOfData)
                    {
                        try
                        {
                            // Fields are trimmed, so ' OR ' parses as OR and a field of blanks
                            // counts as empty.
                            var fields = parser.ReadFields().Select(f => f.Trim()).ToArray();
                            // Values are the fifth field onward with empty ones dropped. For
                            // example, 'A1;;;OR;x;;y' gives 7 fields and the values [x, y], while
                            // 'A1;Name;Equals;;' gives no values and is skipped.
                            var values = fields.Skip(4).Where(v => v.Length > 0).ToList();
                            if (fields.Count() < 5 || fields[0].Length == 0 || values.Count == 0)
                            {
                                continue;
                            }

                            var rule = new Rule() { Classification = fields[0], Values = values };
                            if (fields[1].Length > 0)
                            {
                                // A name that parses as a PropertyId, ignoring case, wins over a
                                // project parameter of the same name.
                                if (Enum.TryParse(fields[1], true, out PropertyId property))
                                {
                                    rule.Property = property;
                                }
                                else
                                {
                                    // First throws when no parameter has exactly this name, so
                                    // such a line ends in the inner catch and is passed over.
                                    rule.Source = parameters.First(p => p.Name == fields[1]);
                                }
                            }
                            if (fields[2].Length > 0)
                            {
                                // Enum.Parse throws on an unknown name, which drops only this line
                                // through the inner catch.
                                rule.CompareType = (CompareType)Enum.Parse(typeof(CompareType), fields[2], true);
                            }
                            if (fields[3].Length > 0)
                            {
                                rule.Operator = (Operator)Enum.Parse(typeof(Operator), fields[3], true);
                            }
                            rules.Add(rule);
                        }
                        catch
                        {
                            // skip
                        }
                    }
                }
                catch
                {
                    // the file could not be read to its end
                    return null;
                }
            }
            return rules;
        }
    }
}
