/*
 * Runs the commands that have no ribbon button, and two of their windows, against a model read
 * from NoButtonCommands.rvt.xml beside this source file. Run activates a session with the given
 * selection and empty Console input, then executes the command. Each window is shown, filled
 * through its controls and confirmed with a button click inside a using block. Results are then
 * checked on the document or the session. The parameter file test deletes its output in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;
using CodeTracker;
using Xunit;

namespace Tests
{
    public class NoButtonCommandsTests
    {
        // Walls 500, 501 and doors 600, 601 with the TFM manual parameters bound; area schemes 900 (with an area
        // plan) and 901 (none), areas 920 and 921 in them; the filters 950 "Dører" (doors) and 951 "Vegger" (walls).
        private static Document Model([CallerFilePath] string source = "")
        {
            // CallerFilePath fills source with this file's path, so the model is found beside it
            // regardless of the working directory.
            return ModelFile.Open(Path.Combine(Path.GetDirectoryName(source), "NoButtonCommands.rvt.xml"));
        }

        private static Result Run(IExternalCommand command, Document doc, params int[] selection)
        {
            Console.SetIn(new StringReader(""));
            string message = string.Empty;
            return command.Execute(Session.Activate(doc, selection.Select(i => new ElementId(i))), ref message, new ElementSet());
        }

        [Fact]
        public void SetTFMManualWindowWritesTheManualValuesOfTheElement()
        {
            var doc = Model();
            var wall = doc.GetElement(new ElementId(500));
            using (var form = new SetTFMManualUI(wall))
            {
                form.Show();
                // The window opens showing the wall's stored manual code.
                Assert.Equal("=432.002-RAA002", form.tbManual.Text);
                form.tbManualText.Text = "Manuell kode";
                form.tbCategory.Text = "Vegg";
                // OK writes the edited text and category and leaves the manual code as it was.
                form.btnOK.PerformClick();
            }
            Assert.Equal("Manuell kode", wall.get_Parameter(ParameterIds.TFM_Manual_Text).AsString());
            Assert.Equal("Vegg", wall.get_Parameter(ParameterIds.TFM_Category).AsString());
            Assert.Equal("=432.002-RAA002", wall.get_Parameter(ParameterIds.TFM_Manual).AsString());
        }

        [Fact]
        public void SetTFMManualRefusesAnythingButOneAvailableElementOfASupportedCategory()
        {
            var doc = Model();
            // The command cancels with nothing selected, with two elements selected, and with area
            // 920 selected.
            Assert.Equal(Result.Cancelled, Run(new SetTFMManual(), doc));
            Assert.Equal(Result.Cancelled, Run(new SetTFMManual(), doc, 500, 501));
            Assert.Equal(Result.Cancelled, Run(new SetTFMManual(), doc, 920));

            // An element marked as updated in central in a workshared model is refused as well.
            var shared = ModelFile.Parse("<Model workshared='true'><Element id='10' class='Wall' category='OST_Walls' name='W' updates='UpdatedInCentral'/></Model>");
            Assert.Equal(Result.Cancelled, Run(new SetTFMManual(), shared, 10));
        }

        [Fact]
        public void FilterSelectorSelectsTheElementsOfTheChosenFilter()
        {
            var doc = Model();
            var data = Session.Activate(doc, new List<ElementId>());
            using (var form = new FilterSelector(data.Application))
            {
                form.Show();
                // The filters are listed by name, Dører before Vegger.
                Assert.Equal(new[] { "Dører", "Vegger" }, form.lstFilters.Items.Cast<object>().Select(i => i.ToString()));
                form.lstFilters.SelectedIndex = 0;
                // Choosing Dører shows its element count before anything is selected.
                Assert.Equal("2 elements", form.lbCount.Text);
                form.btnSelect.PerformClick();
            }
            // Clicking Select puts the two doors into the active selection.
            Assert.Equal(new[] { 600, 601 }, data.Application.ActiveUIDocument.Selection.GetElementIds().Select(i => i.IntegerValue).OrderBy(i => i));
        }

        [Fact]
        public void SelectFilterOpensNoWindowInAFamilyDocument()
        {
            var family = ModelFile.Parse("<Model family='true'/>");
            // A family document gets Succeeded, and no FilterSelector form is opened.
            Assert.Equal(Result.Succeeded, Run(new SelectFilter(), family));
            Assert.Empty(System.Windows.Forms.Application.OpenForms.OfType<FilterSelector>());
        }

        [Fact]
        public void DeleteUnusedAreasDeletesTheAreasAndSchemesWithNoAreaPlan()
        {
            var doc = Model();
            // Scheme 901, which has no area plan, is deleted along with area 921, while area 920
            // and scheme 900 remain.
            Assert.Equal(Result.Succeeded, Run(new DeleteUnusedAreas(), doc));
            Assert.Null(doc.GetElement(new ElementId(921)));
            Assert.Null(doc.GetElement(new ElementId(901)));
            Assert.NotNull(doc.GetElement(new ElementId(920)));
            Assert.NotNull(doc.GetElement(new ElementId(900)));
        }

        [Fact]
        public void CreateParameterFileWritesTheSharedParameterFileNamedByItsLabel()
        {
            var doc = Model();
            // The output path is the label text returned by GetFunctionLabel.
            var file = Language.GetFunctionLabel(2219);
            try
            {
                Assert.Equal(Result.Succeeded, Run(new CreateParameterFile(), doc));
                // The file holds a tab-separated line with the RefString parameter's guid and
                // name.
                Assert.Contains("a3721010-50d3-4237-b9b0-57501e756fcd\tTFM_RefString", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CreateNo1MapsWritesBothCodeMapsUnderTheAppFolder()
        {
            // The maps folder sits in the app folder under the user's Documents folder.
            var maps = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CodeTrackerUtils.AppFolder, "Maps");
            Assert.Equal(Result.Succeeded, Run(new CreateNo1Maps(), Model()));
            var separator = ResourceStrings.LookupString(114005);
            // JSON2 contains the line AB, separator, 101, and every JSON1 line is a code without
            // spaces followed by the separator and digits.
            Assert.Contains("AB" + separator + "101", File.ReadAllLines(Path.Combine(maps, "JSON2.txt")));
            Assert.All(File.ReadAllLines(Path.Combine(maps, "JSON1.txt")), line => Assert.Matches(@"^\S+" + separator + @"\d+$", line));
        }

        [Fact]
        public void CreateDefaultParameterFilterElementStopsWithoutTheRefStringParameter()
        {
            var doc = ModelFile.Parse("<Model><Element id='10' class='Wall' category='OST_Walls' name='W'/></Model>");
            // Without the RefString parameter the command still succeeds but creates no filter.
            Assert.Equal(Result.Succeeded, Run(new CreateDefaultParameterFilterElement(), doc));
            Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(ParameterFilterElement)));
        }

        [Fact]
        public void CreateDefaultParameterFilterElementMakesANumberedHasValueFilterOnTheRefString()
        {
            var doc = Model();
            Assert.Equal(Result.Succeeded, Run(new CreateDefaultParameterFilterElement(), doc));
            // A second run adds a filter named with the suffix -2 instead of reusing CodeTracker.
            Assert.Equal(Result.Succeeded, Run(new CreateDefaultParameterFilterElement(), doc));
            var filters = new FilteredElementCollector(doc).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>().Where(f => f.Name.StartsWith("CodeTracker")).ToList();
            Assert.Equal(new[] { "CodeTracker", "CodeTracker-2" }, filters.Select(f => f.Name));
            // The numbered filter matches walls 500 and 501 and door 600.
            Assert.Equal(new[] { 500, 501, 600 }, CodeTrackerUtils.GetElementsByFilter(filters[1]).Select(e => e.Id.IntegerValue).OrderBy(i => i));
        }
    }
}
