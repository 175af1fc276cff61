/*
 * Checks that the classification codes the built-in rules can return all appear in the code
 * tables, then runs the classification from end to end to show that a code outside the tables is
 * flagged. The first test turns each resource id into its text through ResourceStrings and looks
 * that text up among the table keys. The second test writes a one-rule ruleset to the default path
 * for component types, opens the XML model that sits beside this source file, runs the command,
 * and drives the form it opens. The ruleset file is shared state on disk, so it is deleted in a
 * finally block even when an assertion fails.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;
using CodeTracker;
using Xunit;

namespace Tests
{
    public class CodeTableTests
    {
        // The texts the built-in rules return as system classes (CodeItemSelectors, the circuits of CodeTrackerUtils) ...
        private static readonly int[] SystemCodeIds =
        {
            115649, 115674, 120839, 120850, 120873, 120883, 120884, 120915, 120916, 120928, 120933, 120942,
            120945, 120954, 120959, 120964, 120969, 120992, 120997, 121006, 121023, 121041, 121050, 121116,
            121121, 121135, 121143, 121148, 121157, 121187, 121188, 121214, 122634, 122639, 122650, 122655,
            122770, 122775, 122776, 122806, 122811, 122823, 122824, 122829, 122840, 122851, 122852, 122864,
            122869, 122878,
        };

        // ... and as component classes (CodeItemSelectors2).
        private static readonly int[] ComponentCodeIds =
        {
            36576, 114863, 115617, 115645, 178179, 178183, 178187, 178191, 178195, 178199, 178203, 178207,
            178211, 178215, 178219, 178230, 178245, 178268, 178277, 178290, 178298, 178302, 178310, 178344,
            178367, 178376, 178385, 178396, 178406, 178410, 178420, 178424, 178531, 178546, 178559, 179712,
            179716, 179720, 179724, 179728, 179732, 179736, 179740, 179748, 179752, 179756, 179763, 179767,
            179771, 179783, 179787, 179791, 179799, 179803, 179806, 179843, 179847, 179851, 179855, 179867,
            179871, 179872, 179876, 179880, 179896, 179900, 179904, 179908, 179912, 179920, 179924, 179928,
            179932, 179936, 179940, 179944, 179948, 179952, 179956, 179960, 179964, 179976, 179980, 179985,
            179986, 179989, 179993, 179997, 180002, 180006, 180010, 180014, 180018, 180022, 180026, 180030,
            180034, 180038, 180046, 180050, 180054, 180058, 180062, 180070, 180074, 180078, 180083, 180087,
            180091, 180102, 180106, 180110, 180113, 180137, 180141, 180144, 180148, 180164, 180168, 180172,
            180176, 180180, 180196, 180200, 180204, 180208, 180212,
        };

        [Fact]
        public void EveryCodeTheBuiltInClassificationReturnsIsInItsTable()
        {
            // Assert.All checks every id and reports all of the failures, not only the first. An
            // id passes only when its looked-up text is a key of the matching table.
            Assert.All(SystemCodeIds, id => Assert.Contains(ResourceStrings.LookupString(id), CodeItemSelectors.CodeLookup.Keys));
            Assert.All(ComponentCodeIds, id => Assert.Contains(ResourceStrings.LookupString(id), CodeItemSelectors2.RuleSetCodeMap.Keys));
        }

        [Fact]
        public void ACodeOutsideTheTablesIsShownAsInvalid()
        {
            // The test overwrites whatever ruleset is stored at this default path and deletes it
            // afterwards.
            string path = CodeTrackerUtils.GetDefaultRulesetPath(SourceType.TFMComponentType);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // The one rule classes anything beginning with "DOUBLE-FLUSH" as QQA, the code
                // that the test expects to fall outside the tables.
                CodeTrackerUtils.SaveXML(new List<Rule>
                {
                    new Rule { Classification = "QQA", CompareType = CompareType.BeginsWith, Values = { "DOUBLE-FLUSH" } },
                }, path);
                Document doc = ModelFile.Open(ModelPath());
                string message = string.Empty;
                // The empty list makes the selection empty. The command opens a CodeUI form, which
                // the test takes as the most recently opened one and disposes when it is done.
                new TFMNS_3457().Execute(Session.Activate(doc, new List<ElementId>()), ref message, new ElementSet());
                using (CodeUI form = System.Windows.Forms.Application.OpenForms.OfType<CodeUI>().Last())
                {
                    var categories = (ComboBox)form.Controls.Find("cbCategory", true).Single();
                    categories.SelectedItem = categories.Items.Cast<CategoryItem>().Single(c => c.Name == "Doors");
                    ((ComboBox)form.Controls.Find("cbMode", true).Single()).SelectedItem = ClassificationMode.Ludicrous;
                    ((Button)form.Controls.Find("btnAnalyze", true).Single()).PerformClick();

                    // A row counts as invalid when any of its cells is painted PaleVioletRed. The
                    // row's Tag holds the CodeStructure whose class is read.
                    var invalid = form.dataGridView1.Rows.Cast<DataGridViewRow>()
                        .Where(r => r.Cells.Cast<DataGridViewCell>().Any(c => c.Style.BackColor == System.Drawing.Color.PaleVioletRed))
                        .Select(r => ((CodeStructure)r.Tag).RefCompClass);
                    // The sequence must be exactly one QQA, so a second flagged row, or none at
                    // all, fails the test.
                    Assert.Equal(new[] { "QQA" }, invalid);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time, so the model is found
        /// next to the source and not in the build output.
        /// </summary>
        private static string ModelPath([System.Runtime.CompilerServices.CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "TfmWindow.rvt.xml");
        }
    }
}
