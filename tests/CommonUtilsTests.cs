/*
 * Tests the shared utility library against documents built from XML. It covers extensible-storage
 * map keys, writing and reading shared parameter values, the shared parameter file, geometry
 * helpers, the error report form, and a serializer round trip for the string compacting
 * collection. Model() supplies a workshared document in which wall 10 carries one parameter of
 * each storage type and wall 11 is owned by another user. Writes happen inside a started
 * transaction, and values are checked after the commit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using CommonUtils;
using Teldavex.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Payload type; its single property is what the storage tests write and read back under each
    /// map key.
    /// </summary>
    public class StoredSetting
    {
        public string Value { get; set; }
    }

    public class CommonUtilsTests
    {
        /// <summary>
        /// Guid of the shared Code parameter on both walls of Model().
        /// </summary>
        private const string SharedGuid = "1c2d3e4f-0000-4000-8000-00000000000a";

        // A workshared model: element 10 has a parameter of each storage type, element 11 is owned by another user.
        private static Document Model()
        {
            return ModelFile.Parse(
                "<Model workshared='true'>" +
                "<Element id='10' class='Wall' category='OST_Walls' name='W'>" +
                "<Parameter guid='" + SharedGuid + "' name='Code' storage='String'>old</Parameter>" +
                "<Parameter name='Count' storage='Integer'>1</Parameter>" +
                "<Parameter name='Length' storage='Double'>1.5</Parameter>" +
                "<Parameter name='Ref' storage='ElementId'>-1</Parameter>" +
                "</Element>" +
                "<Element id='11' class='Wall' category='OST_Walls' name='Taken' owner='someone else'>" +
                "<Parameter guid='" + SharedGuid + "' name='Code' storage='String'>old</Parameter>" +
                "</Element>" +
                "</Model>");
        }

        [Fact]
        public void StorageUtilWritesReadsAndDeletesMapKeys()
        {
            // An empty model, so any storage found afterwards comes from this test.
            var doc = ModelFile.Parse("<Model/>");
            var guid = "b1a1c0de-5e77-4a11-9000-000000000001";
            using (var t = new Transaction(doc, "settings"))
            {
                t.Start();
                // Each call stores one object under key A or B, and writing A a second time
                // replaces its value rather than adding a key.
                Assert.True(StorageUtil.WriteMapFieldToStorage("TestSettings", guid, "TestProfile", "A", new StoredSetting { Value = "first" }, doc));
                Assert.True(StorageUtil.WriteMapFieldToStorage("TestSettings", guid, "TestProfile", "B", new StoredSetting { Value = "second" }, doc));
                Assert.True(StorageUtil.WriteMapFieldToStorage("TestSettings", guid, "TestProfile", "A", new StoredSetting { Value = "changed" }, doc));

                Assert.Equal("changed", StorageUtil.ReadDataFromDataMapStringStorage_<StoredSetting>("TestSettings", guid, "TestProfile", "A", doc, false).Value);
                // The untyped read returns the whole map, which holds two keys after the three
                // writes.
                Assert.Equal(new[] { "A", "B" }, StorageUtil.ReadDataFromDataMapStringStorage_("TestSettings", guid, "TestProfile", doc, false).Keys.OrderBy(k => k));

                // Deleting a key returns true once; deleting the same key again returns false.
                Assert.True(StorageUtil.DeleteDataMapFieldKey(doc, guid, "TestProfile", "A"));
                Assert.False(StorageUtil.DeleteDataMapFieldKey(doc, guid, "TestProfile", "A"));
                t.Commit();
            }

            // After the commit, key A reads as null and B keeps its value.
            Assert.Null(StorageUtil.ReadDataFromDataMapStringStorage_<StoredSetting>("TestSettings", guid, "TestProfile", "A", doc, false));
            Assert.Equal("second", StorageUtil.ReadDataFromDataMapStringStorage_<StoredSetting>("TestSettings", guid, "TestProfile", "B", doc, false).Value);
            // All of these writes share a single DataStorage element.
            Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.ExtensibleStorage.DataStorage)));
        }

        [Fact]
        public void SharedParameterFactorySetsAndReadsEachStorageType()
        {
            var doc = Model();
            var wall = doc.GetElement(new ElementId(10));
            using (var t = new Transaction(doc, "values"))
            {
                t.Start();
                // The string setter finds its parameter by guid, while the other setters take the
                // Parameter itself.
                Assert.True(SharedParameterFactory.SetStringParameter("new", wall, new Guid(SharedGuid)));
                Assert.True(SharedParameterFactory.SetIntParameter(7, wall.LookupParameter("Count")));
                Assert.True(SharedParameterFactory.SetDoubleParameter(2.25, wall.LookupParameter("Length")));
                Assert.True(SharedParameterFactory.SetElementIdParameter(new ElementId(11), wall.LookupParameter("Ref")));
                // Writing an integer into the Double parameter Length returns false.
                Assert.False(SharedParameterFactory.SetIntParameter(7, wall.LookupParameter("Length")));
                t.Commit();
            }

            Assert.Equal("new", SharedParameterFactory.GetStringParameter(wall, new Guid(SharedGuid)));
            Assert.Equal(7, wall.LookupParameter("Count").AsInteger());
            Assert.Equal(2.25, wall.LookupParameter("Length").AsDouble());
            Assert.Equal(11, wall.LookupParameter("Ref").AsElementId().IntegerValue);
            // GetStringValueSafe reads the same guid parameter through an extension method.
            Assert.True(wall.GetStringValueSafe(new Guid(SharedGuid), out var code));
            Assert.Equal("new", code);
        }

        [Fact]
        public void SharedParameterFactoryRefusesAnElementOwnedByAnotherUser()
        {
            var doc = Model();
            var taken = doc.GetElement(new ElementId(11));
            using (var t = new Transaction(doc, "values"))
            {
                t.Start();
                // Element 11 is owned by someone else, so it is reported unavailable and the
                // message contains the owner's name.
                Assert.False(SharedParameterFactory.ElementIsAvailable(taken, out var message));
                Assert.Contains("someone else", message);
                // The string setter also refuses this element, and the old value is still there
                // after the commit.
                Assert.False(SharedParameterFactory.SetStringParameter("new", taken, new Guid(SharedGuid)));
                t.Commit();
            }

            Assert.Equal("old", SharedParameterFactory.GetStringParameter(taken, new Guid(SharedGuid)));
        }

        [Fact]
        public void CreateParameterFileWritesEveryParameterIntoTheSharedParameterFile()
        {
            // The application starts with a different shared parameter file set.
            var app = new Application { SharedParametersFilename = "original.txt" };
            var file = Path.Combine(Path.GetTempPath(), "CommonUtilsTests_" + Guid.NewGuid() + ".txt");
            try
            {
                var factory = new ParameterFactory();
                // The call writes the new file and then restores the application's original file
                // name.
                Assert.True(factory.CreateParameterFile(app, file));
                Assert.Equal("original.txt", app.SharedParametersFilename);

                app.SharedParametersFilename = file;
                // Reopens the written file through the application and reads the definitions of
                // one group.
                var definitions = app.OpenSharedParameterFile().Groups[StringLookup.LookupString(24409)].Definitions.Cast<ExternalDefinition>().ToList();
                // Each entry of DRARELIO_GUIDs must appear exactly once by name, with its guid and
                // the text data type.
                foreach (var p in factory.DRARELIO_GUIDs())
                {
                    var definition = definitions.Single(d => d.Name == p.Key);
                    Assert.Equal(p.Value, definition.GUID);
                    Assert.Equal(SpecTypeId.String.Text, definition.GetDataType());
                }
                // The file holds more definitions than that map alone.
                Assert.True(definitions.Count > factory.DRARELIO_GUIDs().Count);
            }
            finally
            {
                // The temp file name includes a new guid, so only this test's file is deleted.
                File.Delete(file);
            }
        }

        [Fact]
        public void ScopeBoxFootprintIsTheClosedLoopOfItsBottomEdges()
        {
            // A scope box whose bounding box runs from (0,0,3) to (10,20,8).
            var doc = ModelFile.Parse("<Model><Element id='20' class='Element' category='OST_VolumeOfInterest' name='Zone A'>" +
                "<BoundingBox min='0,0,3' max='10,20,8' /></Element></Model>");
            CurveLoop footprint = null;
            Assert.True(BoundingBoxUtil.GetScopeBoxFootprint(doc.GetElement(new ElementId(20)), out footprint));

            Assert.False(footprint.IsOpen());
            var points = footprint.ToPoints().ToList();
            // The footprint is the bottom rectangle: four corners, all at the minimum Z of 3,
            // centred at (5,10,3).
            Assert.Equal(4, points.Count);
            Assert.All(points, p => Assert.Equal(3.0, p.Z));
            Assert.Equal(new XYZ(5, 10, 3).ToString(), footprint.Center().ToString());
        }

        [Fact]
        public void CurveLoopUtilJoinsAnArcThatEndsWithinTheToleranceOfTheLoop()
        {
            // Three lines form three sides of a square. The arc starts 0.002 above (10,10,0),
            // where the second line ends, and closes the loop back to (0,10,0).
            var curves = new List<Curve>
            {
                Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0)),
                Line.CreateBound(new XYZ(10, 0, 0), new XYZ(10, 10, 0)),
                Arc.Create(new XYZ(10, 10.002, 0), new XYZ(0, 10, 0), new XYZ(5, 12.001, 0)),
                Line.CreateBound(new XYZ(0, 10, 0), new XYZ(0, 0, 0)),
            };

            var loops = new CurveLoopUtil().CreateCurveloops(ModelFile.Parse("<Model/>"), curves, true);

            // The result is one loop whose arc starts exactly at (10,10,0) and still passes within
            // 0.01 of (5,12,0) at its middle.
            var arc = loops.Single().OfType<Arc>().Single();
            Assert.True(arc.GetEndPoint(0).IsAlmostEqualTo(new XYZ(10, 10, 0)));
            Assert.True(arc.Evaluate(0.5, true).DistanceTo(new XYZ(5, 12, 0)) < 0.01);
        }

        [Fact]
        public void SolidUtilitiesMakeASphereInAModelWithoutItsGraphicsStyle()
        {
            var doc = ModelFile.Parse("<Model/>");
            using (var t = new Transaction(doc, "sphere"))
            {
                t.Start();
                // A sphere is still created in a model that lacks the sphere's graphics style.
                Assert.NotNull(SolidUtilities.CreateSphere(doc, new XYZ(1, 2, 3), 0.5));
                t.Commit();
            }
        }

        [Fact]
        public void StringCompacterCollectionRoundTripsMoreStringsThanAUShortCounts()
        {
            // Add looks each new string up in the ones before it: the 65,536 distinct strings go into its list directly.
            var strings = new StringCompacterCollection();
            // Fills the private list field with the strings 0 to 65535: 65,536 entries, one more
            // than ushort.MaxValue of 65,535.
            typeof(StringCompacterCollection).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(strings, Enumerable.Range(0, ushort.MaxValue + 1).Select(i => i.ToString()).ToList());

            var stream = new MemoryStream();
            Assert.True(strings.Serialize(new SimpleObjectSerializer(stream)));
            stream.Position = 0;
            var read = new StringCompacterCollection();
            Assert.True(read.Deserialize(new SimpleObjectDeserializer(stream)));

            // All 65,536 strings come back, and index 65535 reads its own number.
            Assert.Equal(ushort.MaxValue + 1, read.Count);
            Assert.Equal(ushort.MaxValue.ToString(), read[ushort.MaxValue]);
        }

        [Fact]
        public void ReportListsOneRowPerError()
        {
            // The form shows one grid row per error, with the message in the first cell.
            using (var report = new Report(new List<string> { "first error", "second error" }))
            {
                var grid = report.Controls.OfType<DataGridView>().Single();
                Assert.Equal(new[] { "first error", "second error" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
            }
        }

        [Fact]
        public void StringCompacterCollectionRoundTrips()
        {
            var strings = new StringCompacterCollection();
            // Add returns the string's index. A new string gets the next index, a repeated string
            // gets its first index back, and the empty string is stored like any other.
            Assert.Equal(0, strings.Add("Wall 200mm"));
            Assert.Equal(1, strings.Add("Door: 0915 x 2134"));
            Assert.Equal(0, strings.Add("Wall 200mm"));
            Assert.Equal(2, strings.Add(""));

            var stream = new MemoryStream();
            Assert.True(strings.Serialize(new SimpleObjectSerializer(stream)));
            stream.Position = 0;
            var read = new StringCompacterCollection();
            Assert.True(read.Deserialize(new SimpleObjectDeserializer(stream)));

            // The round trip keeps the three distinct strings in insertion order.
            Assert.Equal(3, read.Count);
            Assert.Equal(new[] { "Wall 200mm", "Door: 0915 x 2134", "" }, Enumerable.Range(0, read.Count).Select(i => read[i]));
        }
    }
}
