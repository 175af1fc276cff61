/*
 * Tests the Tools pulldown commands and the copy-from dialog against Tools.rvt.xml, read from
 * beside this source file; each test opens its own Document, so no changes carry over between
 * tests. Run feeds the dialog answers as console input and the selection through Session.Activate,
 * then calls Execute. Assertions read parameter values by shared-parameter GUID, list the
 * SharedParameterElement ids, or check IsModified. The two theories require that answering No, or
 * running on a family document, leaves the model unmodified.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;
using CodeTracker;
using Xunit;

namespace Tests
{
    /// <summary>The "Tools" pulldown commands on Tools.rvt.xml (walls and doors with TFM values).</summary>
    public class ToolsTests
    {
        /// <summary>
        /// GUIDs of the shared parameters the tests read and bind. The schedule test expects
        /// Excluded and ExcludedTypes to be bound as TFM_Excluded and TFM_Excluded_Types.
        /// </summary>
        private static readonly Guid RefString = new Guid("a3721010-50d3-4237-b9b0-57501e756fcd");
        private static readonly Guid RefPriSysClass = new Guid("933beed3-d1a1-4e37-bf3d-861d982d06b1");
        private static readonly Guid Checked = new Guid("84b163f4-83f1-4321-b004-b74999d75892");
        private static readonly Guid Manual = new Guid("3e2579df-0dc7-4882-8961-7f5f7f847ab1");
        private static readonly Guid Excluded = new Guid("034189ba-6475-4cb0-9dde-0f5940fcbfb2");
        private static readonly Guid ExcludedTypes = new Guid("600168af-7172-4bac-ae85-ee5a13bb37be");

        /// <summary>
        /// CallerFilePath supplies this source file's compile-time path, so the model is found
        /// beside the test source and not in the build output; callers pass no argument.
        /// </summary>
        private static string ModelPath([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "Tools.rvt.xml");
        }

        /// <summary>runs the command on the document with the selection, answering its dialogs with the lines given</summary>
        private static Result Run(IExternalCommand command, Document doc, string answers, params int[] selection)
        {
            // Replaced before Execute so each question the command asks reads the next line of
            // answers; an empty string supplies no lines at all.
            Console.SetIn(new StringReader(answers));
            // Each integer becomes an ElementId of the active selection; with no ids the selection
            // is empty.
            ExternalCommandData data = Session.Activate(doc, selection.Select(id => new ElementId(id)));
            string message = string.Empty;
            return command.Execute(data, ref message, new ElementSet());
        }

        private static string Value(Document doc, int id, Guid parameter)
        {
            // get_Parameter gives null when the element lacks the parameter, so Value fails on
            // that null. To assert that a parameter is absent, call get_Parameter directly.
            return doc.GetElement(new ElementId(id)).get_Parameter(parameter).AsString();
        }

        private static List<int> SharedParameterIds(Document doc)
        {
            // Sorted by id so the result can be compared as a whole list, whatever order the
            // collector returns.
            return new FilteredElementCollector(doc).OfClass(typeof(SharedParameterElement)).Select(e => e.Id.IntegerValue).OrderBy(id => id).ToList();
        }

        [Fact]
        public void ResetTFMExcludedClearsExcludedElementsInstancesOfExcludedTypesAndManualTypes()
        {
            Document doc = ModelFile.Open(ModelPath());
            // "Yes\n" answers the single confirmation; with no selection the command works on the
            // whole model.
            Assert.Equal(Result.Succeeded, Run(new ResetTFMExcluded(), doc, "Yes\n"));

            // Cleared: an element that is itself excluded, instances whose type is excluded, and a
            // type flagged as manual.
            Assert.Equal("", Value(doc, 500, Manual));   // TFM_Excluded
            Assert.Equal("", Value(doc, 502, Manual));   // its wall type is excluded
            Assert.Equal("", Value(doc, 600, Manual));   // its door type is excluded
            Assert.Equal("", Value(doc, 403, Manual));   // a type with TFM_Manual_Types
            // Elements not reached by any exclusion keep their Manual values.
            Assert.Equal("M501", Value(doc, 501, Manual));
            Assert.Equal("M503", Value(doc, 503, Manual));
            Assert.Equal("M601", Value(doc, 601, Manual));
            // Only Manual is cleared; the reference code of an excluded element survives.
            Assert.Equal("=432.001-RAA001", Value(doc, 500, RefString));
        }

        [Fact]
        public void ResetTFMSelectionClearsTheCodesOfTheSelectionAndTheSoftWallsDoorsAndSetsValid()
        {
            Document doc = ModelFile.Open(ModelPath());
            // Walls 500 and 503 plus element 311, which on its own changes nothing (see the next
            // test).
            Assert.Equal(Result.Succeeded, Run(new ResetTFMSelection(), doc, "Yes+\n", 500, 503, 311));

            Assert.Equal("", Value(doc, 500, RefString));
            Assert.Equal("", Value(doc, 500, RefPriSysClass));
            Assert.Equal("", Value(doc, 503, RefString));
            Assert.Equal("", Value(doc, 600, RefString));                  // hosted by the soft wall
            Assert.Equal("=434.002-QQA002", Value(doc, 601, RefString));   // hosted with an offset
            Assert.Equal("=432.002-RAA002", Value(doc, 501, RefString));
            // Manual is not among the codes this reset clears.
            Assert.Equal("M500", Value(doc, 500, Manual));
            // Checked is set to 1 on each reset selected element, while unselected wall 501 stays
            // 0.
            Assert.Equal(1, doc.GetElement(new ElementId(500)).get_Parameter(Checked).AsInteger());
            Assert.Equal(1, doc.GetElement(new ElementId(503)).get_Parameter(Checked).AsInteger());
            Assert.Equal(0, doc.GetElement(new ElementId(501)).get_Parameter(Checked).AsInteger());
        }

        [Fact]
        public void ResetTFMSelectionWithoutValidElementsChangesNothing()
        {
            Document doc = ModelFile.Open(ModelPath());
            // With only 311 selected, the command still reports Succeeded but must leave the
            // document unmodified.
            Assert.Equal(Result.Succeeded, Run(new ResetTFMSelection(), doc, "Yes+\n", 311));
            Assert.False(doc.IsModified);
        }

        [Fact]
        public void DeleteOtherTFMParametersDeletesTheSameNameWithAnotherGuid()
        {
            Document doc = ModelFile.Open(ModelPath());
            Assert.Equal(Result.Succeeded, Run(new DeleteOtherTFMParameters(), doc, "Yes\n"));
            // The whole sorted id list is compared, so deleting one element too many or too few
            // both fail.
            Assert.Equal(new List<int> { 700, 701, 702, 703, 704, 705, 706, 721 }, SharedParameterIds(doc));
        }

        [Fact]
        public void DeleteXTFMParametersDeletesTheAddinsParameters()
        {
            Document doc = ModelFile.Open(ModelPath());
            Assert.Equal(Result.Succeeded, Run(new DeleteXTFMParameters(), doc, "Yes\n"));
            // Ids 720 and 721 survive while 700–706 go, unlike the previous test's list.
            Assert.Equal(new List<int> { 720, 721 }, SharedParameterIds(doc));
            // After deletion the element no longer carries the parameter, so get_Parameter returns
            // null.
            Assert.Null(doc.GetElement(new ElementId(500)).get_Parameter(RefString));
        }

        [Fact]
        public void CreateTFMSchedulesMakesTheGroupedScheduleOfTheTFMValues()
        {
            Document doc = ModelFile.Open(ModelPath());
            // An empty answer string, since creating schedules asks nothing.
            Assert.Equal(Result.Succeeded, Run(new CreateTFMSchedules(), doc, ""));

            // Single also requires that exactly one schedule was created.
            var schedule = new FilteredElementCollector(doc).OfClass(typeof(ViewSchedule)).Cast<ViewSchedule>().Single();
            Assert.Equal("TFM Schedule Data.", schedule.Name);
            // Not itemized, so rows with equal values are grouped.
            Assert.False(schedule.Definition.IsItemized);
            // the saved model: <Schedule category itemized><Field type parameter/>..<Sort field/></Schedule>
            XElement saved = ModelFile.ToXml(doc).Descendants("Schedule").Single();
            // Each saved field is flattened to "type parameter" for plain string comparison.
            var fields = saved.Elements("Field").Select(f => (string)f.Attribute("type") + " " + (string)f.Attribute("parameter")).ToList();
            Assert.Equal("Instance " + (int)BuiltInParameter.ELEM_CATEGORY_PARAM, fields[0]);
            Assert.Equal("Instance " + (int)BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM, fields[1]);
            // Shared parameters appear in the saved fields by their SharedParameterElement id,
            // looked up by GUID.
            Assert.Equal("Instance " + SharedParameterElement.Lookup(doc, RefString).Id, fields[2]);
            Assert.Equal("Instance " + SharedParameterElement.Lookup(doc, RefPriSysClass).Id, fields[3]);
            Assert.Equal(11, fields.Count);   // the two above, the eight TFM values, the count
            Assert.StartsWith("Count", fields.Last());
            Assert.Equal(2, (int)saved.Element("Sort").Attribute("field"));

            // a model without the TFM parameters gets them bound under their shared-parameter names
            Document bare = ModelFile.Parse("<Model><Element id='10' class='Wall' category='OST_Walls' name='W'/></Model>");
            // A model with one wall and no TFM parameters at all.
            Assert.Equal(Result.Succeeded, Run(new CreateTFMSchedules(), bare, ""));
            Assert.Equal("TFM_Excluded", SharedParameterElement.Lookup(bare, Excluded).Name);
            Assert.Equal("TFM_Excluded_Types", SharedParameterElement.Lookup(bare, ExcludedTypes).Name);
        }

        [Fact]
        public void CopyTFMValuesFromRefusesAModelWithoutTheTFMParameters()
        {
            Document doc = ModelFile.Open(ModelPath());
            // Without bound TFM parameters the command returns Failed.
            Assert.Equal(Result.Failed, Run(new CopyTFMValuesFrom(), doc, ""));
            // No CopyFromUI form may be left open in the process.
            Assert.Empty(System.Windows.Forms.Application.OpenForms.OfType<CopyFromUI>());
        }

        [Fact]
        public void CopyFromUICopiesThePickedElementsValuesToTheSelection()
        {
            Document doc = ModelFile.Open(ModelPath());
            // Binding the TFM parameters first is what separates this from the refusal above.
            Assert.True(new ParameterIds(doc).BindTFMParameters());
            // This line is read when btnPick is pressed, choosing element 500 as the source.
            Console.SetIn(new StringReader("500\n"));
            // Walls 501 and 503 are the selection that receives the values.
            using (var form = new CopyFromUI(Session.Activate(doc, new[] { new ElementId(501), new ElementId(503) }).Application))
            {
                // Shown first because Button.PerformClick raises Click only when the button can be
                // selected, which needs a visible form.
                form.Show();
                ((Button)form.Controls["btnPick"]).PerformClick();
                ((Button)form.Controls["btnCopy"]).PerformClick();
            }
            foreach (int id in new[] { 501, 503 })
            {
                Assert.Equal("=432.001-RAA001", Value(doc, id, RefString));
                Assert.Equal("432", Value(doc, id, RefPriSysClass));
            }
            Assert.Equal("=434.001-QQA001", Value(doc, 600, RefString));
        }

        [Fact]
        public void CopyFromUICopiesALinkedCopysValuesByUniqueId()
        {
            // A fresh folder per run, so separate runs never share the model files.
            string dir = Path.Combine(Path.GetTempPath(), "ToolsTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string model = File.ReadAllText(ModelPath());
            // The linked copy differs only in this value, which is 501's RefString, so finding it
            // on 501 proves it came from the link.
            File.WriteAllText(Path.Combine(dir, "Old.rvt.xml"), model.Replace("=432.002-RAA002", "=999.001-ZZZ001"));
            // The host model gains a link instance whose link attribute names the copy written
            // beside it.
            File.WriteAllText(Path.Combine(dir, "New.rvt.xml"), model.Replace("</Model>",
                "<Element id='800' class='RevitLinkInstance' category='OST_RvtLinks' name='Old.rvt' link='Old.rvt.xml' /></Model>"));
            Document doc = ModelFile.Open(Path.Combine(dir, "New.rvt.xml"));
            using (var form = new CopyFromUI(Session.Activate(doc, new[] { new ElementId(501) }).Application))
            {
                form.Show();
                ((RadioButton)form.Controls["rbModel"]).Checked = true;
                ((Button)form.Controls["btnCopy"]).PerformClick();
            }
            Assert.Equal("=999.001-ZZZ001", Value(doc, 501, RefString));
            // Element 500 is unselected and must keep its own value.
            Assert.Equal("=432.001-RAA001", Value(doc, 500, RefString));   // not selected
            Directory.Delete(dir, true);
        }

        [Theory]
        [InlineData(typeof(ResetTFMExcluded))]
        [InlineData(typeof(ResetTFMSelection))]
        [InlineData(typeof(DeleteOtherTFMParameters))]
        [InlineData(typeof(DeleteXTFMParameters))]
        public void NoAtTheQuestionChangesNothing(Type command)
        {
            Document doc = ModelFile.Open(ModelPath());
            // "No\n" declines the question, with element 500 selected for the commands that need a
            // selection.
            Assert.Equal(Result.Succeeded, Run((IExternalCommand)Activator.CreateInstance(command), doc, "No\n", 500));
            Assert.False(doc.IsModified);
        }

        /// <summary>
        /// The results differ per command: ResetTFMSelection fails, CreateTFMSchedules reports
        /// Succeeded, and the others are cancelled, yet none changes the document.
        /// </summary>
        [Theory]
        [InlineData(typeof(ResetTFMExcluded), Result.Cancelled)]
        [InlineData(typeof(ResetTFMSelection), Result.Failed)]
        [InlineData(typeof(DeleteOtherTFMParameters), Result.Cancelled)]
        [InlineData(typeof(DeleteXTFMParameters), Result.Cancelled)]
        [InlineData(typeof(CreateTFMSchedules), Result.Succeeded)]
        public void AFamilyDocumentIsLeftAlone(Type command, Result expected)
        {
            Document doc = ModelFile.Parse(File.ReadAllText(ModelPath()).Replace("<Model title=\"Tools\"", "<Model title=\"Tools\" family=\"true\""));
            // "Yes+\n" would confirm any question, so the unmodified document cannot be explained
            // by a declined answer.
            Assert.Equal(expected, Run((IExternalCommand)Activator.CreateInstance(command), doc, "Yes+\n", 500));
            Assert.False(doc.IsModified);
        }
    }
}
