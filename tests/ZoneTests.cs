using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using CodeTracker;
using CommonUtils;
using Xunit;

namespace Tests
{
    // The "Zone" command's dialog: OK copies each room's name into the "Zone" parameter of the chairs inside the room.
    public class ZoneTests
    {
        /// <summary>
        /// Element ids of the chairs; HighChair is used only by the height test.
        /// </summary>
        private const int Chair1 = 200, Chair2 = 201, Outside = 202, HighChair = 203;

        // Two rooms on level 1 (Kitchen x 0..10, Bath x 10..20; 8 ft high, "Use Zone-Height" 20 ft; level 2 at 12 ft) and
        // the view filters "Rooms" and "Furniture".
        private const string Rooms = @"
  <Element id='10' class='Level' category='OST_Levels' name='Level 1' elevation='0' />
  <Element id='11' class='Level' category='OST_Levels' name='Level 2' elevation='12' />
  <Element id='100' class='Room' category='OST_Rooms' name='Kitchen' level='10'>
    <Parameter bip='ROOM_NAME' storage='String'>Kitchen</Parameter>
    <Parameter bip='ROOM_NUMBER' storage='String'>1</Parameter>
    <Parameter name='Use Zone-Height' storage='Double' spec='autodesk.spec.aec:length-2.0.0'>20</Parameter>
    <Boundary height='8'><Loop><Line start='0,0,0' end='10,0,0' /><Line start='10,0,0' end='10,10,0' /><Line start='10,10,0' end='0,10,0' /><Line start='0,10,0' end='0,0,0' /></Loop></Boundary>
  </Element>
  <Element id='101' class='Room' category='OST_Rooms' name='Bath' level='10'>
    <Parameter bip='ROOM_NAME' storage='String'>Bath</Parameter>
    <Parameter bip='ROOM_NUMBER' storage='String'>2</Parameter>
    <Parameter name='Use Zone-Height' storage='Double' spec='autodesk.spec.aec:length-2.0.0'>20</Parameter>
    <Boundary height='8'><Loop><Line start='10,0,0' end='20,0,0' /><Line start='20,0,0' end='20,10,0' /><Line start='20,10,0' end='10,10,0' /><Line start='10,10,0' end='10,0,0' /></Loop></Boundary>
  </Element>";

        /// <summary>
        /// Filter 300 takes rooms that have a number and filter 301 takes furniture with a mark;
        /// parameter 30 "Zone" is bound to furniture instances. The doubled braces produce the
        /// literal name {3D}.
        /// </summary>
        private static string Model(string rooms, string chairs, string more = "") => $@"<Model title='Zones'>
  <Element id='20' class='View3D' name='{{3D}}' />
  <Element id='30' class='ParameterElement' name='Zone' spec='autodesk.spec:spec.string-2.0.0' />
  <Element id='40' class='Family' name='Chair' />
  <Element id='41' class='FamilySymbol' category='OST_Furniture' name='Chair' family='Chair' />
  <Element id='300' class='ParameterFilterElement' name='Rooms'><Category>OST_Rooms</Category><Rule parameter='ROOM_NUMBER' evaluator='HasValue' /></Element>
  <Element id='301' class='ParameterFilterElement' name='Furniture'><Category>OST_Furniture</Category><Rule parameter='ALL_MODEL_MARK' evaluator='HasValue' /></Element>
  {rooms}{chairs}{more}
  <Binding parameter='30' kind='Instance'><Category>OST_Furniture</Category></Binding>
</Model>";

        /// <summary>
        /// The box reaches 1 ft either side of the point in x and z and spans y 4..6. A chair at x
        /// 5 has the box 4..6, which lies wholly inside the Kitchen (x 0..10). The Zone parameter
        /// is written only when a zone is given.
        /// </summary>
        private static string Chair(int id, double x, double z, string zone = null) => $@"
  <Element id='{id}' class='FamilyInstance' category='OST_Furniture' name='Chair' type='41' level='10'>
    <Parameter bip='ALL_MODEL_MARK' storage='String'>C{id}</Parameter>{(zone == null ? "" : $"<Parameter name='Zone' storage='String'>{zone}</Parameter>")}
    <BoundingBox min='{x - 1},4,{z - 1}' max='{x + 1},6,{z + 1}' />
    <Location point='{x},5,{z}' />
  </Element>";

        // Chairs at x 5 (Kitchen), 15 (Bath) and 30 (in no room; it holds an old zone), shifted by dx.
        private static string Chairs(double dx = 0) => Chair(Chair1, dx + 5, 1) + Chair(Chair2, dx + 15, 1) + Chair(Outside, dx + 30, 1, "old");

