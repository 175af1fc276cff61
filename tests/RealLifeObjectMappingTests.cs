/*
 * Tests the classification mapping window and the IfcWorker loaders by writing small
 * semicolon-separated files to temp paths. The files are loaded either through the
 * ClassificationMapping form's named controls or by calling LoadRLOM and LoadIFCSchema directly,
 * and the tests compare the parsed items, the grid order and the generated schema file. The window
 * tests show the form before clicking, since Button.PerformClick does nothing on a button that
 * cannot be selected.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using RealLifeObjectMapping;
using Xunit;

namespace Tests
{
    public class RealLifeObjectMappingTests
    {
        /// <summary>
        /// GetTempFileName creates an empty file, which is then overwritten with the lines in code
        /// page 1252, so a character such as ø takes one byte; the caller deletes the file.
        /// </summary>
        private static string WriteCsv(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines, Encoding.GetEncoding(1252));
            return path;
        }

        /// <summary>
        /// Searches nested containers too; Single throws when the name is missing or used twice, so
        /// a renamed control fails the test at once.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void WindowLoadsMappingFileAndReordersItByEachOrderBy()
        {
            string path = WriteCsv(
                "# Component;System;IFCType;Comment",
                "RTA;360;IfcDuctSegment.RIGIDSEGMENT;tilluft",
                "KA;561;IfcLightFixture.POINTSOURCE",
                "LB;433;IfcSanitaryTerminal.SINK;vask ø 40");
            using (ClassificationMapping form = new ClassificationMapping())
            {
                form.Show();
                Find<TextBox>(form, "tbRLOMFile").Text = path;
                Find<Button>(form, "btnLoadRLOM").PerformClick();

                DataGridView grid = Find<DataGridView>(form, "dgvMapItems");
                ComboBox orderBy = Find<ComboBox>(form, "cbOrderBy");
                // Reads one named column in the grid's current row order, so a call after each
                // SelectedItem change sees the re-sorted rows; an empty cell comes back as null.
                List<string> Column(string name) => grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[name].Value).ToList();

                // Setting SelectedItem on its own re-sorts the grid, e.g. systems come out 360,
                // 433, 561 where the file gives 360, 561, 433.
                orderBy.SelectedItem = OrderBy.IFCType;
                Assert.Equal(new[] { "IfcDuctSegment.RIGIDSEGMENT", "IfcLightFixture.POINTSOURCE", "IfcSanitaryTerminal.SINK" }, Column("colIFCType"));
                orderBy.SelectedItem = OrderBy.System;
                Assert.Equal(new[] { "360", "433", "561" }, Column("colSystem"));
                orderBy.SelectedItem = OrderBy.Component;
                Assert.Equal(new[] { "KA", "LB", "RTA" }, Column("colComponent"));
                // Comments follow the component order; KA's line has only three fields, so its
                // comment is null, not empty.
                Assert.Equal(new[] { null, "vask ø 40", "tilluft" }, Column("colComment"));
            }
            File.Delete(path);
        }

        [Fact]
        public void LoadRLOMSkipsCommentAndShortLines()
        {
            string path = WriteCsv(
                "#RTA;360;IfcDuctSegment",
                "KA;561",
                "KA",
                "",
                "RTA;360;IfcDuctSegment");

            // Of the five lines only the last is loaded: a leading # skips a line, and lines with
            // fewer than three fields are dropped, the empty one included.
            Assert.True(new IfcWorker().LoadRLOM(path, out List<IFCMapItem> items));
            IFCMapItem item = Assert.Single(items);
            Assert.Equal("RTA", item.Component);
            Assert.Equal("IfcDuctSegment", item.IFCType);
            Assert.Null(item.Comment);
            File.Delete(path);
        }

        [Fact]
        public void LoadIFCSchemaTakesTheDescriptionWhenThereIsOne()
        {
            string path = WriteCsv(
                "HVAC;IfcDuctSegment;Kanal",
                "#HVAC;IfcDuctFitting;Bend",
                "HVAC;IfcDuctSilencer");

            Assert.True(new IfcWorker().LoadIFCSchema(path, out List<IFCSchemaEntity> items));
            Assert.Equal(new[] { "IfcDuctSegment", "IfcDuctSilencer" }, items.Select(i => i.Code));
            // A schema line without a third field gets an empty description, while LoadRLOM leaves
            // a missing comment null.
            Assert.Equal(new[] { "Kanal", "" }, items.Select(i => i.ShortDescription));
            Assert.All(items, i => Assert.Equal("HVAC", i.Domain));
            File.Delete(path);
        }

        [Fact]
        public void ConvertAfterASchemaLoadWritesTheLoadedDomain()
        {
            string path = WriteCsv("HVAC;IfcDuctSegment.RIGIDSEGMENT;Stiv kanal");
            string output = @"C:\Dev\ClassificationEditor\RevitIFCSchema.cs";
            using (ClassificationMapping form = new ClassificationMapping())
            {
                form.Show();
                Find<TextBox>(form, "tbSchemaFile").Text = path;
                Find<Button>(form, "btnLoadSchema").PerformClick();
                Find<Button>(form, "btnConvertSchemaClass").PerformClick();
            }
            // The file is read after the form is disposed; the generated code has Type inserted
            // before the predefined suffix, so IfcDuctSegment.RIGIDSEGMENT becomes
            // IfcDuctSegmentType.RIGIDSEGMENT.
            Assert.Contains("Domain=\"HVAC\", Code= \"IfcDuctSegmentType.RIGIDSEGMENT\", ShortDescription= \"Stiv kanal\"", File.ReadAllText(output));
            File.Delete(path);
            File.Delete(output);
        }
    }
}
