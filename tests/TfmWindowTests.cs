/*
 * Drives the TFM classification window end to end. Each test loads a model from the XML file
 * beside this source or from inline XML, runs the TFM command to open a CodeUI, picks a category,
 * and runs Analyze in BuiltInOnly mode. It then checks the CodeStructure rows and the parameters
 * written to elements. Grid helpers read the CodeStructure kept in each row's Tag, and
 * context-menu actions act on the rows chosen with Select. A MessageBoxCloser runs throughout each
 * test, closing and recording modal dialogs so a test can assert how many appeared.
 */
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

// Revit's API is single-threaded: the stand-in's session and schema registry are process-wide, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class TfmWindowTests
    {
        /// <summary>
        /// GUIDs of the shared parameters the TFM codes are written to, used with Value to read
        /// them back.
        /// </summary>
        private static readonly Guid RefPriSysClass = new Guid("933beed3-d1a1-4e37-bf3d-861d982d06b1");
        private static readonly Guid RefPriSysNo1 = new Guid("0cfc9e9e-e865-48cb-95bb-4126c8800dec");
        private static readonly Guid RefPriSysNo2 = new Guid("ba9df185-3e17-4074-b7b0-6f8585861b5c");
        private static readonly Guid RefCompClass = new Guid("8e6a5801-aab6-4ff2-8d75-7613780c9245");
        private static readonly Guid RefCompOccNo = new Guid("8e341016-db52-488e-bd18-7e00b05fccdf");
        private static readonly Guid RefCompTypeNo1 = new Guid("e3ae2971-5b08-4370-9c6b-04caaff6e845");
        private static readonly Guid RefString = new Guid("a3721010-50d3-4237-b9b0-57501e756fcd");

        /// <summary>
        /// CallerFilePath gives the path of this source file at compile time, so the model file is
        /// read from beside it.
        /// </summary>
        private static string ModelPath([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "TfmWindow.rvt.xml");
        }

        /// <summary>runs the "TFM" command on the test model and returns the window it opens</summary>
        private static CodeUI OpenWindow(out Document doc)
        {
            // Each call opens the file again, so each test works on a document of its own.
            doc = ModelFile.Open(ModelPath());
            return OpenWindow(doc);
        }

        private static CodeUI OpenWindow(Document doc)
        {
            // The command runs with an empty element list; the window it opens is then the last
            // CodeUI in OpenForms.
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
            // Single fails unless the category appears exactly once in the combo.
            var categories = Find<ComboBox>(form, "cbCategory");
            categories.SelectedItem = categories.Items.Cast<CategoryItem>().Single(c => c.Name == category);
            Find<ComboBox>(form, "cbMode").SelectedItem = ClassificationMode.BuiltInOnly;
            Find<Button>(form, "btnAnalyze").PerformClick();
        }

        private static List<CodeStructure> Rows(CodeUI form)
        {
            // Rows come in grid order, so callers sort before comparing lists.
            return form.dataGridView1.Rows.Cast<DataGridViewRow>().Select(r => (CodeStructure)r.Tag).ToList();
        }

        private static void Select(CodeUI form, params int[] elementIds)
        {
            // Every row is set, so rows not listed end up unselected.
            form.dataGridView1.ClearSelection();
            foreach (DataGridViewRow row in form.dataGridView1.Rows)
                row.Selected = elementIds.Contains(((CodeStructure)row.Tag).Element.Id.IntegerValue);
        }

        private static void MenuClick(CodeUI form, string name)
        {
            // Items[name] finds the menu item by its Name; the action applies to the rows chosen
            // with Select.
            form.dataGridView1.ContextMenuStrip.Items[name].PerformClick();
        }

        private static string Value(Document doc, int id, Guid parameter)
        {
            // Returns the parameter's string; the tests expect null where nothing has been written
            // yet.
            return doc.GetElement(new ElementId(id)).get_Parameter(parameter).AsString();
        }

        /// <summary>Closes the message boxes a request shows when it is done (Accept counts what it wrote).</summary>
        private sealed class MessageBoxCloser : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread's message loop, which keeps running
            /// while a modal box is shown, so the tick can close the box within about 50 ms.
            /// </summary>
            private readonly Timer timer = new Timer { Interval = 50 };

            public List<string> Texts { get; } = new List<string>();

            public MessageBoxCloser()
            {
                timer.Tick += (s, e) =>
                {
                    // The list is copied first because closing a form changes OpenForms while it
                    // is being read.
                    foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // A box's text is taken from its private string fields joined by spaces;
                        // one entry is added per box closed, which is what the tests count.
                        Texts.Add(string.Join(" ", box.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box))));
                        box.Close();
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                // Stops the timer; boxes shown afterwards stay open.
                timer.Dispose();
            }
        }

        private static void SaveSettings(Document doc, string key, CodeTrackerStorageEx settings)
        {
            using (var t = new Transaction(doc, "settings"))
            {
                t.Start();
                CodeTrackerStorageEx.SaveSettings(doc, key, settings);
                t.Commit();
            }
        }

        /// <summary>
        /// The element id and the seven codes joined by spaces. For example, 600 244 101 101 BDA
        /// 001 101 101 is door 600 with system class 244, system numbers 101 and 101, component
        /// class BDA, occurrence 001 and type numbers 101 and 101.
        /// </summary>
        private static string Row(CodeStructure c)
        {
            return string.Join(" ", c.Element.Id.IntegerValue, c.RefPriSysClass, c.RefPriSysNo1, c.RefPriSysNo2, c.RefCompClass, c.RefCompOccNo, c.RefCompTypeNo1, c.RefCompTypeNo2);
        }

        [Fact]
        public void AnalyzeGivesTheDoorsTheirSystemAndComponentCodesAndNumbers()
        {
            using (CodeUI form = OpenWindow(out Document doc))
            using (var boxes = new MessageBoxCloser())
            {
                Analyze(form, "Doors");
                // Doors 600 and 601 share system class 244 and component class BDA and differ in
                // the second system and type numbers, 101 and 102, while door 602 has 234 and BDB.
                // No Doors record is stored, so the global settings apply.
                Assert.Equal(new[]
                {
                    "600 244 101 101 BDA 001 101 101",
                    "601 244 101 102 BDA 001 101 102",
                    "602 234 101 101 BDB 001 101 101",
                }, Rows(form).Select(Row).OrderBy(r => r));
                Assert.Equal(CodeTrackerUtils._Global, form.lbSettingsName.Text);
                Assert.Empty(boxes.Texts);
            }
        }

        [Fact]
        public void AcceptWritesTheTfmParametersOfEveryRow()
        {
            using (CodeUI form = OpenWindow(out Document doc))
            using (var boxes = new MessageBoxCloser())
            {
                Analyze(form, "Doors");
                // Analyze leaves 601's system class unwritten; Accept writes it.
                Assert.Null(Value(doc, 601, RefPriSysClass));
                Find<Button>(form, "btnAccept").PerformClick();
                Assert.Equal(new[] { "244", "101", "BDA", "001", "101" },
                    new[] { RefPriSysClass, RefPriSysNo1, RefCompClass, RefCompOccNo, RefCompTypeNo1 }.Select(p => Value(doc, 601, p)));
                // The combined string holds the same codes: system class and numbers 244.101.102,
                // then class and occurrence BDA001, then -BDA with the type numbers 101.102.
                Assert.Equal("+B1.244.101.102.BDA001-BDA.101.102", Value(doc, 601, RefString));
                Assert.Equal("234", Value(doc, 602, RefPriSysClass));
                // Accept shows exactly one message box.
                Assert.Single(boxes.Texts);
            }
        }

        [Fact]
        public void NumbersStayWhileTheirParametersHoldThemAndAResetGivesTheNextFreeOne()
        {
            using (CodeUI form = OpenWindow(out Document doc))
            using (var boxes = new MessageBoxCloser())
            {
                Analyze(form, "Walls");
                Find<Button>(form, "btnAccept").PerformClick();
                using (var t = new Transaction(doc, "exclude"))
                {
                    t.Start();
                    // Setting this integer parameter to 1 on wall 500 leaves it out of the next
                    // analysis, so only wall 501 is listed, still with the second system number
                    // 102 that Accept wrote.
                    doc.GetElement(new ElementId(500)).get_Parameter(new Guid("034189ba-6475-4cb0-9dde-0f5940fcbfb2")).Set(1);
                    t.Commit();
                }
                Analyze(form, "Walls");
                Assert.Equal("501 235 101 102 AKA 001 101 102", Row(Rows(form).Single()));

                Select(form, 501);
                // The reset clears the number in the row, in the element's parameter and in the
                // grid cell at once.
                MenuClick(form, "resetSysNo2ToolStripMenuItem");
                var wall = Rows(form).Single();
                Assert.Equal("", wall.RefPriSysNo2);
                Assert.Equal("", Value(doc, 501, RefPriSysNo2));
                Assert.Equal("", form.dataGridView1.Rows[0].Cells["RefPriSysNo2"].Value);

                Analyze(form, "Walls");
                // With wall 500 left out, 101 is free again and the re-analysis gives it to 501;
                // the one message box counted is the earlier Accept's.
                Assert.Equal("501 235 101 101 AKA 001 101 102", Row(Rows(form).Single()));
                Assert.Single(boxes.Texts);
            }
        }

        [Fact]
        public void OverrideOfTheSystemClassWritesItIntoItsSourceParameter()
        {
            using (CodeUI form = OpenWindow(out Document doc))
            using (var boxes = new MessageBoxCloser())
            {
                Analyze(form, "Walls");
                Select(form, 501);
                MenuClick(form, "overrideRefPriSysClassToolStripMenuItem");
                // The override writes the system class into the UNIFORMAT_CODE parameter of type
                // 400 and marks the row's class locked.
                Assert.Equal("235", doc.GetElement(new ElementId(400)).get_Parameter(BuiltInParameter.UNIFORMAT_CODE).AsString());
                Assert.True(Rows(form).Single(r => r.Element.Id.IntegerValue == 501).ParameterStatus.RefPriSysClassLocked);

                Analyze(form, "Walls");
                // The re-analysis reads the written value back, and every wall row shows its
                // system class as locked.
                Assert.All(Rows(form), r => Assert.True(r.ParameterStatus.RefPriSysClassLocked));
                Assert.Empty(boxes.Texts);
            }
        }

        [Fact]
        public void AnElementExcludedByItsTfmParameterIsLeftOutAndItsCodesCleared()
        {
            using (CodeUI form = OpenWindow(out Document doc))
            using (var boxes = new MessageBoxCloser())
            {
                // Wall 502 carries a combined string before the analysis; Analyze alone leaves 502
                // out and empties that string, with no Accept needed.
                Assert.Equal("+=231.101-AB001", Value(doc, 502, RefString));
                Analyze(form, "Walls");
                Assert.Equal(new[] { 500, 501 }, Rows(form).Select(r => r.Element.Id.IntegerValue).OrderBy(i => i));
                Assert.Equal("", Value(doc, 502, RefString));
                Assert.Empty(boxes.Texts);
            }
        }

        [Fact]
        public void ResetsOfNumbersTheSettingsLeaveOut()
        {
            using (CodeUI form = OpenWindow(out Document doc))
            using (var boxes = new MessageBoxCloser())
            {
                var none = new ParameterData { Name = CodeTrackerUtils._None, Instance = true };
                // _None for three numbers takes them out of the Doors settings, and the column for
                // the second system number is hidden.
                SaveSettings(doc, "Doors", new CodeTrackerStorageEx
                {
                    IdRefPriSysNo2 = none,
                    IdRefCompOccNo = none,
                    IdRefCompTypeNo2 = none,
                    CategoryItem = new CategoryItem { Name = "Doors", SelectionId = (int)BuiltInCategory.OST_Doors }
                });
                Analyze(form, "Doors");
                Assert.Equal("Doors", form.lbSettingsName.Text);
                Assert.False(form.dataGridView1.Columns["RefPriSysNo2"].Visible);
                Select(form, 600);
                DataGridViewRow row = form.dataGridView1.SelectedRows[0];
                // Cells may hold more text after a space, so only the first word is compared.
                Assert.Equal(new[] { "244", "101", "BDA", "101" },
                    new[] { "RefPriSysClass", "RefPriSysNo1", "RefCompClass", "RefCompTypeNo1" }.Select(c => ((string)row.Cells[c].Value).Split(' ')[0]));
                // Resets are clicked for the numbers left out as well as those in use; none shows
                // a message box, and all five numbers end up empty.
                foreach (string item in new[] { "resetSysNo2", "resetCompOccNo", "resetCompNo2", "resetSysNo1", "resetCompNo1" })
                    MenuClick(form, item + "ToolStripMenuItem");
                CodeStructure door = Rows(form).Single(r => r.Element.Id.IntegerValue == 600);
                Assert.Equal("", door.RefPriSysNo1 + door.RefPriSysNo2 + door.RefCompOccNo + door.RefCompTypeNo1 + door.RefCompTypeNo2);
                Assert.Equal("", row.Cells["RefPriSysNo1"].Value);
                Assert.Empty(boxes.Texts);
            }
        }

        [Fact]
        public void CircuitSettingsTakeOnlyTheCircuitsOfTheirSystemType()
        {
            // The circuit settings name joins the class and its system type; circuit 11, of type
            // Data, is not taken.
            var doc = ModelFile.Parse("<Model>" +
                "<Element id='10' class='ElectricalSystem' category='OST_ElectricalCircuit' name='1' systemtype='PowerCircuit'/>" +
                "<Element id='11' class='ElectricalSystem' category='OST_ElectricalCircuit' name='2' systemtype='Data'/>" +
                "</Model>");
            using (CodeUI form = OpenWindow(doc))
            using (var boxes = new MessageBoxCloser())
            {
                Analyze(form, "ElectricalSystem.PowerCircuit");
                Assert.Equal("ElectricalSystem.PowerCircuit", form.lbSettingsName.Text);
                Assert.Equal(new[] { 10 }, Rows(form).Select(r => r.Element.Id.IntegerValue));
                Assert.Empty(boxes.Texts);
            }
        }

        [Fact]
        public void ACurtainPanelOfATransparentMaterialIsGlazed()
        {
            var doc = ModelFile.Parse("<Model>" +
                "<Element id='300' class='Material' category='OST_Materials' name='Glass' transparency='90'/>" +
                "<Element id='301' class='Material' category='OST_Materials' name='Aluminium' transparency='0'/>" +
                "<Element id='400' class='PanelType' category='OST_CurtainWallPanels' name='Panel' family='System Panel'/>" +
                "<Element id='500' class='Panel' category='OST_CurtainWallPanels' name='Panel' type='400' materials='300'/>" +
                "<Element id='501' class='Panel' category='OST_CurtainWallPanels' name='Panel' type='400' materials='301'/>" +
                "</Model>");
            using (CodeUI form = OpenWindow(doc))
            using (var boxes = new MessageBoxCloser())
            {
                // Curtain panels get their own record before Analyze; the panel whose material has
                // transparency 90 gets BVB and the one at 0 gets BFA.
                SaveSettings(doc, "Curtain Panels", new CodeTrackerStorageEx
                {
                    CategoryItem = new CategoryItem { Name = "Curtain Panels", SelectionId = (int)BuiltInCategory.OST_CurtainWallPanels }
                });
                Analyze(form, "Curtain Panels");
                Assert.Equal(new[] { "500 BVB", "501 BFA" },
                    Rows(form).Select(r => r.Element.Id.IntegerValue + " " + r.RefCompClass).OrderBy(r => r));
                Assert.Empty(boxes.Texts);
            }
        }

        [Fact]
        public void SystemNumber2IsReadFromItsParameterWhateverTheLengthOfNumber1()
        {
            // Door 600 holds a five-character first system number and 07 in the second, both bound
            // as instance parameters of the door category.
            var doc = ModelFile.Parse("<Model>" +
                "<Element id='401' class='FamilySymbol' category='OST_Doors' name='D' family='Single-Flush'><Parameter bip='FUNCTION_PARAM' storage='Integer'>0</Parameter></Element>" +
                "<Element id='600' class='FamilyInstance' category='OST_Doors' name='D' type='401'>" +
                "<Parameter guid='5a0c2a6e-0b4e-4a8e-9d55-1f0c3d6b7a01' name='SysNo1' storage='String'>12345</Parameter>" +
                "<Parameter guid='5a0c2a6e-0b4e-4a8e-9d55-1f0c3d6b7a02' name='SysNo2' storage='String'>07</Parameter></Element>" +
                "<Element id='700' class='SharedParameterElement' name='SysNo1' guid='5a0c2a6e-0b4e-4a8e-9d55-1f0c3d6b7a01' spec='autodesk.spec:spec.string-2.0.0'/>" +
                "<Element id='701' class='SharedParameterElement' name='SysNo2' guid='5a0c2a6e-0b4e-4a8e-9d55-1f0c3d6b7a02' spec='autodesk.spec:spec.string-2.0.0'/>" +
                "<Binding parameter='700' kind='Instance'><Category>OST_Doors</Category></Binding>" +
                "<Binding parameter='701' kind='Instance'><Category>OST_Doors</Category></Binding>" +
                "</Model>");
            using (CodeUI form = OpenWindow(doc))
            using (var boxes = new MessageBoxCloser())
            {
                SaveSettings(doc, "Doors", new CodeTrackerStorageEx
                {
                    IdRefPriSysNo1 = new ParameterData { Name = "SysNo1", ParameterKey = "5a0c2a6e-0b4e-4a8e-9d55-1f0c3d6b7a01", Instance = true },
                    IdRefPriSysNo2 = new ParameterData { Name = "SysNo2", ParameterKey = "5a0c2a6e-0b4e-4a8e-9d55-1f0c3d6b7a02", Instance = true },
                    CategoryItem = new CategoryItem { Name = "Doors", SelectionId = (int)BuiltInCategory.OST_Doors }
                });
                Analyze(form, "Doors");
                var door = Rows(form).Single();
                // The second number is taken as the parameter holds it, leading zero kept, and
                // marked locked, whatever the length of the first.
                Assert.Equal("07", door.RefPriSysNo2);
                Assert.True(door.ParameterStatus.RefPriSysNo2Locked);
                Assert.Empty(boxes.Texts);
            }
        }

        [Fact]
        public void AThinDirectShapeWallGetsTheThinLabelOfItsSide()
        {
            // Two DirectShape walls of width 0.1: the one without IsExternal gets 246, the one
            // with IsExternal 1 gets 235.
            var doc = ModelFile.Parse("<Model>" +
                "<Element id='500' class='DirectShape' category='OST_Walls' name='Inner'><Parameter name='Width' storage='Double'>0.1</Parameter></Element>" +
                "<Element id='501' class='DirectShape' category='OST_Walls' name='Outer'><Parameter name='Width' storage='Double'>0.1</Parameter>" +
                "<Parameter name='IsExternal(Pset_WallCommon)' storage='Integer'>1</Parameter></Element>" +
                "</Model>");
            using (CodeUI form = OpenWindow(doc))
            using (var boxes = new MessageBoxCloser())
            {
                Analyze(form, "Walls");
                Assert.Equal(new[] { "500 246", "501 235" },
                    Rows(form).Select(r => r.Element.Id.IntegerValue + " " + r.RefPriSysClass).OrderBy(r => r));
                Assert.Empty(boxes.Texts);
            }
        }

        [Fact]
        public void ACircuitWithoutAPanelKeepsItsNumberFromItsParameter()
        {
            // Circuit 10 has no panel in the model; its second system number 12 comes from the
            // parameter the settings point to.
            var doc = ModelFile.Parse("<Model>" +
                "<Element id='10' class='ElectricalSystem' category='OST_ElectricalCircuit' name='1' systemtype='PowerCircuit'>" +
                "<Parameter guid='5a0c2a6e-0b4e-4a8e-9d55-1f0c3d6b7a02' name='SysNo2' storage='String'>12</Parameter></Element>" +
                "<Element id='701' class='SharedParameterElement' name='SysNo2' guid='5a0c2a6e-0b4e-4a8e-9d55-1f0c3d6b7a02' spec='autodesk.spec:spec.string-2.0.0'/>" +
                "<Binding parameter='701' kind='Instance'><Category>OST_ElectricalCircuit</Category></Binding>" +
                "</Model>");
            using (CodeUI form = OpenWindow(doc))
            using (var boxes = new MessageBoxCloser())
            {
                SaveSettings(doc, "ElectricalSystem.PowerCircuit", new CodeTrackerStorageEx
                {
                    IdRefPriSysNo2 = new ParameterData { Name = "SysNo2", ParameterKey = "5a0c2a6e-0b4e-4a8e-9d55-1f0c3d6b7a02", Instance = true },
                    CategoryItem = new CategoryItem { Name = "ElectricalSystem.PowerCircuit", SelectionId = (int)BuiltInCategory.OST_ElectricalCircuit }
                });
                Analyze(form, "ElectricalSystem.PowerCircuit");
                Assert.Equal("12", Rows(form).Single().RefPriSysNo2);
                Assert.Empty(boxes.Texts);
            }
        }
    }
}