        [Fact]
        public void OkWritesEachRoomsNameOntoTheChairsInsideItAndResetsTheOneOutside()
        {
            Document doc = ModelFile.Parse(Model(Rooms, Chairs()));
            // ActualHeight uses the rooms' own 8 ft height; the chairs sit at z 1, inside it.
            Choose(doc, ZoneHeight.ActualHeight);

            List<string> report = PressOk(doc);

            Assert.Equal("Kitchen", Zone(doc, Chair1));
            Assert.Equal("Bath", Zone(doc, Chair2));
            // The chair outside every room loses its old "old" zone and is not left as it was.
            Assert.Equal(string.Empty, Zone(doc, Outside));
            // The report's rows are counts followed by resource texts; the 2 and the 1 match the
            // two chairs inside rooms and the one outside.
            Assert.Equal(new[] { "2" + ResourceStrings.LookupString(110902), "1" + ResourceStrings.LookupString(110848) }, report);
        }

        [Fact]
        public void TheRoomsComeFromTheLinkedModelWhereTheLinkPlacesThem()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ZoneTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The linked model holds only the rooms; the host holds only the chairs.
                File.WriteAllText(Path.Combine(folder, "Rooms.rvt.xml"), Model(Rooms, string.Empty));
                string host = Path.Combine(folder, "Host.rvt.xml");
                // The chairs are moved 100 ft in x and the link origin is 100,0,0, so the chair at
                // x 105 falls in the Kitchen only if the link's placement is applied to the rooms.
                File.WriteAllText(host, Model(string.Empty, Chairs(100),
                    "<Element id='49' class='RevitLinkType' name='Rooms.rvt.xml' />" +
                    "<Element id='50' class='RevitLinkInstance' name='Rooms.rvt.xml' type='49' link='Rooms.rvt.xml' origin='100,0,0' />"));
                Document doc = ModelFile.Open(host);
                Choose(doc, ZoneHeight.ActualHeight);

                // Index 1 chooses the linked model as the source of the rooms.
                PressOk(doc, dialog => Get<ComboBox>(dialog, "linkFileInstanceX").SelectedIndex = 1);

