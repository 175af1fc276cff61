/*
 * Answers element queries against a Revit document: it counts elements passing a parameter filter
 * per category and shows them in a report, collects placed rooms, areas and spaces, and builds
 * ZoneData for each zone. GetZoneData is the main path. For each zone it gets a boundary loop,
 * offsets and transforms it, and derives a height by the chosen ZoneHeight mode.
 * GetCurveLoopBounds then turns loop plus height into a bounding box and Outline. GetZones drops
 * unplaced zones through IsUnplacedSpatialElement, while GetParameterValue and GetWriteValue read
 * parameter values into plain objects or strings.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using CodeTracker;
using CommonUtils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeTracker
{
    public static partial class CodeTrackerUtils
    {
        #region Element queries

        /// <summary>
        /// Shows a report with the number of elements passing the filter, grouped by key.
        /// Without a filter the default message is reported.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="idView"></param>
        /// <param name="pfe"></param>
        /// <param name="defaultMessage"></param>
        public static void GetElementsByFilterOLD(Document doc, ElementId idView, ParameterFilterElement pfe, string defaultMessage)
        {
            // Collects the report lines; with no filter element it ends up holding only
            // defaultMessage.
            var list = new List<string>();

            if (pfe == null)
            {
                list.Add(defaultMessage);
            }
            else
            {
                var filter = pfe.GetElementFilter();
                // Restricting to the filter element's own categories keeps the count to what that
                // filter targets, and it means every collected element has a category for the
                // grouping below.
                var categoryFilter = new ElementMulticategoryFilter(pfe.GetCategories());
                FilteredElementCollector filteredElementCollector;
                // A valid view id limits the search to elements visible in that view;
                // InvalidElementId searches the whole document.
                if (idView != ElementId.InvalidElementId)
                {
                    filteredElementCollector = new FilteredElementCollector(doc, idView).WhereElementIsNotElementType().WherePasses(categoryFilter).WherePasses(filter);
                }
                else
                {
                    filteredElementCollector = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(categoryFilter).WherePasses(filter);
                }

                // One line per category: 12 matching walls and 3 doors give "Walls: 12" and
                // "Doors: 3". The category id's integer is cast back to BuiltInCategory so
                // LabelUtils can return its label in the Revit UI language.
                foreach (IGrouping<ElementId, Element> item in from x in filteredElementCollector
                                                               group x by x.Category.Id into x
                                                               select x)
                {
                    string line = LabelUtils.GetLabelFor((BuiltInCategory)item.Key.IntegerValue) + ": " + item.Count().ToString();
                    list.Add(line);
                }
            }

            // The Report is shown with ShowDialog, so the method returns only after the window is
            // closed.
            var report = new Report(list);
            report.ShowDialog();
        }

        /// <summary>
        /// Builds the same per-category count report as GetElementsByFilterOLD. With no filter
        /// element, it counts elements of the Volume of Interest category instead of listing a
        /// message.
        /// </summary>
        public static void GetElementsByFilter(Document doc, ElementId idView, ParameterFilterElement pfe, string defaultMessage)
        {
            var list = new List<string>();
            FilteredElementCollector filteredElementCollector;
            ElementFilter filter = null;
            ElementFilter categoryFilter;
            if (pfe != null)
            {
                filter = pfe.GetElementFilter();
                categoryFilter = new ElementMulticategoryFilter(pfe.GetCategories());
            }
            else
            {
                categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_VolumeOfInterest);
            }
            if (idView != ElementId.InvalidElementId)
            {
                filteredElementCollector = new FilteredElementCollector(doc, idView).WhereElementIsNotElementType().WherePasses(categoryFilter);
            }
            else
            {
                filteredElementCollector = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(categoryFilter);
            }
            // WherePasses narrows the collector in place, so its result need not be reassigned;
            // skipping the call when there is no rule filter leaves the category filter alone in
            // charge.
            if (filter != null)
            {
                filteredElementCollector.WherePasses(filter);
            }
            foreach (IGrouping<ElementId, Element> item in from x in filteredElementCollector
                                                           group x by x.Category.Id into x
                                                           select x)
            {
                string line = LabelUtils.GetLabelFor((BuiltInCategory)item.Key.IntegerValue) + ": " + item.Count().ToString();
                list.Add(line);
            }
            var report = new Report(list);
            report.ShowDialog();
        }

        /// <summary>
        /// Returns every non-type element in the filter element's document that is in its
        /// categories and passes its rules. A null filter element gives an empty list rather than
        /// throwing.
        /// </summary>
        public static List<Element> GetElementsByFilter(ParameterFilterElement pfe)
        {
            // Get the element filter from the parameter filter element
            if (pfe == null)
            {
                return new List<Element>();
            }
            var elementFilter = pfe.GetElementFilter();
            var categoryFilter = new ElementMulticategoryFilter(pfe.GetCategories());
            var collector = new FilteredElementCollector(pfe.Document).WhereElementIsNotElementType().WherePasses(categoryFilter);
            // When GetElementFilter yields null, the category filter alone decides which elements
            // are returned.
            if (elementFilter != null)
            {
                collector.WherePasses(elementFilter);
            }
            return collector.ToList();
        }
        /// <summary>
        /// Get the Element instances which are displayed in the Activeview only. 
        /// </summary>
        /// <param name="UiDoc"></param>
        /// <returns></returns>
        public static IEnumerable<Element> GetElementInstance(UIDocument UiDoc)
        {
            // Collects only from the active graphical view, then keeps only family instances that
            // have a Location. ToList runs the collector once so the result can be enumerated
            // repeatedly.
            var filter = new ElementMulticategoryFilter(ValidCategories);
            return new FilteredElementCollector(UiDoc.Document, UiDoc.ActiveGraphicalView.Id)
                .WherePasses(filter).WhereElementIsNotElementType().Where(e => e is FamilyInstance fi && fi.Location != null).ToList();

        }
        /// <summary>
        /// Creates the named filter for the given categories and attaches a single rule. As a
        /// document change this must run inside an open Transaction, and the name must be unique
        /// among the document's filters.
        /// </summary>
        public static ParameterFilterElement CreateParameterFilterElement(Document doc, ICollection<ElementId> categoryIds, string name, FilterRule rule)
        {
            // Create a new ParameterFilterElement
            var pfe = ParameterFilterElement.Create(doc, name, categoryIds);

            // Create a new ElementParameterFilter with the specified filter rule
            var elementParameterFilter = new ElementParameterFilter(rule);

            // Set the filter element on the ParameterFilterElement
            pfe.SetElementFilter(elementParameterFilter);

            return pfe;
        }
        /// <summary>
        /// This bounding box will comply to the min and max of a CurveLoop
        /// The height is added to the maximum elevation
        /// </summary>
        /// <param name="loop"></param>
        /// <returns></returns>
        public static BoundingBoxXYZ GetCurveLoopBounds(CurveLoop loop, double height = 0.0)
        {
            // Each coordinate is sorted on its own, so min and max can come from different points:
            // points (0,5,0) and (4,1,0) give a box from (0,1,0) to (4,5,0).
            var pointsInDouble = loop.ToPoints();

            var minX = pointsInDouble.Select(pnt => pnt.X).OrderBy(x => x).First();
            var minY = pointsInDouble.Select(pnt => pnt.Y).OrderBy(x => x).First();
            var minZ = pointsInDouble.Select(pnt => pnt.Z).OrderBy(x => x).First();

            var maxX = pointsInDouble.Select(pnt => pnt.X).OrderBy(x => x).Last();
            var maxY = pointsInDouble.Select(pnt => pnt.Y).OrderBy(x => x).Last();
            var maxZ = pointsInDouble.Select(pnt => pnt.Z).OrderBy(x => x).Last();
            // Height extends only the top: a flat loop at Z = 3 with height 10 gives Min.Z 3 and
            // Max.Z 13.
            maxZ += height;

            var minPoint = new XYZ(minX, minY, minZ);
            var maxPoint = new XYZ(maxX, maxY, maxZ);
            return new BoundingBoxXYZ()
            {
                Min = minPoint,
                Max = maxPoint
            };
        }

        /// <summary>
        /// The Boundaries are set View-independent, so the Review may be created in a Scenario independend way
        /// </summary>
        /// <param name="spatialElement"></param>
        /// <returns></returns>
        public static SpatialElementBoundaryOptions GetSpatialElementBoundaryOptions(SpatialElement spatialElement)
        {
            // Finish is the result when the element is null, is not a room, area or space, or the
            // document returns no area/volume settings.
            var res = new SpatialElementBoundaryOptions
            {
                SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish
            };
            if (spatialElement is null)
                return res;
            SpatialElementType areaSettingType;
            if (spatialElement is Room) areaSettingType = SpatialElementType.Room;
            else if (spatialElement is Area) areaSettingType = SpatialElementType.Area;
            else if (spatialElement is Autodesk.Revit.DB.Mechanical.Space) areaSettingType = SpatialElementType.Space;
            else return res;
            // Otherwise the document-wide boundary location for that spatial type is used, so
            // boundaries follow the project's computation setting rather than any view.
            var areaSettings = AreaVolumeSettings.GetAreaVolumeSettings(spatialElement.Document);
            if (areaSettings != null)
                res.SpatialElementBoundaryLocation = areaSettings.GetSpatialElementBoundaryLocation(areaSettingType);
            return res;
        }



        /// <summary>
        /// "Returns Room or Area elements or only Area elements."
        /// Elements, which are unplaced/have no spatial enclosure are filtered
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static List<Element> GetZones(Document doc, ElementFilter filter)
        {
            // A null filter yields an empty list, not every element in the document.
            if (filter == null)
            {
                return new List<Element>();
            }
            // Unplaced or unenclosed rooms, areas and spaces are dropped; elements of any other
            // kind pass through unchanged.
            List<Element> list = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(filter).ToList();
            List<Element> placed = new List<Element>();
            foreach (Element item in list)
            {
                if (!IsUnplacedSpatialElement(item))
                {
                    placed.Add(item);
                }
            }

            return placed;
        }

        /// <summary>
        /// Same as the document-wide overload, but only elements visible in activeView are
        /// collected; activeView must not be null because its Id is read.
        /// </summary>
        public static List<Element> GetZones(Document doc, ElementFilter filter, View activeView)
        {
            if (filter == null)
            {
                return new List<Element>();
            }
            List<Element> list = new FilteredElementCollector(doc, activeView.Id).WhereElementIsNotElementType().WherePasses(filter).ToList();
            List<Element> placed = new List<Element>();
            foreach (Element item in list)
            {
                if (!IsUnplacedSpatialElement(item))
                {
                    placed.Add(item);
                }
            }

            return placed;
        }
        /// <summary>
        /// Area/Room = 0.0 is the case if not placed or enclosed in the horizontal section plane
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static bool IsUnplacedSpatialElement(Element e)
        {
            // Each spatial type is checked separately. Any other element returns false, so callers
            // such as GetZones keep it.
            Room room = e as Room;
            if (room != null)
            {
                return room.Area == 0.0;
            }
            Area area = e as Area;
            if (area != null)
            {
                return area.Area == 0.0;
            }
            Autodesk.Revit.DB.Mechanical.Space space = e as Autodesk.Revit.DB.Mechanical.Space;
            if (space != null)
            {
                return space.Area == 0.0;
            }
            return false;
        }
        /// <summary>
        /// Get an Extent fitting all bounding boxes of the list elements
        /// </summary>
        /// <param name="elems"></param>
        /// <returns></returns>
        public static BoundingBoxXYZ GetElemExtent(List<Element> elems)
        {
            // Folds the boxes pairwise into their union: (0,0,0)-(2,2,2) and (1,-1,0)-(3,1,1) give
            // (0,-1,0)-(3,2,2). Aggregate without a seed throws on an empty list, and each element
            // needs a model bounding box (the null view argument) for the fold to succeed.
            return elems.Select(e => e.get_BoundingBox(null)).Aggregate((a, b) => new BoundingBoxXYZ()
            {
                Min = new XYZ(new[] { a.Min.X, b.Min.X }.Min(),
                                          new[] { a.Min.Y, b.Min.Y }.Min(),
                                          new[] { a.Min.Z, b.Min.Z }.Min()),
                Max = new XYZ(new[] { a.Max.X, b.Max.X }.Max(),
                                          new[] { a.Max.Y, b.Max.Y }.Max(),
                                          new[] { a.Max.Z, b.Max.Z }.Max())
            });
        }

        /// <summary>
        /// Gets the outlines and heights for the zones
        /// </summary>
        /// <param name="uidoc"></param>
        /// <param name="zone_settings"></param>
        /// <param name="zones"></param>
        /// <param name="transform"></param>
        /// <param name="createViews"></param>
        /// <param name="reportData"></param>
        /// <returns></returns>
        public static List<ZoneData> GetZoneData(UIDocument uidoc, RefComplexStorageEx zone_settings,
                            IList<Element> zones, Transform transform, bool createViews, List<string> reportData)
        {
            var doc = uidoc.Document;
            var zoneDataList = new List<ZoneData>();

            // Fine detail level is used when extracting every zone's boundary loop.
            var options = new Options() { DetailLevel = ViewDetailLevel.Fine };

            var wsTable = doc.GetWorksetTable();
            // With no zones nothing is computed; this check also guards the zones[0] access below.
            if (zones.Count == 0)
                return new List<ZoneData>();

            List<Level> levels = new List<Level>();
            // The first zone's type decides the mode for the whole list: if it is a Level, every
            // zone is cast to Level, and Cast throws if any other element is mixed in.
            bool zonesAreLevels = zones[0] is Level;
            if (zonesAreLevels)
            {
                levels = zones.Select(e => e).Cast<Level>().ToList();

                // check if we have a solid for calcualting the next building storey,
                // bail if not.
                var levelGeometry = levels[0].get_Geometry(new Options() { View = uidoc.ActiveGraphicalView, IncludeNonVisibleObjects = true });
                if (levelGeometry == null)
                {
                    TaskDialog.Show("Warning", "Unable to calculate building storeys because there was no graphical representation for one or more of the levels.");
                    return zoneDataList;
                }
                var solid = levelGeometry.Where(x => x is Solid).FirstOrDefault() as Solid;
                if (solid == null)
                {
                    TaskDialog.Show("Warning", "Unable to calculate bulidng storey height because no solids available.");
                    return zoneDataList;
                }
            }
            // The application's short-curve tolerance serves as the offset distance applied to
            // each loop.
            double tolerance = doc.Application.ShortCurveTolerance;

            for (int i = 0; i < zones.Count; ++i)
            {
                CurveLoop curveLoop = null;
                try
                {
                    // Zones without a boundary loop, or whose loop fails during offset or
                    // transform, are reported by id and skipped while the remaining zones still
                    // proceed.
                    if (!TryGetElementBoundaryLoop(zone_settings, zones[i], options, out curveLoop))
                    {
                        reportData.Add("Couldn't find a valid contour for Zone: " + zones[i].Id);
                        continue;
                    }

                    // The offset happens in the zone's own coordinates, before the link transform
                    // below moves the loop into the host's coordinates.
                    curveLoop = CurveLoop.CreateViaOffset(curveLoop, tolerance, XYZ.BasisZ);
                    // C-check only
                    CommonUtils.RVTDebugUtils.CreateModelLine(doc, curveLoop);

                    // Apply link transform
                    curveLoop.Transform(transform);

                }
                catch { reportData.Add("Couldn't find a valid contour for Zone: " + zones[i].Id); continue; }


                // validate height
                double height = 0;
                // Unlike a missing contour, a height failure aborts the whole run and returns an
                // empty list, dropping zones already collected.
                switch (zone_settings.SpatialHeight)
                {
                    case ZoneHeight.HeightParameter:
                        if (!TryGetLengthValue(zones[i], out height))
                        {
                            TaskDialog.Show("Error", "Check \"Use Zone-Height\"-Parameter settings!");
                            return new List<ZoneData>();
                        }
                        break;
                    // Uses the Z span of the zone's model bounding box: Min.Z 0 and Max.Z 9.84
                    // give a height of 9.84 feet.
                    case ZoneHeight.ActualHeight:
                        {
                            var bbox = zones[i].get_BoundingBox(null);
                            if (bbox != null)
                                height = (bbox.Max.Z - bbox.Min.Z);
                            else
                            {
                                TaskDialog.Show("Error", "Check \"Bounding Box\"-Parameter of Zone Element!");
                                return new List<ZoneData>();
                            }
                            break;
                        }
                    case ZoneHeight.NextBuildingStorey:
                        {
                            // Height is measured from the transformed loop's center: a next storey
                            // at 13.0 with the center at 3.0 gives 10.0. A center at or above that
                            // storey yields a non-positive height, which the check below rejects.
                            var center = curveLoop.Center();
                            height = LevelUtil.GetElevationOfNextBuildingStorey(doc, transform, center.Z, levels, zonesAreLevels) - center.Z;
                            break;
                        }
                    // Any other mode leaves height at 0, which the check below turns into an error
                    // and an empty result.
                    default:
                        break;
                }

                if (height <= 0)
                {
                    TaskDialog.Show("Error", "Check \"Element-Height\"-Parameter of Zone Element!");
                    return new List<ZoneData>();
                }

                // get the bounding box
                var bBox = GetCurveLoopBounds(curveLoop, height);
                var min = bBox.Min;
                var max = bBox.Max;
                // Rooms, areas and spaces get their box shifted down by 100 mm at both ends, which
                // is about 0.328 ft in internal units. Height is unchanged, and both the stored
                // box and the outline receive the shifted values.
                if (IsSpatialCategory(zones[i].Category.Id))
                {
                    min = new XYZ(min.X, min.Y, min.Z - UnitUtils.ConvertToInternalUnits(100d, UnitTypeId.Millimeters));
                    max = new XYZ(max.X, max.Y, max.Z - UnitUtils.ConvertToInternalUnits(100d, UnitTypeId.Millimeters));
                    bBox.Min = min;
                    bBox.Max = max;
                }
                // The Outline is built from the same min and max as the stored BoundingBox.
                var outline = new Outline(min, max);
                // add the zone data to the collection
                var zoneData = new ZoneData()
                {
                    Zone = zones[i],
                    ZoneBottomBoundary = curveLoop,
                    Height = height,
                    BoundingBox = bBox,
                    Outline = outline
                };
                zoneDataList.Add(zoneData);
            }
            return zoneDataList;
        }
        /// <summary>
        /// Turns a parameter's value into a plain object. retValue starts as DBNull.Value, and
        /// Double parameters without a value keep it.
        /// </summary>
        public static void GetParameterValue(Document doc, Parameter para, WorksetTable wsTable, out object retValue)
        {
            retValue = DBNull.Value;
            switch (para.StorageType)
            {
                case StorageType.Double:
                    retValue = para.HasValue ? (object)para.AsDouble() : DBNull.Value;
                    break;
                case StorageType.ElementId:
                    retValue = para.AsElementId();
                    break;
                case StorageType.Integer:
                    // Yes/No parameters are normalized, so any nonzero stored integer becomes 1.
                    if (SpecTypeId.Boolean.YesNo == para.Definition.GetDataType())
                    {
                        retValue = para.AsInteger() == 0 ? 0 : 1;
                        break;
                    }
                    // On workshared documents the Workset parameter is reported by the workset's
                    // name looked up in wsTable. If no workset is found, or the document is not
                    // workshared, it falls through to the numeric handling.
                    if (para.Definition.Name == "Workset" && doc.IsWorkshared)
                    {
                        var worksetId = doc.GetWorksetId(para.Element.Id);
                        var wset = wsTable.GetWorkset(worksetId);
                        if (wset != null)
                        {
                            retValue = wset.Name;
                            break;
                        }
                    }
                    // If the display string parses as a number, the raw integer is returned;
                    // otherwise the display text is, so integers shown as words keep their visible
                    // label.
                    if (!double.TryParse(para.AsValueString(), out double number)) retValue = para.AsValueString();

                    else retValue = para.AsInteger();
                    break;
                case StorageType.String:
                    retValue = para.AsString();
                    // For the Level parameter, a name found by LevelUtil.GetNameOverride replaces
                    // the stored string.
                    if (para.Definition.Name == "Level")
                    {
                        if (LevelUtil.GetNameOverride(para.Element, "Name", out string levelname))
                        {
                            retValue = levelname;
                        }
                    }
                    break;
                default:
                    // Any other storage type, such as None, yields an empty string instead of
                    // DBNull.
                    retValue = string.Empty;
                    break;
            }
        }

        public static bool IsSpatialCategory(ElementId idCategory)
        {
            // True only for the MEP Spaces, Rooms and Areas categories.
            if (idCategory == new ElementId(BuiltInCategory.OST_MEPSpaces) || idCategory == new ElementId(BuiltInCategory.OST_Rooms) || idCategory == new ElementId(BuiltInCategory.OST_Areas)) return true;
            return false;
        }

        /// <summary>
        /// Reads Height-Parameter of Zone Element
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        /// <returns>Reads Height-Parameter of Zone Element</returns>
        private static bool TryGetLengthValue(Element element, out double value)
        {
            // Returns false when the element lacks a "Use Zone-Height" parameter, or when that
            // parameter is not a Length, has no value, or holds zero or less. In those cases value
            // stays 0 or holds the non-positive reading.
            value = 0.0;
            Parameter parameter = element.LookupParameter("Use Zone-Height");
            if (parameter == null)
            {
                return false;
            }
            if (parameter.Definition.GetDataType() == SpecTypeId.Length && parameter.HasValue)
            {
                value = parameter.AsDouble();
            }
            return value > 0.0;
        }


        /// <summary>
        /// Writes a parameter value from the parameter id
        /// </summary>
        /// <param name="Doc">The current Rvt document</param>
        /// <param name="zone">Element</param>
        /// <param name="parameterId">Parameter id</param>
        /// <param name="valueToWrite">Parameter value as string.</param>
        /// <returns>True if <paramref name="valueToWrite"/> is not null or empty string.</returns>
        public static bool GetWriteValue(Document Doc, Element zone, int parameterId, out string valueToWrite)
        {
            // Negative ids are read as BuiltInParameter values. Positive ids must name a
            // SharedParameterElement in Doc whose GUID is also found in the zone's own document,
            // which can differ from Doc.
            valueToWrite = null;
            var elementId = new ElementId(parameterId);
            if (elementId == null || elementId == ElementId.InvalidElementId)
            {
                return false;
            }

            Parameter parameter = null;
            if (elementId.IntegerValue < 0)
            {
                var bip = (BuiltInParameter)elementId.IntegerValue;
                parameter = zone.get_Parameter(bip);
            }
            else if (Doc.GetElement(elementId) is SharedParameterElement sharedParameterElement && SharedParameterElement.Lookup(zone.Document, sharedParameterElement.GuidValue) != null)
            {
                parameter = zone.get_Parameter(sharedParameterElement.GuidValue);
            }

            if (parameter == null)
            {
                return false;
            }

            // Only the string form is read, so parameters stored as numbers or ids give a null
            // string and the method returns false.
            valueToWrite = parameter.AsString();
            return !String.IsNullOrEmpty(valueToWrite);
        }
        #endregion Element queries

    }

}
