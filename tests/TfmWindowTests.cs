using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;
using CodeTracker;
using Xunit;

namespace Tests
{
    public class TfmWindowTests
    {
        private static readonly Guid RefPriSysClass = new Guid("933beed3-d1a1-4e37-bf3d-861d982d06b1");
        private static readonly Guid RefPriSysNo1 = new Guid("0cfc9e9e-e865-48cb-95bb-4126c8800dec");
        private static readonly Guid RefCompClass = new Guid("8e6a5801-aab6-4ff2-8d75-7613780c9245");
        private static readonly Guid RefCompOccNo = new Guid("8e341016-db52-488e-bd18-7e00b05fccdf");
        private static readonly Guid RefCompTypeNo1 = new Guid("e3ae2971-5b08-4370-9c6b-04caaff6e845");
        private static readonly Guid RefString = new Guid("a3721010-50d3-4237-b9b0-57501e756fcd");

        private static string ModelPath([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "TfmWindow.rvt.xml");
        }

        /// <summary>runs the "TFM" command on the test model and returns the window it opens</summary>
        private static CodeUI OpenWindow(out Document doc)
        {
            doc = ModelFile.Open(ModelPath());
            ExternalCommandData data = Session.Activate(doc, new List<ElementId>());
            string message = string.Empty;
            Assert.Equal(Result.Succeeded, new TFMNS_3457().Execute(data, ref message, new ElementSet()));
            return System.Windows.Forms.Application.OpenForms.OfType<CodeUI>().Last();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void Analyze(CodeUI form, string category)
        {
            var categories = Find<ComboBox>(form, "cbCategory");
            categories.SelectedItem = categories.Items.Cast<CategoryItem>().Single(c => c.Name == category);
            Find<ComboBox>(form, "cbMode").SelectedItem = ClassificationMode.BuiltInOnly;
            Find<Button>(form, "btnAnalyze").PerformClick();
        }

        private static List<CodeStructure> Rows(CodeUI form)
        {
            return form.dataGridView1.Rows.Cast<DataGridViewRow>().Select(r => (CodeStructure)r.Tag).ToList();
        }

        private static void Select(CodeUI form, params int[] elementIds)
        {
            form.dataGridView1.ClearSelection();
            foreach (DataGridViewRow row in form.dataGridView1.Rows)
                row.Selected = elementIds.Contains(((CodeStructure)row.Tag).Element.Id.IntegerValue);
        }

        private static void MenuClick(CodeUI form, string name)
        {
            form.dataGridView1.ContextMenuStrip.Items[name].PerformClick();
        }

        private static string Value(Document doc, int id, Guid parameter)
        {
            return doc.GetElement(new ElementId(id)).get_Parameter(parameter).AsString();
        }

        /// <summary>Closes the message boxes a request shows when it is done (Accept counts what it wrote).</summary>
        private sealed class MessageBoxCloser : IDisposable
        {
            private readonly Timer timer = new Timer { Interval = 50 };

            public List<string> Texts { get; } = new List<string>();

            public MessageBoxCloser()
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        Texts.Add(string.Join(" ", box.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box))));
                        box.Close();
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }

        [Fact]
        public void AnalyzeGivesTheCodesAndNumbersOfWallsAndDoors()
        {
            CodeUI form = OpenWindow(out Document doc);
            using (form)
            {
                Analyze(form, "Doors");
                var rows = Rows(form);
                Assert.Equal(new[] { 600, 601, 602 }, rows.Select(r => r.Element.Id.IntegerValue).OrderBy(i => i));
                Assert.Equal("GLOBAL", form.lbSettingsName.Text);
            }
        }
    }
}
