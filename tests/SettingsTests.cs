/*
 * Tests the two settings windows: ResourceDialog for the document's global settings and
 * SourceSettingsUI for the per-category records. Settings are seeded in transactions, each form is
 * driven through its public controls and Set methods, and the stored values are read back with the
 * calls the classification uses. SetDoorFireRating and SetParameter return false for a choice they
 * refuse and leave the shown text as it was. The last test saves settings in both windows and then
 * runs the TFM command to see its analysis follow them.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using CodeTracker;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Parameter choices used as settings: FireRating is an instance parameter and ClassSource
        /// a type parameter, each keyed by a GUID string; TfmModel puts a parameter with
        /// FireRating's key on a door.
        /// </summary>
        private static readonly ParameterData FireRating = new ParameterData { Name = "Brannklasse", ParameterKey = "6f0d4a10-0000-4000-8000-0000000000f1", Instance = true };
        private static readonly ParameterData ClassSource = new ParameterData { Name = "TFM klasse", ParameterKey = "6f0d4a10-0000-4000-8000-0000000000c1", Instance = false };

        // A wall and a door, and a view filter for the doors.
        private static Document Model(out ParameterFilterElement filter)
        {
            var doc = ModelFile.Parse(
                "<Model>" +
                "<Element id='10' class='Wall' category='OST_Walls' name='W'/>" +
                "<Element id='20' class='FamilyInstance' category='OST_Doors' name='D'/>" +
                "</Model>");
            // Creating the filter changes the model, so it needs a started and committed
            // transaction; it covers the door category only and is the model's one filter.
            using (var t = new Transaction(doc, "filter"))
            {
                t.Start();
                filter = ParameterFilterElement.Create(doc, "Dører", new[] { new ElementId(BuiltInCategory.OST_Doors) });
                t.Commit();
            }
            return doc;
        }

        /// <summary>
        /// Writes one settings record under a key, either the _Global name or a category name,
        /// inside its own transaction.
        /// </summary>
        private static void Store(Document doc, string key, CodeTrackerStorageEx settings)
        {
            using (var t = new Transaction(doc, "settings"))
            {
                t.Start();
                CodeTrackerStorageEx.SaveSettings(doc, key, settings);
                t.Commit();
            }
        }

        [Fact]
        public void GlobalSettingsWindowShowsTheStoredSettingsAndSavesWhatTheClassificationReads()
        {
            var doc = Model(out var filter);
            using (var t = new Transaction(doc, "global"))
            {
                t.Start();
                // Only UpdateIfcName and the fire rating are set; the other fields keep their
                // defaults, which the window must show as such.
                GlobalSettingsEx.SetSettings(new GlobalSettingsEx { UpdateIfcName = true, IdDoorFireRating = FireRating }, doc);
                t.Commit();
            }

            using (var form = new ResourceDialog(doc))
            {
                form.Show();
                Assert.True(form.ckUpdateIfcName.Checked);
                Assert.False(form.ckUpdateIfcLayer.Checked);
                Assert.Equal("Brannklasse", form.tbDoorFireRating.Text);
                // Index 0 is shown while no element filter is stored; index 1, chosen below, is
                // the one filter Model creates, so the saved id equals filter.Id.
                Assert.Equal(0, form.cbElementFilter.SelectedIndex);

                form.ckUpdateIfcName.Checked = false;
                form.ckUpdateIfcLayer.Checked = true;
                form.ckFilterIsExclusive.Checked = false;
                // _Auto is accepted as a fire rating choice even though it has no parameter key.
                Assert.True(form.SetDoorFireRating(new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true }));
                form.cbElementFilter.SelectedIndex = 1;
                form.btnOK.PerformClick();
            }

            // These values were stored by btnOK and are read back the way the classification reads
            // them.
            var saved = GlobalSettingsEx.GetSettings(doc, false);
            Assert.False(saved.UpdateIfcName);
            Assert.True(saved.UpdateIfcLayer);
            Assert.False(saved.FilterIsExclusive);
            Assert.Equal(CodeTrackerUtils._Auto, saved.IdDoorFireRating.Name);
            Assert.Equal(filter.Id.IntegerValue, saved.IdElementFilter);
        }

        [Fact]
        public void GlobalSettingsWindowRefusesAnEmptyFireRatingChoice()
        {
            var doc = Model(out _);
            using (var form = new ResourceDialog(doc))
            {
                form.Show();
                // A null choice and one with no name are both refused; with nothing stored before,
                // the text box shows _Auto and OK saves _Auto.
                Assert.False(form.SetDoorFireRating(null));
                Assert.False(form.SetDoorFireRating(new ParameterData()));
                Assert.Equal(CodeTrackerUtils._Auto, form.tbDoorFireRating.Text);
                form.btnOK.PerformClick();
            }
            Assert.Equal(CodeTrackerUtils._Auto, GlobalSettingsEx.GetSettings(doc, false).IdDoorFireRating.Name);
        }

        [Fact]
        public void ElementSettingsWindowShowsACategorysSettingsAndSavesWhatTheClassificationReads()
        {
            var doc = Model(out _);
            // Both a global and a Walls record exist, so selecting Walls below must show the Walls
            // record, not the global one.
            Store(doc, CodeTrackerUtils._Global, new CodeTrackerStorageEx());
            Store(doc, "Walls", new CodeTrackerStorageEx
            {
                IdRefPriSysClass = ClassSource,
                StartInRefPriSysNo1 = 201,
                CategoryItem = new CategoryItem { Name = "Walls", SelectionId = (int)BuiltInCategory.OST_Walls }
            });

            using (var form = new SourceSettingsUI(doc))
            {
                form.Show();
                // Selecting by name loads that category's record; lbSettingsName tells which
                // record is in use, and btnDelete is enabled for a category's own record but not
                // for the global one.
                CodeTrackerUtils.SetCategoryIndex(form.cbCategory, new CategoryItem { Name = "Walls" });
                Assert.Equal("Walls", form.lbSettingsName.Text);
                Assert.Equal("TFM klasse", form.tbRefPriSysClass.Text);
                Assert.Equal(201, form.nudStartInRefPriSysNo1.Value);
                Assert.True(form.btnDelete.Enabled);

                Assert.True(form.SetParameter(PropertyId.RefCompClass, ClassSource));
                form.ckIncludeDependents.Checked = true;
                form.nudDigitsRefCompOccNo.Value = 4;
                form.btnSave.PerformClick();
            }

            // GetAllSettings returns the records keyed by name; the Walls record takes the new
            // values and keeps the StartInRefPriSysNo1 of 201 that the form did not touch.
            Assert.True(CodeTrackerStorageEx.GetAllSettings(doc, out var stored));
            var walls = stored["Walls"];
            Assert.Equal(ClassSource.ParameterKey, walls.IdRefCompClass.ParameterKey);
            Assert.True(walls.IncludeDependents);
            Assert.Equal(4, walls.DigitsRefCompOccNo);
            Assert.Equal(201, walls.StartInRefPriSysNo1);
        }

        [Fact]
        public void ElementSettingsCategoryWithoutItsOwnShowsTheGlobalOnesAndGetsItsOwnOnSave()
        {
            var doc = Model(out _);
            // Only the global record exists, so a category without its own record falls back to it
            // and shows its StartInRefCompOccNo of 7.
            Store(doc, CodeTrackerUtils._Global, new CodeTrackerStorageEx { StartInRefCompOccNo = 7 });

            using (var form = new SourceSettingsUI(doc))
            {
                form.Show();
                Assert.False(form.btnDelete.Enabled);
                CodeTrackerUtils.SetCategoryIndex(form.cbCategory, new CategoryItem { Name = "Doors" });
                Assert.Equal(CodeTrackerUtils._Global, form.lbSettingsName.Text);
                Assert.Equal(7, form.nudStartInRefCompOccNo.Value);
                Assert.False(form.btnDelete.Enabled);
                // Saving under the global fallback creates a Doors record from the shown values,
                // with the door category's SelectionId, and the form switches to it; the global
                // record's SelectionId stays -1.
                form.btnSave.PerformClick();
                Assert.Equal("Doors", form.lbSettingsName.Text);
                Assert.True(form.btnDelete.Enabled);
            }

            CodeTrackerStorageEx.GetAllSettings(doc, out var stored);
            Assert.Equal((int)BuiltInCategory.OST_Doors, stored["Doors"].CategoryItem.SelectionId);
            Assert.Equal(7, stored["Doors"].StartInRefCompOccNo);
            Assert.Equal(-1, stored[CodeTrackerUtils._Global].CategoryItem.SelectionId);
        }

        [Fact]
        public void ElementSettingsRefusesAnEmptyChoiceAnAutoClassAndAParameterThatCannotBeChanged()
        {
            var doc = Model(out _);
            Store(doc, CodeTrackerUtils._Global, new CodeTrackerStorageEx());
            // Gives any code that reads standard input an empty stream, so a read ends at once
            // instead of waiting.
            Console.SetIn(new StringReader(""));

            using (var form = new SourceSettingsUI(doc))
            {
                form.Show();
                var auto = new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true };
                var typeName = new ParameterData { Name = "Type", ParameterKey = "-1002050", Instance = false };
                // For the system class, null, _Auto and the Type parameter are all refused and the
                // text box keeps its value, while the system component slot accepts _Auto.
                Assert.False(form.SetParameter(PropertyId.RefPriSysClass, null));
                Assert.False(form.SetParameter(PropertyId.RefPriSysClass, auto));
                Assert.False(form.SetParameter(PropertyId.RefPriSysClass, typeName));
                Assert.NotEqual("Type", form.tbRefPriSysClass.Text);
                Assert.True(form.SetParameter(PropertyId.RefPriSysComp, auto));
                Assert.Equal(CodeTrackerUtils._Auto, form.tbRefPriSysComp.Text);
            }
        }
        // The TFM window's test model, with a fire rating on door 600 in a shared parameter of its own.
        private static Document TfmModel([CallerFilePath] string source = "")
        {
            // CallerFilePath places the model file beside this source. Each Replace matches exact
            // text, so a change in the file's formatting means the parameter is not added. The
            // second Replace adds a SharedParameterElement with the same GUID before the closing
            // tag.
            string xml = File.ReadAllText(Path.Combine(Path.GetDirectoryName(source), "TfmWindow.rvt.xml"))
                .Replace("<Location point=\"6,0,0\" rotation=\"0\" />", "<Location point=\"6,0,0\" rotation=\"0\" /><Parameter guid=\"" + FireRating.ParameterKey + "\" name=\"Brannklasse\" storage=\"String\">EI2 30:Sa:C</Parameter>")
                .Replace("</Model>", "<Element id=\"730\" class=\"SharedParameterElement\" name=\"Brannklasse\" guid=\"" + FireRating.ParameterKey + "\" spec=\"autodesk.spec:spec.string-2.0.0\" /></Model>");
            return ModelFile.Parse(xml);
        }

        [Fact]
        public void SettingsSavedInBothWindowsAreWhatTheNextTfmRunUses()
        {
            var doc = TfmModel();
            // Default settings are set up first; the door parameter list is taken now so the
            // Brannklasse entry chosen later comes from the model.
            new StorageInitializer(doc).InitDefaultStorage();
            var doorParameters = CodeTrackerUtils.GetParameters(doc, BuiltInCategory.OST_Doors);

            using (var form = new SourceSettingsUI(doc))
            {
                form.Show();
                CodeTrackerUtils.SetCategoryIndex(form.cbCategory, new CategoryItem { Name = "Doors" });
                // The Doors record saved here, with _Auto for the system component, is the one the
                // run below reports as its settings name.
                Assert.True(form.SetParameter(PropertyId.RefPriSysComp, new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true }));
                form.btnSave.PerformClick();
            }
            using (var form = new ResourceDialog(doc))
            {
                form.Show();
                Assert.True(form.SetDoorFireRating(doorParameters.Single(p => p.Name == "Brannklasse")));
                form.btnOK.PerformClick();
            }

            string message = string.Empty;
            // The command opens a new CodeUI, taken as the last one in OpenForms.
            Assert.Equal(Result.Succeeded, new TFMNS_3457().Execute(Session.Activate(doc, new List<ElementId>()), ref message, new ElementSet()));
            using (var tfm = System.Windows.Forms.Application.OpenForms.OfType<CodeUI>().Last())
            {
                var categories = (ComboBox)tfm.Controls.Find("cbCategory", true).Single();
                categories.SelectedItem = categories.Items.Cast<CategoryItem>().Single(c => c.Name == "Doors");
                ((ComboBox)tfm.Controls.Find("cbMode", true).Single()).SelectedItem = ClassificationMode.BuiltInOnly;
                ((Button)tfm.Controls.Find("btnAnalyze", true).Single()).PerformClick();

                Assert.Equal("Doors", tfm.lbSettingsName.Text);
                Assert.True(tfm.dataGridView1.Columns.Contains(ResourceStrings.LookupString(107126)));
                // Door 600 carries the fire rating value and 601 does not, so 600 must get the
                // class of text 114863 and 601 a different one; ToDictionary also fails if an
                // element shows twice.
                var doors = tfm.dataGridView1.Rows.Cast<DataGridViewRow>().Select(r => (CodeStructure)r.Tag).ToDictionary(c => c.Element.Id.IntegerValue);
                Assert.Equal(ResourceStrings.LookupString(114863), doors[600].RefCompClass);
                Assert.NotEqual(ResourceStrings.LookupString(114863), doors[601].RefCompClass);
            }
        }
    }
}
