/*
 * Assigns values read from zone elements to the model elements that lie inside each zone, and
 * separately gathers the elements whose geometry sits within a zone's solid. ProcessZoneElements
 * gets zone outlines and boundaries from CodeTrackerUtils.GetZoneData. For each zone it filters
 * candidates by bounding box, tests each element's representative point against the zone's plan
 * boundary and height, and writes the parameter pairs in one transaction. A second transaction
 * then clears the target parameters of visible elements that no zone claimed. CollectZones takes a
 * different path, built on solid Boolean containment, and returns ZoneContainer lists; the
 * reporting path does not use it. The ZoneStorage and TargetStorage parameter lists and the
 * HasRebar/HasWallSweeps flags are state shared across these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using CodeTracker;
using CommonUtils;

/// <summary>
/// Holds the document, active graphical view and the two parameter storages captured at
/// construction, so every method works against that same document and view.
/// </summary>
internal class ZoneProcessor
{
    #region Fields

    public const string NvIs3DZoneParameter = "NVIs3DZone";
    public const string NvZoneIntersectParameter = "NV3DZoneIntersect";
    public const string NvZoneNameParameter = "NV3DZoneName";
    /// <summary>
    /// Largest absolute volume difference, in Revit internal cubic feet, allowed between a
    /// candidate solid and its intersection with the zone solid for the candidate to count as
    /// contained. For example, a candidate of volume 10.0 whose intersection is 9.999 differs by
    /// 0.001, which is below 0.0018, so it is contained.
    /// </summary>
    private const double VolumeTolerance = 0.0018;
    private Document _activeDocument;
    private View _graphicalView;
    private UIApplication _uiApplication;
    /// <summary>
    /// Supplies the source parameter keys read from each zone element; its items are mutated in
    /// place with the current zone's values.
    /// </summary>
    private RefComplexStorageEx _zoneStorage;
    /// <summary>
    /// Supplies the id of the filter element that selects target elements, plus the target
    /// parameter keys, which are matched to ZoneStorage parameters by index.
    /// </summary>
    private RefComplexStorageEx _targetStorage;
    /// <summary>
    /// Set at the start of each ProcessZoneElements call from a document-wide check;
    /// IsDependentHost reads it, together with HasWallSweeps, to widen which categories count as
    /// hosts.
    /// </summary>
    private bool _hasRebar;
    private bool _hasWallSweeps;
    /// <summary>
    /// Plan-only containment test: points and polygons are UV, so height is checked separately by
    /// the caller.
    /// </summary>
    private readonly PointInPoly _pointInPoly = new PointInPoly();
    private Options _fineOptions = new Options { DetailLevel = ViewDetailLevel.Fine };
    /// <summary>
    /// Starts empty so the reset pass has nothing to enumerate until ProcessZoneElements computes
    /// it.
    /// </summary>
    private IEnumerable<ElementId> _unassignedElementIds = new List<ElementId>();

    /// <summary>
    /// Categories treated as hosts whose dependents get the host's zone values, but only when the
    /// document contains rebar or wall sweeps.
    /// </summary>
    private readonly List<ElementId> _dependentHostCategories = new List<ElementId>
        {
            new ElementId(BuiltInCategory.OST_Walls),
            new ElementId(BuiltInCategory.OST_Roofs),
            new ElementId(BuiltInCategory.OST_StructuralFoundation),
            new ElementId(BuiltInCategory.OST_StructuralColumns),
            new ElementId(BuiltInCategory.OST_StructuralFraming),
            new ElementId(BuiltInCategory.OST_EdgeSlab),
            new ElementId(BuiltInCategory.OST_Floors),
            new ElementId(BuiltInCategory.OST_Stairs),
            new ElementId(BuiltInCategory.OST_StairsRuns),
            new ElementId(BuiltInCategory.OST_MultistoryStairs),
        };

    /// <summary>
    /// Elements of these categories can fall inside a zone but are never written directly by
    /// ProcessZoneElements; mullions, panels and rebar receive values only as dependents of a host
    /// that passes.
    /// </summary>
    private readonly List<ElementId> _excludedCategories = new List<ElementId>
        {
            new ElementId(BuiltInCategory.OST_CurtainWallMullions),
            new ElementId(BuiltInCategory.OST_CurtainWallPanels),
            new ElementId(BuiltInCategory.OST_Rebar),
            new ElementId(BuiltInCategory.OST_FabricReinforcement),
            new ElementId(BuiltInCategory.OST_FabricAreas),
        };

    private ProgressDialog _progressDialog;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Reads the active UI document at construction, so it needs an open document with an active
    /// graphical view; GraphicalView is later used for view-specific bounding boxes and rebar
    /// geometry.
    /// </summary>
    public ZoneProcessor(UIApplication uiApplication, RefComplexStorageEx zoneStorage, RefComplexStorageEx targetStorage)
    {
        UiApplication = uiApplication;
        GraphicalView = uiApplication.ActiveUIDocument.ActiveGraphicalView;
        ActiveDocument = uiApplication.ActiveUIDocument.Document;
        ZoneStorage = zoneStorage;
        TargetStorage = targetStorage;
    }

    #endregion Constructors

    #region Properties

    private Document ActiveDocument { get { return _activeDocument; } set { _activeDocument = value; } }
    private View GraphicalView { get { return _graphicalView; } set { _graphicalView = value; } }
    private UIApplication UiApplication { get { return _uiApplication; } set { _uiApplication = value; } }
    private RefComplexStorageEx ZoneStorage { get { return _zoneStorage; } set { _zoneStorage = value; } }
    private RefComplexStorageEx TargetStorage { get { return _targetStorage; } set { _targetStorage = value; } }
    private bool HasRebar { get { return _hasRebar; } set { _hasRebar = value; } }
    private bool HasWallSweeps { get { return _hasWallSweeps; } set { _hasWallSweeps = value; } }
    private IEnumerable<ElementId> UnassignedElementIds { get { return _unassignedElementIds; } set { _unassignedElementIds = value; } }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Runs the whole assignment: resolve the target filter, build zone data, assign values zone by
    /// zone inside one transaction, reset unclaimed visible elements in a second transaction, then
    /// show a report. Any exception is caught and shown with the zone and element ids reached so
    /// far.
    /// </summary>
    public void ProcessZoneElements(IList<Element> zoneElements, Transform transform, bool createDebugShapes)
    {
        // Accumulates the current zone id and the ids of the elements processed in it, so the
        // error dialog shows where processing stopped. It is reset at the start of each zone.
        var errorContext = "";
        DirectShape debugShape = null;
        try
        {
            // An empty zone list returns before any dialog, transaction or report.
            if (zoneElements.Count == 0)
            {
                return;
            }
            ElementMulticategoryFilter categoryFilter = null;
            ElementLogicalFilter logicalFilter = null;
            // The filter element named by TargetStorage.ElementFilter supplies both the rule
            // filter and the categories it applies to. If its filter is not a logical filter, the
            // cast yields null and processing stops at the message below.
            if (CodeTrackerUtils.GetParameterFilterElement(ActiveDocument, TargetStorage.ElementFilter, out var filterElement))
            {
                logicalFilter = filterElement.GetElementFilter() as ElementLogicalFilter;
                categoryFilter = new ElementMulticategoryFilter(filterElement.GetCategories());
            }

            if (logicalFilter == null)
            {
                System.Windows.Forms.MessageBox.Show(ResourceStrings.LookupString(108320), ResourceStrings.LookupString(110842));
                return;
            }

            // Categories fetched from a host through GetDependentElements, so curtain parts, rebar
            // and cornices inherit the host's zone values.
            var dependentFilter = new ElementMulticategoryFilter(new List<ElementId>
            {
                new ElementId(BuiltInCategory.OST_CurtainWallMullions),
                new ElementId(BuiltInCategory.OST_CurtainWallPanels),
                new ElementId(BuiltInCategory.OST_Rebar),
                new ElementId(BuiltInCategory.OST_Cornices),
            });
            // Checked once for the whole document rather than per element, because IsDependentHost
            // only needs to know whether any rebar or sweep exists.
            HasRebar = new FilteredElementCollector(ActiveDocument).OfClass(typeof(Rebar)).Any();
            HasWallSweeps = new FilteredElementCollector(ActiveDocument).OfClass(typeof(WallSweep)).Any();
            var messages = new List<string>();
            // GetZoneData appends problems to messages. Duplicates are removed and shown in one
            // dialog, but processing continues with whatever zones were built.
            var zones = CodeTrackerUtils.GetZoneData(UiApplication.ActiveUIDocument, ZoneStorage, zoneElements, transform, createDebugShapes, messages);
            messages = messages.Distinct().ToList();
            if (messages.Count > 0)
            {
                var messageText = "";
                foreach (var message in messages)
                {
                    messageText += $"{message}{Environment.NewLine}";
                }
                TaskDialog.Show(ResourceStrings.LookupString(108320), messageText);
            }

            if (zones.Count == 0)
            {
                return;
            }

            // The zone elements themselves are excluded from every query so that a zone is never
            // assigned to itself or to another zone. This filter grows after each zone.
            var zoneElementIds = zoneElements.Select(element => element.Id).ToList();
            var exclusionFilter = new ExclusionFilter(zoneElementIds);

            // The collector is only enumerated after the main transaction. It takes the active
            // view's elements in the target filter's categories, without the rule filter, and is
            // used to find elements that no zone claimed.
            var visibleElements = new FilteredElementCollector(ActiveDocument, ActiveDocument.ActiveView.Id).WhereElementIsNotElementType()
                .WherePasses(exclusionFilter).WherePasses(categoryFilter);
            // Becomes true if any zone took its candidates from the current selection. In that
            // case the reset pass is skipped, so unselected elements keep their earlier values.
            var usedSelection = false;
            // All assignments share one transaction. If an exception occurs before Commit, the
            // using block disposes the started transaction and Revit rolls its changes back.
            using (var transaction = new Transaction(ActiveDocument, ResourceStrings.LookupString(110931)))
            {
                transaction.Start();
                var worksetTable = ActiveDocument.GetWorksetTable();
                for (var zoneIndex = 0; zoneIndex < zones.Count; zoneIndex++)
                {
                    // Debug shapes show each zone's bottom boundary extruded by its height. The
                    // same debugShape reference is passed by ref on every call.
                    if (createDebugShapes)
                    {
                        RVTDebugUtils.CreateDirectShape(ActiveDocument, zones[zoneIndex].ZoneBottomBoundary, zones[zoneIndex].Height, new ElementId(BuiltInCategory.OST_GenericModel), zones[zoneIndex].Zone.Name, zones[zoneIndex].Zone.Name, ref debugShape);
                    }
                    errorContext = zones[zoneIndex].Zone.Id.ToString();
                    // Broad phase: keep elements whose bounding box is inside or intersects the
                    // zone outline, within the short-curve tolerance. The exact plan test follows
                    // per element.
                    var insideFilter = new BoundingBoxIsInsideFilter(zones[zoneIndex].Outline, ActiveDocument.Application.ShortCurveTolerance);
                    var intersectsFilter = new BoundingBoxIntersectsFilter(zones[zoneIndex].Outline, ActiveDocument.Application.ShortCurveTolerance);
                    var outlineFilter = new LogicalOrFilter(insideFilter, intersectsFilter);
                    var candidates = new List<Element>();
                    // The selection takes precedence per zone. If any selected element passes the
                    // valid-category, exclusion and outline filters, only those are used.
                    // Otherwise every element matching the target filter's categories and rules in
                    // the outline is used.
                    if (TryGetSelectedElements(UiApplication.ActiveUIDocument, outlineFilter, exclusionFilter, out candidates))
                    {
                        usedSelection = true;
                    }
                    else
                    {
                        candidates = new FilteredElementCollector(ActiveDocument).WhereElementIsNotElementType().WherePasses(exclusionFilter)
                            .WherePasses(categoryFilter).WherePasses(logicalFilter).WherePasses(outlineFilter).ToList();
                    }

                    if (candidates.Count() != 0)
                    {
                        var elementsInZone = new List<ElementData>();
                        foreach (var candidate in candidates)
                        {
                            // Tests only the element's plan point against the zone's bottom
                            // boundary. The returned 3D point is lifted by the short-curve
                            // tolerance so that an element sitting exactly on the zone floor
                            // passes the strict height check below. For example, with floor Z 0
                            // the point Z 0 becomes Z 0.00256, which is above Min.Z.
                            if (IsInsideZone(candidate, zones[zoneIndex], out var locationPoint))
                            {
                                var raisedPoint = locationPoint.Add(new XYZ(0, 0, ActiveDocument.Application.ShortCurveTolerance));
                                elementsInZone.Add(new ElementData(candidate, raisedPoint));
                            }
                        }
                        if (elementsInZone.Any())
                        {
                            // Reads every source parameter from the zone into the storage's own
                            // item, so that item holds this zone's values while its elements are
                            // written. A missing parameter is marked StorageType.None instead of
                            // being dropped, which keeps source indexes aligned with target
                            // indexes.
                            for (var sourceIndex = 0; sourceIndex < ZoneStorage.Parameters.Count; sourceIndex++)
                            {
                                var sourceItem = ZoneStorage.Parameters[sourceIndex];
                                if (CodeTrackerUtils.GetParameter(zones[zoneIndex].Zone, sourceItem.ParameterKey, out var sourceParameter))
                                {
                                    CodeTrackerUtils.GetParameterValue(ActiveDocument, sourceParameter, worksetTable, out var sourceValue);
                                    sourceItem.Value = sourceValue;
                                    sourceItem.StorageType = sourceParameter.StorageType;
                                }
                                else
                                {
                                    sourceItem.StorageType = StorageType.None;
                                }

                                // One pair per source parameter; its target stays null until an
                                // element fills it below.
                                zones[zoneIndex].ParameterPair.Add(new ParameterPair(sourceItem, null));
                            }
                            var zoneBoundingBox = zones[zoneIndex].BoundingBox;
                            for (var elementIndex = 0; elementIndex < elementsInZone.Count(); elementIndex++)
                            {
                                var element = elementsInZone.ElementAt(elementIndex).Element;
                                errorContext += ResourceStrings.LookupString(110920) + element.Id;
                                // The height test is strict on both ends and uses the raised
                                // point. Excluded categories are skipped here but can still be
                                // reached as dependents of a host.
                                if (zoneBoundingBox.Min.Z < elementsInZone.ElementAt(elementIndex).Point.Z && elementsInZone.ElementAt(elementIndex).Point.Z < zoneBoundingBox.Max.Z && !_excludedCategories.Contains(element.Category.Id))
                                {
                                    // Targets pair with sources by position. If TargetStorage has
                                    // more entries than the zone has pairs, the loop stops. For
                                    // example, with 3 targets and 2 pairs only the first two
                                    // targets are used.
                                    for (var targetIndex = 0; targetIndex < TargetStorage.Parameters.Count; targetIndex++)
                                    {
                                        if (zones[zoneIndex].ParameterPair.Count <= targetIndex)
                                        {
                                            break;
                                        }
                                        var targetItem = TargetStorage.Parameters[targetIndex];
                                        if (CodeTrackerUtils.GetParameter(element, targetItem.ParameterKey, out var targetParameter))
                                        {
                                            // The target item is shared by all elements, so its
                                            // StorageType is overwritten for each element just
                                            // before AssignZoneParameters reads the pairs.
                                            targetItem.StorageType = targetParameter.StorageType;
                                        }
                                        else
                                        {
                                            targetItem.StorageType = StorageType.None;
                                        }

                                        zones[zoneIndex].ParameterPair[targetIndex].Target = targetItem;
                                    }

                                    AssignZoneParameters(zones, zoneIndex, element);
                                    // Dependents get the host's values without their own plan,
                                    // height or category check.
                                    if (TryGetDependentElements(element, dependentFilter, out var dependentIds))
                                    {
                                        foreach (var dependentId in dependentIds)
                                        {
                                            var dependentElement = ActiveDocument.GetElement(dependentId);
                                            AssignZoneParameters(zones, zoneIndex, dependentElement);
                                        }
                                    }
                                }
                            }
                            // Adds every id now recorded inside any zone to the exclusion filter,
                            // so later zones in the list skip them. The first zone that claims an
                            // element keeps it.
                            exclusionFilter = ExcludeZoneElements(exclusionFilter, zones);
                        }
                    }
                }
                transaction.Commit();
            }
            // Unassigned means visible in the active view, in the target categories, and absent
            // from every zone's ElementIdsInside. Distinct is needed because one element can be
            // recorded once per written pair.
            var assignedIds = zones.SelectMany(zone => zone.ElementIdsInside).Distinct();
            UnassignedElementIds = visibleElements.Select(element => element.Id).Except(assignedIds);
            if (usedSelection)
            {
                UnassignedElementIds = new List<ElementId>();
            }

            // A separate transaction clears the target parameters of unassigned elements, so that
            // values left from an earlier run do not persist on elements now outside every zone.
            using (var resetTransaction = new Transaction(ActiveDocument, ResourceStrings.LookupString(110924)))
            {
                resetTransaction.Start();
                foreach (var unassignedId in UnassignedElementIds)
                {
                    var unassignedElement = ActiveDocument.GetElement(unassignedId);
                    // Elements that fail the availability check are left untouched, matching the
                    // check AssignZoneParameters applies before writing.
                    if (SharedParameterFactory.ElementIsAvailable(unassignedElement, out _))
                    {
                        for (var targetIndex = 0; targetIndex < TargetStorage.Parameters.Count; targetIndex++)
                        {
                            var targetItem = TargetStorage.Parameters[targetIndex];
                            if (CodeTrackerUtils.GetParameter(unassignedElement, targetItem.ParameterKey, out var targetParameter))
                            {
                                CodeTrackerUtils.ReSetParameter(targetParameter);
                            }
                        }
                    }
                }
                resetTransaction.Commit();
            }
            // The reported figure counts the entries in ElementIdsInside across all zones, leaving
            // out zone element ids.
            var assignedElementIds = zones.SelectMany(zone => zone.ElementIdsInside).Except(zoneElementIds.Select(id => id));
            messages.Add(assignedElementIds.Count().ToString() + ResourceStrings.LookupString(110902));
            if (UnassignedElementIds.Any())
            {
                messages.Add(UnassignedElementIds.Count().ToString() + ResourceStrings.LookupString(110848));
            }

            var report = new Report(messages);
            report.ShowDialog();
        }
        catch (Exception exception)
        {
            // Reports the message with the zone and element ids reached so far, and closes the
            // progress dialog if one is set.
            TaskDialog.Show(ResourceStrings.LookupString(108320), exception.Message + Environment.NewLine + errorContext);
            if (_progressDialog != null)
            {
                _progressDialog.CloseIt();
            }
        }
    }

    /// <summary>
    /// Returns false with an empty list when nothing is selected or no selected element passes the
    /// filters; the caller then falls back to a document-wide collector. Selected elements are
    /// filtered by CodeTrackerUtils.ValidCategories rather than by the target filter's categories
    /// and rules.
    /// </summary>
    private bool TryGetSelectedElements(UIDocument uiDocument, LogicalOrFilter outlineFilter, ExclusionFilter exclusionFilter, out List<Element> elements)
    {
        elements = new List<Element>();
        var selectedIds = uiDocument.Selection.GetElementIds();
        if (selectedIds.Count == 0)
        {
            return false;
        }

        elements = new List<Element>();
        var validCategoryFilter = new ElementMulticategoryFilter(CodeTrackerUtils.ValidCategories);
        elements = new FilteredElementCollector(uiDocument.Document, selectedIds).WhereElementIsNotElementType().WherePasses(validCategoryFilter).WherePasses(exclusionFilter).WherePasses(outlineFilter).ToList();
        return elements.Any();
    }

    /// <summary>
    /// Writes each parameter pair of the zone to the element through
    /// CodeTrackerUtils.SetParameterItem. The element id is recorded once for every pair that is
    /// written, so an element with two successful pairs appears twice. Pairs whose write fails are
    /// skipped without recording.
    /// </summary>
    private void AssignZoneParameters(List<ZoneData> zones, int zoneIndex, Element element)
    {
        for (var pairIndex = 0; pairIndex < zones[zoneIndex].ParameterPair.Count(); pairIndex++)
        {
            if (!SharedParameterFactory.ElementIsAvailable(element, out _))
            {
                continue;
            }

            if (!CodeTrackerUtils.SetParameterItem(element, zones[zoneIndex], pairIndex))
            {
                continue;
            }

            zones[zoneIndex].ElementIdsInside.Add(element.Id);
        }
    }

    /// <summary>
    /// Returns a new filter holding the union of the ids already excluded and every id recorded
    /// inside any zone, without duplicates.
    /// </summary>
    private static ExclusionFilter ExcludeZoneElements(ExclusionFilter exclusionFilter, List<ZoneData> zones)
    {
        var excludedIds = exclusionFilter.GetIdsToExclude();
        var insideIds = zones.SelectMany(zone => zone.ElementIdsInside);
        var combinedIds = new List<ElementId>();
        combinedIds.AddRange(insideIds);
        combinedIds.AddRange(excludedIds);
        return new ExclusionFilter(combinedIds.Distinct().ToList());
    }

    /// <summary>
    /// The returned filter holds only the distinct ids passed in.
    /// </summary>
    private static ExclusionFilter CreateExclusionFilter(ExclusionFilter exclusionFilter, List<ElementId> ids)
    {
        exclusionFilter.GetIdsToExclude();
        var combinedIds = new List<ElementId>();
        combinedIds.AddRange(ids);
        return new ExclusionFilter(combinedIds.Distinct().ToList());
    }

    /// <summary>
    /// Null and invalid ids return false before the lookup, so they never match an entry in ids.
    /// </summary>
    private bool ContainsValidId(ICollection<ElementId> ids, ElementId id)
    {
        if (id == null)
        {
            return false;
        }

        if (id == ElementId.InvalidElementId)
        {
            return false;
        }

        return ids.Contains(id);
    }

    /// <summary>
    /// The zone boundary is converted to UV points on every call. The element's point comes from
    /// TryGetElementPoint, so the test is only as good as that representative point.
    /// </summary>
    private bool IsInsideZone(Element element, ZoneData zone, out XYZ point)
    {
        var boundaryPoints = CurveloopExtensionMethods.ToUVPoints(zone.ZoneBottomBoundary);
        if (!TryGetElementPoint(element, out var planPoint, out point))
        {
            return false;
        }

        return _pointInPoly.PolygonContains(boundaryPoints, planPoint);
    }

    /// <summary>
    /// Same plan test as IsInsideZone, but against a polygon the caller has already converted.
    /// </summary>
    private bool IsInsidePolygon(Element element, List<UV> polygon, out XYZ point)
    {
        if (!TryGetElementPoint(element, out var planPoint, out point))
        {
            return false;
        }

        return _pointInPoly.PolygonContains(polygon, planPoint);
    }

    /// <summary>
    /// Curtain walls are always hosts. The categories in _dependentHostCategories count only when
    /// the document has rebar or wall sweeps. A roof counts when its type's family name equals the
    /// looked-up resource string.
    /// </summary>
    private bool IsDependentHost(Element element)
    {
        var wall = element as Wall;
        if (wall != null && wall.WallType.Kind == WallKind.Curtain)
        {
            return true;
        }

        if (HasRebar || HasWallSweeps)
        {
            if (_dependentHostCategories.Contains(element.Category.Id))
            {
                return true;
            }
        }

        var roof = element as RoofBase;
        return roof != null && roof.RoofType.FamilyName == ResourceStrings.LookupString(35227);
    }

    /// <summary>
    /// For a non-host the method returns false with an empty list. For a host the dependents in the
    /// filtered categories are deduplicated, and the result is true only if at least one remains.
    /// </summary>
    private bool TryGetDependentElements(Element element, ElementMulticategoryFilter dependentFilter, out IList<ElementId> dependentIds)
    {
        dependentIds = new List<ElementId>();
        if (!IsDependentHost(element))
        {
            return false;
        }

        dependentIds = element.GetDependentElements(dependentFilter);
        dependentIds = dependentIds.Distinct().ToList();
        return dependentIds.Count > 0;
    }

    private ElementMulticategoryFilter CreateExcludedCategoryFilter()
    {
        return new ElementMulticategoryFilter(_excludedCategories);
    }

    /// <summary>
    /// Picks one point that stands for the element, in this order. For point-located elements: a
    /// hosted point on an exterior wall, the geometry box origin for in-place families, or the
    /// location point. For curve-located elements: the exterior wall offset midpoint, or the curve
    /// midpoint. Then a hosted point for unlocated family instances, and finally the model
    /// bounding-box center. It returns false only when no bounding box exists.
    /// </summary>
    private bool TryGetElementPoint(Element element, out UV planPoint, out XYZ point)
    {
        planPoint = null;
        point = null;
        if (element.Location is LocationPoint locationPoint)
        {
            // Instances hosted on exterior walls are placed on the wall's offset curve rather than
            // at their own insertion point, so a door or window is judged by a point beside its
            // host wall's face.
            if (element is FamilyInstance hostedInstance && TryGetHostedOnWallPoint(hostedInstance, out point))
            {
                planPoint = new UV(point.X, point.Y);
                return true;
            }

            point = locationPoint.Point;
            if (element is FamilyInstance familyInstance && familyInstance.Symbol.Family.IsInPlace)
            {
                try
                {
                    // For in-place families the insertion point can sit anywhere, so the point is
                    // replaced by the origin of the united solid's bounding-box transform. Any
                    // geometry or union failure keeps the location point.
                    var solids = FlattenSolids(element.get_Geometry(new Options()));
                    if (solids != null && solids.Count > 0)
                    {
                        var unitedSolid = SolidUtilities.UniteSolids(solids);
                        point = unitedSolid.GetBoundingBox().Transform.Origin;
                    }
                }
                catch
                {
                    // ignored
                }
            }

            planPoint = new UV(point.X, point.Y);
            return true;
        }

        if (element.Location is LocationCurve locationCurve)
        {
            if (element is Wall wall && TryGetWallOffsetPoint(wall, out point))
            {
                planPoint = new UV(point.X, point.Y);
                return true;
            }

            // Normalized parameter 0.5 is the parametric midpoint of the curve. For a line from
            // (0,0,0) to (10,0,0) it gives (5,0,0).
            point = locationCurve.Curve.Evaluate(0.5, true);
            planPoint = new UV(point.X, point.Y);
            return true;
        }

        if (element.Location == null && element is FamilyInstance unlocatedInstance && TryGetHostedOnWallPoint(unlocatedInstance, out point))
        {
            planPoint = new UV(point.X, point.Y);
            return true;
        }

        // Last resort for elements without a usable location. The box is converted to model
        // coordinates before its center is taken.
        var boundingBox = element.get_BoundingBox(null);
        if (boundingBox == null)
        {
            return false;
        }

        boundingBox = Utils.BoundingBoxInModelCoordinate(boundingBox);
        point = BoundingBoxXyzExtensionMethods.Center(boundingBox);
        planPoint = new UV(point.X, point.Y);
        return true;
    }

    /// <summary>
    /// Only instances hosted by exterior walls qualify. The instance's box center is dropped to the
    /// offset curve's height so that the facing line and the curve lie in the same plane. The first
    /// intersection along the facing orientation becomes the point, and any result other than
    /// Overlap gives false.
    /// </summary>
    private bool TryGetHostedOnWallPoint(FamilyInstance familyInstance, out XYZ point)
    {
        point = null;
        var hostWall = familyInstance.Host as Wall;
        if (hostWall == null)
        {
            return false;
        }

        if (hostWall.WallType.Function != WallFunction.Exterior)
        {
            return false;
        }

        var offsetCurve = GetWallOffsetCurve(hostWall);
        var center = BoundingBoxXyzExtensionMethods.Center(familyInstance.get_BoundingBox(null));
        center = new XYZ(center.X, center.Y, offsetCurve.Evaluate(0.5, true).Z);
        var facingLine = Utils.CreateIntersectLine(center, familyInstance.FacingOrientation);
        if (offsetCurve.Intersect(facingLine, out var intersections) == SetComparisonResult.Overlap)
        {
            var intersection = intersections[0];
            point = intersection.XYZPoint;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Non-exterior walls return false so the caller uses the plain location-curve midpoint.
    /// Exterior walls use the midpoint of their offset curve.
    /// </summary>
    private bool TryGetWallOffsetPoint(Wall wall, out XYZ point)
    {
        point = null;
        if (wall.WallType.Function != WallFunction.Exterior)
        {
            return false;
        }

        var offsetCurve = GetWallOffsetCurve(wall);
        point = offsetCurve.Evaluate(0.5, true);
        return true;
    }

    /// <summary>
    /// Offsets the wall's location line by half the type width plus a margin: 0.5 m for curtain
    /// walls and 0.05 m for others, converted to feet. For a 0.984 ft thick basic wall that is
    /// 0.492 + 0.164 = 0.656 ft. It requires the wall to have a LocationCurve.
    /// </summary>
    private Curve GetWallOffsetCurve(Wall wall)
    {
        var locationCurve = wall.Location as LocationCurve;
        var offset = wall.WallType.Width / 2;
        offset += wall.WallType.Kind == WallKind.Curtain ? UnitUtils.ConvertToInternalUnits(0.5, UnitTypeId.Meters) : UnitUtils.ConvertToInternalUnits(0.05, UnitTypeId.Meters);
        return locationCurve.Curve.CreateOffset(offset, XYZ.BasisZ);
    }

    /// <summary>
    /// Similar to TryGetElementPoint, but exterior walls are checked before any location type, and
    /// every result is lifted by the short-curve tolerance. When the element has no bounding box it
    /// returns fallbackPoint instead of null.
    /// </summary>
    private XYZ GetElementReferencePoint(Element element)
    {
        var fallbackPoint = new XYZ(-10000, -10000, -10000);
        var raise = new XYZ(0, 0, element.Document.Application.ShortCurveTolerance);
        var wall = element as Wall;
        if (wall != null && wall.WallType.Function == WallFunction.Exterior)
        {
            var wallCurve = wall.Location as LocationCurve;
            double offset;
            offset = wall.WallType.Width / 2;
            offset += wall.WallType.Kind == WallKind.Curtain ? UnitUtils.ConvertToInternalUnits(0.5, UnitTypeId.Meters) : UnitUtils.ConvertToInternalUnits(0.05, UnitTypeId.Meters);
            return wallCurve.Curve.CreateOffset(offset, XYZ.BasisZ).Evaluate(0.5, true).Add(raise);
        }

        if (element.Location is LocationPoint locationPoint)
        {
            return locationPoint.Point.Add(raise);
        }

        if (element.Location is LocationCurve locationCurve)
        {
            return locationCurve.Curve.Evaluate(0.5, true).Add(raise);
        }

        var boundingBox = element.get_BoundingBox(null);
        if (boundingBox == null)
        {
            return fallbackPoint;
        }
        boundingBox = Utils.BoundingBoxInModelCoordinate(boundingBox);
        return BoundingBoxXyzExtensionMethods.Center(boundingBox).Add(raise);
    }

    /// <summary>
    /// Negative ids are read as BuiltInParameter values. Non-negative ids must resolve to a
    /// SharedParameterElement whose GUID also exists in the element's document. An empty or null
    /// string counts as failure, so true always means a non-empty value.
    /// </summary>
    private bool TryGetParameterStringById(Element element, int parameterId, out string value)
    {
        value = null;
        var id = new ElementId(parameterId);
        if (id == null || id == ElementId.InvalidElementId)
        {
            return false;
        }

        Parameter parameter = null;
        if (id.IntegerValue < 0)
        {
            var builtInParameter = (BuiltInParameter)id.IntegerValue;
            parameter = element.get_Parameter(builtInParameter);
        }
        else if (ActiveDocument.GetElement(id) is SharedParameterElement sharedParameter && SharedParameterElement.Lookup(element.Document, sharedParameter.GuidValue) != null)
        {
            parameter = element.get_Parameter(sharedParameter.GuidValue);
        }

        if (parameter == null)
        {
            return false;
        }

        value = parameter.AsString();
        return !string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// LookupParameter returns the first parameter with that name, so duplicate names resolve to
    /// whichever Revit returns first. Empty values count as failure.
    /// </summary>
    private bool TryGetParameterStringByName(Element element, string parameterName, out string value)
    {
        value = null;
        if (string.IsNullOrEmpty(parameterName))
        {
            return false;
        }

        var parameter = element.LookupParameter(parameterName);
        if (parameter == null)
        {
            return false;
        }

        value = parameter.AsString();
        return !string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// When ZoneStorage.ElementFilter is -1, the boundary comes from the element's scope-box
    /// footprint. Otherwise rooms and spaces use their center boundary, and site sub-regions and
    /// building pads use the first loop of their own boundary. Whenever these fail or do not apply,
    /// the method falls through to the bottom face of the element's largest solid.
    /// </summary>
    private bool TryGetZoneBoundary(Element element, Options options, out CurveLoop boundary)
    {
        boundary = null;
        if (ZoneStorage.ElementFilter == -1)
        {
            if (BoundingBoxUtil.GetScopeBoxFootprint(element, out boundary))
            {
                return true;
            }
        }
        else
        {
            if (element is SpatialElement spatialElement)
            {
                var boundaryOptions = CodeTrackerUtils.GetSpatialElementBoundaryOptions(spatialElement);
                // Rooms and MEP spaces are switched to the center boundary location, overriding
                // whatever GetSpatialElementBoundaryOptions chose.
                if ((element.Category.Id == new ElementId(BuiltInCategory.OST_Rooms)) || (element.Category.Id == new ElementId(BuiltInCategory.OST_MEPSpaces)))
                {
                    boundaryOptions.SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Center;
                }

                if (TryGetSpatialBoundary(spatialElement, boundaryOptions, out boundary))
                {
                    return true;
                }
            }
            else
            {
                var topographySurface = element as Autodesk.Revit.DB.Architecture.TopographySurface;
                if (topographySurface != null && topographySurface.IsSiteSubRegion)
                {
                    var subRegionBoundary = topographySurface.AsSiteSubRegion().GetBoundary();
                    boundary = subRegionBoundary[0];
                    return true;
                }

                var buildingPad = element as Autodesk.Revit.DB.Architecture.BuildingPad;
                if (buildingPad != null)
                {
                    var padBoundary = buildingPad.GetBoundary();
                    boundary = padBoundary[0];
                    return true;
                }
            }
        }

        var solids = Utils.GetElementSolids(element.get_Geometry(options));
        if (solids == null || solids.Count == 0)
        {
            return false;
        }

        // Sorting by volume and taking the last element picks the largest solid, so small attached
        // pieces do not supply the footprint.
        var bottomFace = Utils.GetBottomFace(solids.OrderBy(solid => solid.Volume).Last());
        if (bottomFace == null)
        {
            return false;
        }

        var loops = bottomFace.GetEdgesAsCurveLoops();
        if (loops == null)
        {
            return false;
        }

        if (loops.Count <= 0)
        {
            return false;
        }

        boundary = loops[0];
        return true;
    }

    /// <summary>
    /// Any exception from the IFC boundary utility is turned into false. Only the first returned
    /// loop is used.
    /// </summary>
    private bool TryGetSpatialBoundary(SpatialElement spatialElement, SpatialElementBoundaryOptions boundaryOptions, out CurveLoop boundary)
    {
        boundary = null;
        IList<CurveLoop> loops = new List<CurveLoop>();
        try
        {
            loops = ExporterIFCUtils.GetRoomBoundaryAsCurveLoopArray(spatialElement, boundaryOptions, true);
        }
        catch
        {
            return false;
        }

        if (loops.Count <= 0)
        {
            return false;
        }

        boundary = loops[0];
        return true;
    }

    private void IncrementProgress(ProgressDialog progressDialog)
    {
        progressDialog?.ProgressIncrement(1);
    }

    /// <summary>
    /// Returns a fresh empty list when cancellation is pending, and otherwise the same instance.
    /// Callers detect cancellation by comparing the result with their list by reference.
    /// </summary>
    private List<Element> CheckCancel(ProgressDialog progressDialog, List<Element> elements)
    {
        if (progressDialog?.CancelPending == true)
        {
            return new List<Element>();
        }

        return elements;
    }

    /// <summary>
    /// For each zone it gathers candidates and keeps those contained in the zone's united solid:
    /// elements of valid categories whose geometry intersects the zone, plus hosted-category and
    /// curve elements found by bounding box. It then adds rooms, rebar and curtain elements from
    /// CollectElementsInSolid, and returns only zones that hold at least one element. A cancel
    /// discards every container built so far.
    /// </summary>
    public List<ZoneContainer> CollectZones(IList<Element> zones, ProgressDialog progressDialog)
    {
        if (progressDialog != null)
        {
            progressDialog.SetNumberOfFunctionsUsingProgressBar(zones.Count);
        }

        var validCategoryFilter = new ElementMulticategoryFilter(CodeTrackerUtils.ValidCategories);
        Options options = new Options();
        options.ComputeReferences = true;
        options.DetailLevel = ViewDetailLevel.Fine;
        var containers = new List<ZoneContainer>();
        // Accumulates ids across all zones, so walls and curtain systems already collected for an
        // earlier zone are excluded when later zones query them.
        var collectedIds = new List<ElementId>();
        foreach (var zone in zones)
        {
            var zoneOutline = ToOutline(zone.get_BoundingBox(null));
            var zoneFilter = CreateOutlineFilter(zoneOutline);
            var container = new ZoneContainer
            {
                TheZone = zone
            };
            var candidates = CollectIntersectingElements(zone, validCategoryFilter).ToElements();
            foreach (var hostedElement in CollectHostedElements(zoneFilter))
            {
                candidates.Add(hostedElement);
            }
            foreach (var curveElement in CollectCurveElements(zoneFilter))
            {
                candidates.Add(curveElement);
            }
            // The bar is reset for each zone to count that zone's candidates.
            if (progressDialog != null)
            {
                progressDialog.ProgressValue = 0;
                progressDialog.ProgressMin = 0;
                progressDialog.ProgressMax = candidates.Count;
                progressDialog.IncrementFunctionIndex();
            }
            var zoneSolid = GetElementSolid(zone, options);
            var solidOutline = ToOutline(zoneSolid.GetBoundingBox());
            foreach (var candidate in candidates)
            {
                IncrementProgress(progressDialog);
                if (progressDialog != null && progressDialog.CancelPending)
                {
                    return new List<ZoneContainer>();
                }
                var candidateSolids = GetElementSolids(candidate, options);
                // Elements without solid geometry, such as lines, are judged by their view
                // bounding box. The box must fit inside the zone solid's outline within 0.1 ft,
                // and a null box drops the element.
                if (candidateSolids.Count == 0)
                {
                    var boundingBox = candidate.get_BoundingBox(GraphicalView);
                    if (boundingBox != null)
                    {
                        var min = boundingBox.Transform.OfPoint(boundingBox.Min);
                        var max = boundingBox.Transform.OfPoint(boundingBox.Max);
                        var candidateOutline = new Outline(min, max);
                        if (!solidOutline.ContainsOtherOutline(candidateOutline, 0.1))
                        {
                            continue;
                        }

                        container.ElementsInZone.Add(candidate);
                        collectedIds.Add(candidate.Id);
                    }
                }
                else
                {
                    // Every usable solid must be contained for the element to be kept. Null,
                    // zero-volume or edgeless solids are skipped, so an element whose solids are
                    // all skipped is kept.
                    var add = true;
                    foreach (var candidateSolid in candidateSolids)
                    {
                        if (candidateSolid == null || candidateSolid.Volume == 0.0 || candidateSolid.Edges.Size == 0 || candidateSolid.Faces.Size == 0)
                        {
                            continue;
                        }

                        var isContained = IsSolidContained(zoneSolid, candidateSolid, VolumeTolerance);
                        if (!isContained)
                        {
                            add = false;
                            break;
                        }
                    }
                    if (add)
                    {
                        container.ElementsInZone.Add(candidate);
                        collectedIds.Add(candidate.Id);
                    }
                }
            }

            var elementsInSolid = CollectElementsInSolid(zoneSolid, collectedIds, progressDialog);
            if (elementsInSolid.Count > 0)
            {
                container.ElementsInZone.AddRange(elementsInSolid);
            }

            if (container.ElementsInZone.Count <= 0)
            {
                continue;
            }

            containers.Add(container);
        }

        return containers;
    }

    /// <summary>
    /// Unites all solids from the element's geometry. If the Boolean union throws, the largest
    /// single solid is used instead. It returns null when the geometry has no solid with volume.
    /// </summary>
    public Solid GetElementSolid(Element element, Options options)
    {
        var solids = new List<Solid>();
        var geometry = element.get_Geometry(options);

        if (geometry != null)
        {
            solids.AddRange(FlattenSolids(geometry));
        }

        if (solids == null || solids.Count == 0)
        {
            return null;
        }

        try
        {
            return UniteSolidList(solids);
        }
        catch
        {
            return GetLargestSolid(solids);
        }
    }

    /// <summary>
    /// Callers must pass at least one solid; GetElementSolid guarantees this. One solid is returned
    /// as is. Otherwise the first two are united into a new solid, and the rest are merged into
    /// that result in place, which leaves the input solids unchanged.
    /// </summary>
    public Solid UniteSolidList(List<Solid> solids)
    {
        switch (solids.Count)
        {
            case 1:
                return solids[0];

            default:
            {
                var united = UnitePair(solids[0], solids[1]);
                for (var index = 2; index < solids.Count; index++)
                {
                    UniteInto(ref united, solids[index]);
                }

                return united;
            }
        }
    }

    private Solid UnitePair(Solid first, Solid second)
    {
        return BooleanOperationsUtils.ExecuteBooleanOperation(first, second, BooleanOperationsType.Union);
    }

    /// <summary>
    /// Picks by strictly greater volume, so on a tie the earlier solid wins. It returns null if no
    /// solid has positive volume.
    /// </summary>
    private Solid GetLargestSolid(List<Solid> solids)
    {
        Solid largest = null;
        double largestVolume = 0;
        foreach (var solid in solids)
        {
            var volume = solid.Volume;
            var currentLargest = largestVolume;
            if (!(volume > currentLargest))
            {
                continue;
            }

            largestVolume = solid.Volume;
            largest = solid;
        }

        return largest;
    }

    private void UniteInto(ref Solid target, Solid other)
    {
        BooleanOperationsUtils.ExecuteBooleanOperationModifyingOriginalSolid(target, other, BooleanOperationsType.Union);
    }

    /// <summary>
    /// A null geometry gives an empty list, which CollectZones treats as an element without solids.
    /// </summary>
    public List<Solid> GetElementSolids(Element element, Options options)
    {
        var geometry = element.get_Geometry(options);
        if (geometry == null)
        {
            return new List<Solid>();
        }

        return FlattenSolids(geometry);
    }

    /// <summary>
    /// Expands one level of geometry instances, taking their symbol geometry in model coordinates
    /// through the instance transform. Zero-volume solids are dropped. Objects nested inside the
    /// symbol geometry are kept only if they are solids themselves.
    /// </summary>
    public List<Solid> FlattenSolids(GeometryElement geometry)
    {
        var solids = new List<Solid>();
        foreach (var geometryObject in geometry)
        {
            Solid solid;
            if (geometryObject is GeometryInstance instance)
            {
                foreach (var symbolObject in instance.GetSymbolGeometry(instance.Transform))
                {
                    solid = symbolObject as Solid;
                    if (solid == null || Utils.IsZero(solid.Volume))
                    {
                        continue;
                    }

                    solids.Add(solid);
                }

                continue;
            }

            solid = geometryObject as Solid;
            if (solid == null)
            {
                continue;
            }

            if (Utils.IsZero(solid.Volume))
            {
                continue;
            }

            solids.Add(solid);
        }

        return solids;
    }

    /// <summary>
    /// A null element is reported as not flagged instead of reaching the lookup.
    /// </summary>
    public bool HasZoneFlag(Element element)
    {
        if (element != null)
        {
            Parameter flagParameter = null;
            return TryGetZoneFlag(element, out flagParameter);
        }

        return false;
    }

    /// <summary>
    /// The first parameter decides when it exists and has a value. Otherwise the fallback parameter
    /// decides if it has a value. For example, with the first missing and the fallback equal to 1
    /// the result is true, while flagParameter stays null.
    /// </summary>
    public bool TryGetZoneFlag(Element element, out Parameter flagParameter)
    {
        flagParameter = element.LookupParameter(ResourceStrings.LookupString(111029));
        if (flagParameter == null || !flagParameter.HasValue)
        {
            var fallbackParameter = element.LookupParameter(ResourceStrings.LookupString(111019));
            if (fallbackParameter != null && fallbackParameter.HasValue)
            {
                return fallbackParameter.AsInteger() == 1;
            }
        }

        return flagParameter != null && flagParameter.AsInteger() == 1;
    }

    /// <summary>
    /// Searches the zone solid's bounding outline for rooms and spaces, rebar, and curtain walls or
    /// curtain systems, and keeps those judged inside. Any exception ends the search and returns
    /// whatever was found so far. A cancel returns an empty list.
    /// </summary>
    public List<Element> CollectElementsInSolid(Solid zoneSolid, List<ElementId> excludedIds, ProgressDialog progressDialog)
    {
        var boundingBox = zoneSolid.GetBoundingBox();
        var min = boundingBox.Transform.OfPoint(boundingBox.Min);
        var max = boundingBox.Transform.OfPoint(boundingBox.Max);
        var outline = new Outline(min, max);
        var insideFilter = new BoundingBoxIsInsideFilter(outline);
        var intersectsFilter = new BoundingBoxIntersectsFilter(outline);
        var outlineFilter = new LogicalOrFilter(insideFilter, intersectsFilter);
        var found = new List<Element>();
        try
        {
            var boundaryOptions = new SpatialElementBoundaryOptions();
            boundaryOptions.SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish;
            var calculator = new SpatialElementGeometryCalculator(ActiveDocument, boundaryOptions);
            foreach (var candidate in CollectSpatialElements(outlineFilter))
            {
                if (candidate is SpatialElement)
                {
                    if (CheckCancel(progressDialog, found) != found)
                    {
                        return new List<Element>();
                    }
                    IncrementProgress(progressDialog);
                    var spatialElement = candidate as SpatialElement;
                    // Unplaced rooms have no location, and unenclosed ones have zero area; neither
                    // has geometry to test.
                    if (spatialElement.Location == null)
                    {
                        continue;
                    }

                    if (spatialElement.Area == 0.0)
                    {
                        continue;
                    }

                    // Room and space volumes are computed at the finish boundary, then tested for
                    // containment with the same volume tolerance as other solids.
                    var spatialSolid = calculator.CalculateSpatialElementGeometry(spatialElement).GetGeometry();
                    if (spatialSolid == null)
                    {
                        continue;
                    }

                    if (!IsSolidContained(zoneSolid, spatialSolid, VolumeTolerance))
                    {
                        continue;
                    }

                    found.Add(spatialElement);
                }
            }
            foreach (var rebarElement in CollectRebar(outlineFilter))
            {
                if (CheckCancel(progressDialog, found) != found)
                {
                    return new List<Element>();
                }
                IncrementProgress(progressDialog);
                if (IsRebarInside(rebarElement, zoneSolid, outline))
                {
                    found.Add(rebarElement);
                }
            }
            foreach (var candidate in CollectWallsAndCurtainSystems(excludedIds, outlineFilter))
            {
                if (CheckCancel(progressDialog, found) != found)
                {
                    return new List<Element>();
                }
                IncrementProgress(progressDialog);

                // Curtain walls and curtain systems are judged by their view bounding box with Z
                // set to zero, against the zone outline within 0.1 ft. Walls that are not curtain
                // walls fall through to the CurtainSystem check and are skipped.
                if (candidate is Wall wall && wall.WallType.Kind == WallKind.Curtain)
                {
                    var wallBox = wall.get_BoundingBox(GraphicalView);
                    if (wallBox == null)
                    {
                        continue;
                    }

                    var wallMin = wallBox.Transform.OfPoint(wallBox.Min);
                    var wallMax = wallBox.Transform.OfPoint(wallBox.Max);
                    var wallOutline = FlattenOutline(new Outline(wallMin, wallMax));
                    if (!outline.ContainsOtherOutline(wallOutline, 0.1))
                    {
                        continue;
                    }

                    found.Add(wall);
                }
                if (!(candidate is CurtainSystem))
                {
                    continue;
                }

                var systemBox = candidate.get_BoundingBox(GraphicalView);
                if (systemBox == null)
                {
                    continue;
                }

                var systemMin = systemBox.Transform.OfPoint(systemBox.Min);
                var systemMax = systemBox.Transform.OfPoint(systemBox.Max);
                var systemOutline = FlattenOutline(new Outline(systemMin, systemMax));
                if (!outline.ContainsOtherOutline(systemOutline, 0.1))
                {
                    continue;
                }

                found.Add(candidate);
            }
        }
        catch
        {
            // ignored
        }

        return found;
    }

    /// <summary>
    /// Contained means the intersection volume matches the candidate volume within tolerance. For
    /// example, a candidate of 2.0 with an intersection of 1.5 differs by 0.5, so it is not
    /// contained. A failed or null Boolean result also gives false.
    /// </summary>
    public bool IsSolidContained(Solid container, Solid candidate, double tolerance)
    {
        Solid intersection;
        try
        {
            intersection = BooleanOperationsUtils.ExecuteBooleanOperation(container, candidate, BooleanOperationsType.Intersect);
        }
        catch
        {
            return false;
        }
        if (intersection == null)
        {
            return false;
        }

        return Math.Abs(candidate.Volume - intersection.Volume) < tolerance;
    }

    /// <summary>
    /// For Rebar, every curve of its view geometry must lie wholly inside the zone solid: each
    /// inside segment must be as long as its curve. A bar crossing the boundary yields a shorter
    /// segment and fails, and a bar with no curves passes. Rebar containers, rebar in system and
    /// area reinforcement are judged by their flattened view box against the zone outline. Any
    /// other element returns false.
    /// </summary>
    public bool IsRebarInside(Element element, Solid zoneSolid, Outline zoneOutline)
    {
        var intersectionOptions = new SolidCurveIntersectionOptions();
        intersectionOptions.ResultType = SolidCurveIntersectionMode.CurveSegmentsInside;
        Options options = new Options();
        options.View = GraphicalView;
        if (element is Rebar rebar)
        {
            var curves = new List<Curve>();
            foreach (var geometryObject in rebar.get_Geometry(options))
            {
                if (geometryObject is Curve geometryCurve)
                {
                    curves.Add(geometryCurve);
                }
            }

            foreach (var rebarCurve in curves)
            {
                var segments = zoneSolid.IntersectWithCurve(rebarCurve, intersectionOptions);
                if (!segments.Any())
                {
                    return false;
                }

                foreach (var segment in segments)
                {
                    if (!Utils.IsZero(rebarCurve.Length - segment.Length))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        if (!(element is RebarContainer) && !(element is RebarInSystem) && !(element is AreaReinforcement))
        {
            return false;
        }

        var boundingBox = element.get_BoundingBox(GraphicalView);
        var min = boundingBox.Transform.OfPoint(boundingBox.Min);
        var max = boundingBox.Transform.OfPoint(boundingBox.Max);
        var flatOutline = FlattenOutline(new Outline(min, max));
        if (!zoneOutline.ContainsOtherOutline(flatOutline, 0.1))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Sets Z to zero on both corners, keeping only the plan extent.
    /// </summary>
    public Outline FlattenOutline(Outline outline)
    {
        var max = outline.MaximumPoint;
        var min = outline.MinimumPoint;
        return new Outline(FlattenPoint(min), FlattenPoint(max));
    }

    public XYZ FlattenPoint(XYZ point)
    {
        return new XYZ(point.X, point.Y, 0);
    }

    /// <summary>
    /// Maps both corners of the box through its transform into model coordinates.
    /// </summary>
    public Outline ToOutline(BoundingBoxXYZ boundingBox)
    {
        var min = boundingBox.Transform.OfPoint(boundingBox.Min);
        var max = boundingBox.Transform.OfPoint(boundingBox.Max);
        return new Outline(min, max);
    }

    /// <summary>
    /// Matches elements whose bounding box is inside the outline or intersects it.
    /// </summary>
    public LogicalOrFilter CreateOutlineFilter(Outline outline)
    {
        var insideFilter = new BoundingBoxIsInsideFilter(outline);
        var intersectsFilter = new BoundingBoxIntersectsFilter(outline);
        return new LogicalOrFilter(insideFilter, intersectsFilter);
    }

    /// <summary>
    /// Rooms and MEP spaces whose bounding box meets the outline.
    /// </summary>
    public FilteredElementCollector CollectSpatialElements(LogicalOrFilter outlineFilter)
    {
        var categories = new List<BuiltInCategory>();
        categories.Add(BuiltInCategory.OST_Rooms);
        categories.Add(BuiltInCategory.OST_MEPSpaces);
        ElementMulticategoryFilter categoryFilter = new ElementMulticategoryFilter(categories);
        FilteredElementCollector collector = new FilteredElementCollector(ActiveDocument);
        collector.WherePasses(categoryFilter);
        collector.WherePasses(outlineFilter);
        return collector;
    }

    /// <summary>
    /// All four reinforcement classes handled by IsRebarInside.
    /// </summary>
    public FilteredElementCollector CollectRebar(LogicalOrFilter outlineFilter)
    {
        var classFilter = new ElementMulticlassFilter(new List<Type>
            {
                typeof(Rebar),
                typeof(RebarInSystem),
                typeof(RebarContainer),
                typeof(AreaReinforcement)
            });
        var collector = new FilteredElementCollector(ActiveDocument);
        collector.WherePasses(classFilter);
        collector.WherePasses(outlineFilter);
        return collector;
    }

    /// <summary>
    /// These categories are gathered by bounding box and added to the geometry-intersection
    /// candidates in CollectZones.
    /// </summary>
    public FilteredElementCollector CollectHostedElements(LogicalOrFilter outlineFilter)
    {
        var categoryFilter = new ElementMulticategoryFilter(
            new List<BuiltInCategory>
            {
                BuiltInCategory.OST_StructConnections,
                BuiltInCategory.OST_StructuralTruss,
                BuiltInCategory.OST_IOSModelGroups,
                BuiltInCategory.OST_Entourage
            });
        return new FilteredElementCollector(ActiveDocument).WherePasses(categoryFilter).WherePasses(outlineFilter);
    }

    /// <summary>
    /// Curve elements are gathered by bounding box and then judged in CollectZones by their view
    /// box, since they have no solids.
    /// </summary>
    public FilteredElementCollector CollectCurveElements(LogicalOrFilter outlineFilter)
    {
        var classFilter = new ElementMulticlassFilter(new List<Type> { typeof(CurveElement) });
        return new FilteredElementCollector(ActiveDocument).WherePasses(classFilter).WherePasses(outlineFilter);
    }

    /// <summary>
    /// The exclusion is applied only when ids are given; with none, all walls and curtain systems
    /// in the outline are returned.
    /// </summary>
    public FilteredElementCollector CollectWallsAndCurtainSystems(ICollection<ElementId> excludedIds, LogicalOrFilter outlineFilter)
    {
        var classFilter = new ElementMulticlassFilter(new List<Type>
        {
            typeof(Wall),
            typeof(CurtainSystem)
        });
        ExclusionFilter exclusionFilter = null;
        if (excludedIds.Count > 0)
        {
            exclusionFilter = new ExclusionFilter(excludedIds);
        }

        var collector = new FilteredElementCollector(ActiveDocument);
        collector.WherePasses(classFilter);
        collector.WherePasses(outlineFilter);
        if (exclusionFilter != null)
        {
            collector.WherePasses(exclusionFilter);
        }
        return collector;
    }

    /// <summary>
    /// Keeps non-type elements in the given categories whose geometry intersects the element. The
    /// second argument false keeps the test uninverted. It queries the element's own document.
    /// </summary>
    public FilteredElementCollector CollectIntersectingElements(Element element, ElementMulticategoryFilter categoryFilter)
    {
        var intersectsFilter = new ElementIntersectsElementFilter(element, false);
        var collector = new FilteredElementCollector(element.Document);
        collector.WhereElementIsNotElementType();
        collector.WherePasses(categoryFilter);
        collector.WherePasses(intersectsFilter);
        return collector;
    }

    #endregion Methods
}