                Assert.Equal("Kitchen", Zone(doc, Chair1));
                Assert.Equal("Bath", Zone(doc, Chair2));
                Assert.Equal(string.Empty, Zone(doc, Outside));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // A zone filter that cannot be carried over to the linked model takes no room there, not every room: a rule that
        // is not carried over (has a value, on a shared parameter only the Kitchen holds), or a filter that is no logical
        // filter (room name equals Kitchen).
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AZoneFilterThatCannotBeCarriedOverToTheLinkTakesNoRoom(bool withoutLogicalFilter)
        {
            // Both models define this shared parameter with the same GUID.
            const string Code = "<Element id='32' class='SharedParameterElement' name='Zone Code' guid='5d0c1a43-7f2e-4b8a-9c61-2e4f8a3b7d10' spec='autodesk.spec:spec.string-2.0.0' />";
            string folder = Path.Combine(Path.GetTempPath(), "ZoneTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Only the Kitchen gets a value ("K") for the shared parameter.
                string rooms = Rooms.Replace("<Parameter bip='ROOM_NAME' storage='String'>Kitchen</Parameter>",
                    "<Parameter bip='ROOM_NAME' storage='String'>Kitchen</Parameter><Parameter guid='5d0c1a43-7f2e-4b8a-9c61-2e4f8a3b7d10' storage='String'>K</Parameter>");
                File.WriteAllText(Path.Combine(folder, "Rooms.rvt.xml"), Model(rooms, string.Empty, Code));
                string host = Path.Combine(folder, "Host.rvt.xml");
                File.WriteAllText(host, Model(string.Empty, Chairs(100), Code +
                    "<Element id='49' class='RevitLinkType' name='Rooms.rvt.xml' />" +
                    "<Element id='50' class='RevitLinkInstance' name='Rooms.rvt.xml' type='49' link='Rooms.rvt.xml' origin='100,0,0' />")
                    .Replace("<Rule parameter='ROOM_NUMBER' evaluator='HasValue' />", "<Rule parameter='32' evaluator='HasValue' />"));
                Document doc = ModelFile.Open(host);
                Choose(doc, ZoneHeight.ActualHeight);
                // Replaces the filter with a single parameter rule on the room name, which is no
                // logical filter.
                if (withoutLogicalFilter)
                {
                    using (var transaction = new Transaction(doc, "Filter"))
                    {
                        transaction.Start();
                        ((ParameterFilterElement)doc.GetElement(new ElementId(300))).SetElementFilter(new ElementParameterFilter(
                            new FilterStringRule(new ParameterValueProvider(new ElementId(BuiltInParameter.ROOM_NAME)), new FilterStringEquals(), "Kitchen")));
                        transaction.Commit();
                    }
                }

                PressOk(doc, dialog => Get<ComboBox>(dialog, "linkFileInstanceX").SelectedIndex = 1);

                // A filter that cannot be carried over must take no room at all; taking every room
                // would give this Bath chair "Bath".
                Assert.Equal(string.Empty, Zone(doc, Chair2));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // A filter made with categories only has no element filter (Revit gives null): its zones are all rooms.
        [Fact]
        public void AZoneFilterWithoutRulesTakesEveryRoom()
        {
            // With its rule removed, filter 300 has categories only.
            Document doc = ModelFile.Parse(Model(Rooms, Chairs()).Replace("<Rule parameter='ROOM_NUMBER' evaluator='HasValue' />", string.Empty));
            Choose(doc, ZoneHeight.ActualHeight);

            PressOk(doc);

            Assert.Equal("Kitchen", Zone(doc, Chair1));
            Assert.Equal("Bath", Zone(doc, Chair2));
        }

        // An exterior wall along the Kitchen's north side, its inner face on the room's boundary: the wall belongs to the
        // room on its inner side, though its centre line lies outside the room.
        [Fact]
        public void AnExteriorWallTakesTheRoomOnItsInnerSide()
        {
            const int ExteriorWall = 204;
            // The wall is 0.6 ft thick with its centre line at y 10.3, so its inner face lies at y
            // 10, on the Kitchen's north boundary, and its box spans y 10..10.6.
            string wall = @"
  <Element id='42' class='WallType' category='OST_Walls' name='Exterior - 180mm' family='Basic Wall'>
    <Parameter bip='FUNCTION_PARAM' storage='Integer'>1</Parameter>
    <Parameter bip='WALL_ATTR_WIDTH_PARAM' storage='Double'>0.6</Parameter>
  </Element>
  <Element id='204' class='Wall' category='OST_Walls' name='Exterior - 180mm' type='42' level='10'>
    <Parameter bip='ALL_MODEL_MARK' storage='String'>W204</Parameter>
    <BoundingBox min='0,10,0' max='10,10.6,8' />
    <Location><Line start='0,10.3,0' end='10,10.3,0' /></Location>
  </Element>";
            // This replace hits both filter 301 and the binding, so the wall is taken by the
            // element filter and also gets the Zone parameter.
            Document doc = ModelFile.Parse(Model(Rooms, Chairs(), wall)
                .Replace("<Category>OST_Furniture</Category>", "<Category>OST_Furniture</Category><Category>OST_Walls</Category>"));
            Choose(doc, ZoneHeight.ActualHeight);

            PressOk(doc);

            Assert.Equal("Kitchen", Zone(doc, ExteriorWall));
        }

        // A chair 10 ft up in the Bath is above the room (8 ft) but below level 2 (12 ft); one 15 ft up in the Kitchen is
        // below only the rooms' "Use Zone-Height" (20 ft).
        [Theory]
        [InlineData(ZoneHeight.ActualHeight, "", "")]
        [InlineData(ZoneHeight.NextBuildingStorey, "Bath", "")]
        [InlineData(ZoneHeight.HeightParameter, "Bath", "Kitchen")]
        public void TheHeightModeDecidesHowHighAZoneReaches(ZoneHeight height, string at10Feet, string at15Feet)
        {
            // Chair2 sits at z 10 in the Bath and HighChair at z 15 in the Kitchen; Chair1 at z 1
            // is inside in every mode.
            Document doc = ModelFile.Parse(Model(Rooms, Chair(Chair1, 5, 1) + Chair(Chair2, 15, 10) + Chair(HighChair, 5, 15)));
            Choose(doc, ZoneHeight.ActualHeight);

            // The dialog's height choice overrides the ActualHeight stored by Choose.
            PressOk(doc, dialog => Get<ComboBox>(dialog, "zoneHeightCombo").SelectedItem = height);

            Assert.Equal("Kitchen", Zone(doc, Chair1));
            Assert.Equal(at10Feet, Zone(doc, Chair2));
            Assert.Equal(at15Feet, Zone(doc, HighChair));
        }

        // A new model: choosing the zone filter offers its parameters in the first row of the zones' grid.
        [Fact]
        public void ChoosingTheZoneFilterOffersItsParametersInTheFirstRow()
        {
            Document doc = ModelFile.Parse(Model(Rooms, Chairs()));
            // Choose is not called, so nothing is stored yet.
            using (var dialog = new RefCompLocHorDialog(Session.Activate(doc).Application))
            {
                dialog.Show();
                var zones = Get<ComboBox>(dialog, "refZoneComboX");
                zones.SelectedIndex = zones.FindStringExact("Rooms");
                var grid = Get<DataGridView>(dialog, "compParametersDataGrid");
                // Editing the first cell of row 0 opens the combo box whose items are checked
                // below.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                grid.BeginEdit(false);

                Assert.Contains("Room Name", ((ComboBox)grid.EditingControl).Items.Cast<object>().Select(i => i.ToString()));
                dialog.Close();
            }
        }

        // A zone parameter chosen before that the zone filter no longer offers shows as none in its row, and a change of the
        // zone height saves the zone parameters without it, not with the first one in its place.
        [Fact]
        public void AStoredZoneParameterNoLongerOfferedShowsAsNone()
        {
            Document doc = ModelFile.Parse(Model(Rooms, Chairs()));
            Choose(doc, ZoneHeight.ActualHeight);
            var filter = (ParameterFilterElement)doc.GetElement(new ElementId(300));
            using (var transaction = new Transaction(doc, "Gone"))
            {
                transaction.Start();
                var zones = RefComplexStorageEx.GetFilterSettings(doc, filter);
                // Id 99999 is a parameter the filter does not offer.
                zones.Parameters.Add(new ParameterItem(99999, "Gone"));
                RefComplexStorageEx.SetFilterSettings(zones, doc, filter);
                transaction.Commit();
            }

            using (var dialog = new RefCompLocHorDialog(Session.Activate(doc).Application))
            {
                dialog.Show();
                // Changing the height saves the zone parameters.
                Get<ComboBox>(dialog, "zoneHeightCombo").SelectedItem = ZoneHeight.HeightParameter;
                dialog.Close();
            }

            // The unknown parameter is dropped, and no other parameter takes its place.
            Assert.Equal(new[] { "Room Name" }, RefComplexStorageEx.GetFilterSettings(doc, filter).Parameters.Select(p => p.Name));
        }

        // What the user chose before: the zones of the filter "Rooms" pass on their name, the elements of the filter
        // "Furniture" take it in "Zone".
        private static void Choose(Document doc, ZoneHeight height)
        {
            using (var transaction = new Transaction(doc, "Choose"))
            {
                transaction.Start();
                // Filter 300 gives the zones and 301 the elements; the UI settings name both so
                // that the dialog opens with them chosen.
                var zones = new RefComplexStorageEx { ZoneFilter = 300, SpatialHeight = height };
                zones.Parameters.Add(new ParameterItem((int)BuiltInParameter.ROOM_NAME, "Room Name"));
                RefComplexStorageEx.SetFilterSettings(zones, doc, (ParameterFilterElement)doc.GetElement(new ElementId(300)));
                var elements = new RefComplexStorageEx { ElementFilter = 301 };
                elements.Parameters.Add(new ParameterItem(30, "Zone"));
                RefComplexStorageEx.SetFilterSettings(elements, doc, (ParameterFilterElement)doc.GetElement(new ElementId(301)));
                RefComplexStorageEx.SetUISettings(new RefComplexStorageEx { ZoneFilter = 300, ElementFilter = 301 }, doc);
                transaction.Commit();
            }
        }

        // Opens the dialog, lets the test set its controls, presses OK and closes the report it shows; returns the
        // report's rows.
        private static List<string> PressOk(Document doc, Action<RefCompLocHorDialog> set = null)
        {
            var rows = new List<string>();
            using (var dialog = new RefCompLocHorDialog(Session.Activate(doc).Application))
            using (var timer = new Timer { Interval = 50 })
            {
                dialog.Show();
                set?.Invoke(dialog);
                // Every 50 ms, any report that is open is read and closed, so a report shown
                // during the OK click needs no user input.
                timer.Tick += (s, e) =>
                {
                    // ToList copies the list first, because closing a form changes OpenForms while
                    // the loop runs.
                    foreach (Report report in Application.OpenForms.OfType<Report>().ToList())
                    {
                        // Reads a private field by its name; renaming the field breaks this line.
                        var grid = (DataGridView)typeof(Report).GetField("dgv_reportError", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(report);
                        // The data source must hold ValueHolder<string> items, or Cast throws.
                        rows.AddRange(((IEnumerable)grid.DataSource).Cast<ValueHolder<string>>().Select(v => v.Value));
                        report.Close();
                    }
                };
                timer.Start();
                Get<Button>(dialog, "okButton").PerformClick();
                dialog.Close();
            }
            return rows;
        }

        /// <summary>
        /// Reads a private dialog field by name; an unknown name leaves GetField null and throws
        /// here.
        /// </summary>
        private static T Get<T>(RefCompLocHorDialog dialog, string field) =>
            (T)typeof(RefCompLocHorDialog).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);

        /// <summary>
        /// A missing parameter and an empty value both read as empty, so a cleared zone and no zone
        /// compare alike.
        /// </summary>
        private static string Zone(Document doc, int id) =>
            doc.GetElement(new ElementId(id)).LookupParameter("Zone")?.AsString() ?? string.Empty;
    }
}
