/*
 * Tests the ruleset path end to end. A rule typed into RuleEditor and saved to the default ruleset
 * file must reappear when the editor reopens and must decide a wall's component class.
 * ImportRuleUI.ConvertCsv must keep well-formed rows and drop the rest. A settings round trip must
 * leave the ruleset file names as they were.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using CodeTracker;
using Xunit;

namespace Tests
{
    // One class: the tests share the ruleset files of the default ruleset folder.
    public class RulesetTests
    {
        /// <summary>
        /// Wall 500 points to type 400 through its type attribute, which is how ClassifyComponent
        /// reaches the type.
        /// </summary>
        private static Document Model()
        {
            return ModelFile.Parse(
                "<Model>" +
                "<Element id='400' class='WallType' category='OST_Walls' name='Glass 12mm' family='Curtain Panel' />" +
                "<Element id='500' class='Wall' category='OST_Walls' name='Glass 12mm' type='400' />" +
                "</Model>");
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static string ClassifyComponent(Document doc)
        {
            // Only wall 500 is handed to the selectors in RuleSetsOnly mode; CodeStructure gets
            // the wall, its type found through GetTypeId, and default settings.
            var wall = doc.GetElement(new ElementId(500));
            var selectors = new CodeItemSelectors2(doc, new CodeTrackerStorageEx(), new List<ElementId> { wall.Id }, ClassificationMode.RuleSetsOnly);
            var structure = new CodeStructure(new CodeTrackerStorageEx(), wall, doc.GetElement(wall.GetTypeId()) as ElementType);
            selectors.TryClassifyComponent(structure);
            return structure.RefCompClass;
        }

        [Fact]
        public void RuleMadeInTheEditorAndSavedIsTheOneTheClassificationEvaluates()
        {
            Document doc = Model();
            string path = CodeTrackerUtils.GetDefaultRulesetPath(SourceType.TFMComponentType);
            try
            {
                // Starting with no ruleset file makes the reopened editor's single row the one
                // added here; the finally block removes the file again so later tests don't pick
                // up QQA.
                if (File.Exists(path)) File.Delete(path);
                using (var editor = new RuleEditor(doc, SourceType.TFMComponentType))
                {
                    editor.Show();
                    Find<TextBox>(editor, "tbClassification").Text = "QQA";
                    Find<ComboBox>(editor, "cbCompareType").SelectedItem = CompareType.BeginsWith;
                    Find<TextBox>(editor, "tbValues").Lines = new[] { "CURTAIN PANEL" };
                    // btnAdd puts the typed rule in the list and btnOK saves the list, which is
                    // why the second editor finds it.
                    Find<Button>(editor, "btnAdd").PerformClick();
                    Find<Button>(editor, "btnOK").PerformClick();
                }
                // opened again, the editor shows the saved rule and keeps it
                using (var editor = new RuleEditor(doc, SourceType.TFMComponentType))
                {
                    editor.Show();
                    // Cells[0] holds the classification; Single fails if the file held more or
                    // fewer rules than the one added.
                    Assert.Equal("QQA", Find<DataGridView>(editor, "dgvRules").Rows.Cast<DataGridViewRow>().Single().Cells[0].Value);
                    Find<Button>(editor, "btnOK").PerformClick();
                }

                Assert.Equal("QQA", ClassifyComponent(doc));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ConvertedCsvGivesItsRulesAndPassesOverMalformedLines()
        {
            string csv = Path.GetTempFileName();
            // Of the data rows only QQB and QQE are kept: QQC has too few fields and QQD's compare
            // type Sometimes is not a CompareType, while QQE's empty operator is accepted. Fields
            // from the fifth on become values, and an empty parameter field gives a null Property.
            File.WriteAllText(csv,
                "Classification;Parameter;CompareType;Operator;Values\r\n" +
                "QQB;;Contains;AND;GLASS;PANEL\r\n" +
                "QQC;RefCompClass\r\n" +
                "QQD;;Sometimes;OR;GLASS\r\n" +
                "QQE;RefPriSysClass;Equals;;Støtte;Vegg\r\n",
                Encoding.GetEncoding(1252));

            List<Rule> rules = ImportRuleUI.ConvertCsv(Model(), csv);

            Assert.Equal(new[] { "QQB", "QQE" }, rules.Select(r => r.Classification));
            Assert.Equal(Operator.AND, rules[0].Operator);
            Assert.Equal(new[] { "GLASS", "PANEL" }, rules[0].Values);
            Assert.Null(rules[0].Property);
            Assert.Equal(PropertyId.RefPriSysClass, rules[1].Property);
            Assert.Equal(CompareType.Equals, rules[1].CompareType);
            Assert.Equal(new[] { "Støtte", "Vegg" }, rules[1].Values);
            File.Delete(csv);
        }

        [Fact]
        public void ConvertedCsvReadsAQuoteInsideAFieldAsAPlainCharacter()
        {
            string csv = Path.GetTempFileName();
            // A double quote inside a field stays a plain character instead of opening a quoted
            // section, so the line break after it still ends the row and QQC, with its empty
            // fields, comes out as a second rule.
            File.WriteAllText(csv,
                "QQB;;Contains;OR;Luke 12\" x\r\n" +
                "QQC;;;;GLASS\r\n",
                Encoding.GetEncoding(1252));

            List<Rule> rules = ImportRuleUI.ConvertCsv(Model(), csv);

            Assert.Equal(new[] { "QQB", "QQC" }, rules.Select(r => r.Classification));
            Assert.Equal(new[] { "Luke 12\" x" }, rules[0].Values);
            File.Delete(csv);
        }

        [Fact]
        public void RulesetFilesKeepTheirNamesAfterTheSettingsAreSaved()
        {
            var settings = CodeTracker.Properties.Settings.Default;
            // Assigning the setting to itself, saving and reloading pushes the settings through
            // their store; afterwards each source type must still map to its own ruleset file
            // name.
            settings.LastCategoryInSettings = settings.LastCategoryInSettings;
            settings.Save();
            settings.Reload();
            Assert.EndsWith("TFMRuleset.xml", CodeTrackerUtils.GetDefaultRulesetPath(SourceType.TFMComponentType));
            Assert.EndsWith("STCRuleset.xml", CodeTrackerUtils.GetDefaultRulesetPath(SourceType.TFMSystem));
        }
    }
}
