/*
 * Static Revit API helpers that answer classification questions about model elements: which
 * built-in categories a category selection or a saved parameter filter covers, whether an element
 * belongs to a curtain wall or a hosted railing, which element hosts another, and which duct
 * system a family's connectors carry. Element searches run an ElementParameterFilter over a
 * FilteredElementCollector limited to instances. The category helpers read shared static lists
 * such as ValidCategories and CabletrayConduitCategories, so these must be filled before those
 * helpers run. The parameter helpers turn built-in and document parameter ids into name-sorted
 * display items, or into ParameterData records keyed by the built-in's integer value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Parameter = Autodesk.Revit.DB.Parameter;
using Task = System.Threading.Tasks.Task;
using Transform = Autodesk.Revit.DB.Transform;
using UnitTypeId = Autodesk.Revit.DB.ForgeTypeId;
namespace CodeTracker
{
    public static partial class CodeTrackerUtils
    {
        public static readonly string _Auto;
        public static readonly string _None;
        public static readonly string _SubDivision;
        public static readonly string _UseMapping;
        public static readonly string _ElementName;
        public static readonly string _Default;
        public static readonly string _LocationElem;
        public static readonly string _LocationProject;
        public static readonly string _CurtainWalls;
        public static readonly string _Global;
        public static readonly string AppFolder;
        public static readonly string _NamePrefix;
        public static readonly string _FilterPrefix;
        public static readonly string _ElectricalSystemPrefix;
        /// <summary>
        /// Kept apart from the readonly excludedCategoryIds field further down; the two names
        /// differ only in the case of the first letter.
        /// </summary>
        private static List<ElementId> ExcludedCategoryIds;
        private static int cachedIndex;
        /// <summary>
        /// Maps each MEP system classification to a Type; callers read and fill it, so it is shared
        /// by every user of this class.
        /// </summary>
        public static Dictionary<MEPSystemClassification, Type> MEPSystemClassifications;
        public static List<int> HostedCategories;
        private static ParameterData DefaultPriSysClassData;
        private static ParameterData DefaultCompClassData;
        public static List<string> ReadOnlySystemParameters;
        private static string activeDocumentPath;
        public static List<Type> CompoundStructuralTypes;
        public static List<Type> CompoundNonStructuralTypes;
        public static List<ElementId> NoMEPNameCategories;
        /// <summary>
        /// GetCategories returns this very list, not a copy, when the selection names
        /// CableTrayConduitBase, so any caller that changes the returned list also changes this
        /// field.
        /// </summary>
        public static List<BuiltInCategory> CabletrayConduitCategories;
        public static List<BuiltInCategory> DependentCategories;
        public static List<BuiltInCategory> SystemDependentCategories;
        public static ICollection<BuiltInCategory> SystemCategories;
        /// <summary>
        /// GetFilterCategories keeps only filter categories found in this collection; it must be
        /// non-null before that method runs, or Contains throws.
        /// </summary>
        public static ICollection<BuiltInCategory> ValidCategories;
        private static readonly List<ElementId> excludedCategoryIds;
        public static List<ElementId> UnSupportedZoneCategories;
        public static List<ElementId> ExcludedInDropDowns;
        /// <summary>
        /// Holds one shared-parameter GUID; the constant below indexes into this array.
        /// </summary>
        internal static readonly Guid[] InitParameterDefs = { ParameterIds.RefString };
        /// <summary>
        /// Index 0 is the only valid index while InitParameterDefs holds a single GUID.
        /// </summary>
        internal const int INT_IDX_CODE_CHECK_PARAM_SP_DEF_IDX = 0;

        /// <summary>
        /// Plain wrapper over the static cachedIndex, so the value is shared by all callers in the
        /// process.
        /// </summary>
        private static int CachedIndexValue
        {
            get { return cachedIndex; }
            set { cachedIndex = value; }
        }

        /// <summary>
        /// Uses ordinary string equality, so the comparison is case-sensitive, and two null paths
        /// count as unchanged.
        /// </summary>
        public static bool ActiveProjectUnChanged(string currentDocPath, string docPath)
        {
            return currentDocPath == docPath;
        }

        /// <summary>
        /// Ludicrous turns on both detection kinds, so it returns true here and in
        /// UseRuleSetDetection.
        /// </summary>
        public static bool UseBuiltInDetection(ClassificationMode mode)
        {
            return mode == ClassificationMode.Ludicrous ||
                   mode == ClassificationMode.BuiltInOnly;
        }

        public static bool UseRuleSetDetection(ClassificationMode mode)
        {
            return mode == ClassificationMode.Ludicrous ||
                   mode == ClassificationMode.RuleSetsOnly;
        }

        /// <summary>
        /// Returns false both when the id matches no element and when the element is not a
        /// ParameterFilterElement; pfe is null in either case.
        /// </summary>
        public static bool GetParameterFilterElement(Document doc, int id,
            out ParameterFilterElement pfe)
        {
            pfe = doc.GetElement(new ElementId(id)) as ParameterFilterElement;
            return pfe != null;
        }

        /// <summary>
        /// The sign of SelectionId picks the branch: a negative id is taken as a built-in category
        /// value, and a non-negative id as the id of a ParameterFilterElement. The
        /// CableTrayConduitBase name check sits between the two.
        /// </summary>
        public static bool GetCategories(Document doc, CodeTrackerStorageEx Settings,
            out List<BuiltInCategory> BuiltInCats)
        {
            BuiltInCats = new List<BuiltInCategory>();
            var selectionId = Settings.CategoryItem.SelectionId;
            // For example, a SelectionId of -2000011 gives a one-item list holding that value cast
            // to BuiltInCategory, with no lookup in the document.
            if (selectionId < 0)
            {
                BuiltInCats = new List<BuiltInCategory>()
                {
                    (BuiltInCategory) Settings.CategoryItem.SelectionId
                };
            }
            else if (Settings.CategoryItem.Name ==
                     typeof(CableTrayConduitBase).Name)
            {
                BuiltInCats = CabletrayConduitCategories;
            }
            else if (GetFilterCategories(doc, Settings.CategoryItem.SelectionId,
                out var bics, out _))
            {
                BuiltInCats = bics;
            }
            else
            {
                // Reached when the id is not a filter, or when none of the filter's categories are
                // in ValidCategories; BuiltInCats is then left as an empty list.
                return false;
            }

            return true;
        }

        /// <summary>
        /// The element must have a category, because Category is dereferenced without a null check.
        /// Doors and windows count only when hosted by a curtain-kind wall. Any element in the
        /// curtain wall panel category counts. Railing categories count only when HasRailingHost
        /// finds a host.
        /// </summary>
        public static bool IsCurtainMember(Element elem)
        {
            var category = elem.Category;
            var builtInCategory = (BuiltInCategory) category.Id.IntegerValue;
            switch (builtInCategory)
            {
                case BuiltInCategory.OST_Doors:
                case BuiltInCategory.OST_Windows:

                    if (builtInCategory == BuiltInCategory.OST_Doors
                        || builtInCategory == BuiltInCategory.OST_Windows)
                    {
                        if (elem is FamilyInstance fi
                            && fi.Host is Wall w)
                        {
                            return w.WallType.Kind == WallKind.Curtain;
                        }
                    }

                    return false;
                default:
                    if (category.Id == new ElementId(BuiltInCategory.OST_CurtainWallPanels))
                    {
                        return true;
                    }

                    // GetRailingCategories builds a new list on every call, so this check
                    // allocates each time.
                    if (GetRailingCategories().Contains(builtInCategory))
                    {
                       return HasRailingHost(elem);
                    }
                    break;
            }

            return false;
        }

        private static List<BuiltInCategory> GetRailingCategories()
        {
            return new List<BuiltInCategory>()
            {
                BuiltInCategory.OST_RailingHandRail,
                BuiltInCategory.OST_RailingTopRail,
                BuiltInCategory.OST_StairsRailing,
                BuiltInCategory.OST_StairsRailingBaluster,
                BuiltInCategory.OST_RailingSupport,
            };
        }

        /// <summary>
        /// Tests each railing type in turn and returns true at the first one that reports a valid
        /// host. A ContinuousRail whose HostRailingId is null or InvalidElementId gives no host;
        /// for a Railing, HasHost decides.
        /// </summary>
        private static bool HasRailingHost(Element elem)
        {
            if (elem is ContinuousRail cr)
            {
                if (cr.HostRailingId == null)
                {
                    return false;
                }

                if (cr.HostRailingId != ElementId.InvalidElementId)
                {
                    return true;
                }
            }

            if (elem is Railing r)
            {
                if (r.HasHost)
                {
                    return true;
                }
            }

            if (elem is TopRail tr)
            {
                if (tr.HostRailingId != null && tr.HostRailingId != ElementId.InvalidElementId)
                {
                    return true;
                }
            }
            if (elem is HandRail hr)
            {
                if (hr.HostRailingId == null)
                {
                    return false;
                }

                if (hr.HostRailingId != ElementId.InvalidElementId)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Same door and window test as in IsCurtainMember, but with no panel or railing cases:
        /// every other category returns false.
        /// </summary>
        public static bool IsDoorWinCurtainMember(Element elem)
        {
            var category = elem.Category;
            var builtInCategory = (BuiltInCategory) category.Id.IntegerValue;
            switch (builtInCategory)
            {
                case BuiltInCategory.OST_Doors:
                case BuiltInCategory.OST_Windows:

                    if (builtInCategory == BuiltInCategory.OST_Doors
                        || builtInCategory == BuiltInCategory.OST_Windows)
                    {
                        if (elem is FamilyInstance fi
                            && fi.Host is Wall w)
                        {
                            return w.WallType.Kind == WallKind.Curtain;
                        }
                    }

                    return false;
                default:
                    return false;
            }

        }

        /// <summary>
        /// Only the curtain wall panel category can pass. Within it, a Wall qualifies only if its
        /// type has the "CT_Mullion Member" parameter with integer value 1, while a non-wall panel
        /// element always qualifies.
        /// </summary>
        public static bool IsWallCurtainMember(CodeStructure item)
        {
            long iid = item.Element.Category.Id.IntegerValue;
            var iidCurtainPanels = (long) BuiltInCategory.OST_CurtainWallPanels;
            if (iid != iidCurtainPanels)
            {
                return false;
            }

            if (item.Element is Wall wall)
            {
                // LookupParameter matches by name, so a type with no parameter of this name falls
                // through to false.
                var param = wall.WallType.LookupParameter("CT_Mullion Member");
                if (param != null)
                {
                    return param.AsInteger() == 1;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Casting each category id straight to BuiltInCategory assumes built-in ids; an id not in
        /// ValidCategories is dropped quietly. pfe stays set even when the method returns false
        /// because nothing survived the filter.
        /// </summary>
        public static bool GetFilterCategories(Document doc, int iid,
            out List<BuiltInCategory> bics, out ParameterFilterElement pfe)
        {
            bics = new List<BuiltInCategory>();
            var id = new ElementId(iid);
            if (!(doc.GetElement(id) is ParameterFilterElement elem))
            {
                pfe = null;

                return false;
            }

            pfe = elem;

            var ids = pfe.GetCategories();

            foreach (var categoryId in ids)
            {
                var categoryValue = categoryId.IntegerValue;
                var bic = (BuiltInCategory) categoryValue;
                if (!ValidCategories.Contains(bic))
                {
                    continue;
                }

                bics.Add(bic);
            }

            // A filter whose categories are all outside ValidCategories returns false, just like a
            // missing filter.
            return bics.Any();
        }

        public static List<Element> GetElementsEqualsValue(Document doc,
            ElementId idParameter, string value)
        {
            // Matches only instances whose string parameter equals value exactly, using
            // FilterStringEquals; element types are excluded by GetFilteredElements.
            var paramFilter = GetStringEqualsFilter(idParameter, value);
            return GetFilteredElements(doc, paramFilter);
        }

        public static List<Element> GetElementsHasValue(Document doc,
            ElementId idParameter)
        {
            // HasValueFilterRule passes elements where the parameter exists and has a value set,
            // so elements with an empty value are left out.
            var paramFilter = GetHasValueFilter(idParameter);
            return GetFilteredElements(doc, paramFilter);
        }

        public static ElementParameterFilter GetHasValueFilter(
            ElementId idParameter)
        {
            var rule = new HasValueFilterRule(idParameter);
            return new ElementParameterFilter(rule);
        }

        public static ElementParameterFilter GetStringEqualsFilter(
            ElementId idParameter, string value)
        {
            var vp = new ParameterValueProvider(idParameter);
            FilterStringRuleEvaluator fe = new FilterStringEquals();
            var frule = new FilterStringRule(vp, fe, value);

            return new ElementParameterFilter(frule);
        }

        public static List<Element> GetFilteredElements(Document doc,
            ElementFilter filter)
        {
            // WhereElementIsNotElementType runs first, so the parameter filter never sees type
            // elements.
            return new FilteredElementCollector(doc).WhereElementIsNotElementType()
                .WherePasses(filter).ToList();
        }

        /// <summary>
        /// Builds a new list on each call, so callers may change the result without touching any
        /// shared state.
        /// </summary>
        public static List<BuiltInCategory> HiddenCategories()
        {
            return new List<BuiltInCategory>()
            {
                BuiltInCategory.OST_StairsLandings,
                BuiltInCategory.OST_StairsRuns,
                BuiltInCategory.OST_StairsStringerCarriage,
                BuiltInCategory.OST_RailingHandRail,
                BuiltInCategory.OST_CurtaSystem,
            };
        }

        /// <summary>
        /// The order of the cases matters: the first matching type pattern wins. Panels, stair runs
        /// and landings report their parent directly. Rebar goes through GetRebarHost. A wall looks
        /// up its stacked-wall owner. A railing or a continuous rail resolves the host element
        /// through the document.
        /// </summary>
        public static bool GetHost(Element element, out Element host)
        {
            host = null;
            switch (element)
            {
                case null:
                    host = null;
                    return false;

                case Panel p:
                    host = p.Host;
                    return host != null;

                case Rebar r:
                    if (GetRebarHost(element, out host))
                    {
                        return true;
                    }

                    break;
                case Wall w:
                    ElementId id = w.StackedWallOwnerId;
                    if (id != null)
                    {
                        host = element.Document.GetElement(id);
                        return host != null;
                    }

                    break;
                case Railing r:
                    if (r.HasHost)
                    {
                        host = element.Document.GetElement(r.HostId);
                        return host != null;
                    }

                    break;
                case ContinuousRail cr:
                    // A continuous rail's host is found in two steps: first its parent Railing,
                    // then the railing's HostId. If HostRailingId does not resolve to a Railing,
                    // the method gives false.
                    var railing = element.Document.GetElement(cr.HostRailingId) as Railing;
                    if (railing != null && railing.HostId != null)
                    {
                        host = element.Document.GetElement(railing.HostId);
                        return host != null;
                    }

                    break;
                case StairsRun sr:
                    host = sr.GetStairs();
                    return host != null;
                case StairsLanding sl:
                    host = sl.GetStairs();
                    return host != null;
                default:
                    if (IsNamedFamilyType(element))
                    {
                        return host != null;
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// True only for elements in the stringer/carriage category whose type's family is named
        /// exactly "P_Elbow"; an element with no resolvable ElementType gives false.
        /// </summary>
        private static bool IsNamedFamilyType(Element elem)
        {
            if (elem.Category.Id != new ElementId(BuiltInCategory.OST_StairsStringerCarriage))
            {
                return false;
            }

            var type = elem.Document.GetElement(elem.GetTypeId()) as ElementType;
            if (type == null)
            {
                return false;
            }

            return type.FamilyName == "P_Elbow";
        }

        /// <summary>
        /// Each reinforcement kind gets its host id through its own API member: GetHostId for
        /// Rebar, RebarInSystem and AreaReinforcement, and HostId for FabricSheet. Any other type
        /// returns false with host left null.
        /// </summary>
        public static bool GetRebarHost(Element elem, out Element host)
        {
            // elem.Document is read before the switch, so a null elem throws here before the null
            // case can be reached.
            var doc = elem.Document;
            host = null;
            switch (elem)
            {
                case null:
                    host = null;
                    break;
                case Rebar rebar:
                    host = doc.GetElement(rebar.GetHostId());
                    break;
                case RebarInSystem ris:
                    host = doc.GetElement(ris.GetHostId());
                    break;
                case AreaReinforcement area:
                    host = doc.GetElement(area.GetHostId());
                    break;
                case FabricSheet sheet:
                    host = doc.GetElement(sheet.HostId);
                    break;
                default:
                    return false;
            }

            return host != null;
        }

        /// <summary>
        /// Only a FamilyInstance with an MEPModel and a ConnectorManager is examined. The first
        /// connector in the requested domain supplies the system type, and an UndefinedSystemType
        /// result returns false. Any other element, or one with no connector in that domain, sets
        /// dst to UndefinedSystemType.
        /// </summary>
        public static bool GetDuctSystemType(Element elem, Domain domain,
            out DuctSystemType dst)
        {
            switch (elem)
            {
                case FamilyInstance fi:
                    if (fi.MEPModel == null || fi.MEPModel.ConnectorManager == null)
                    {
                        break;
                    }

                    var connectors = fi.MEPModel.ConnectorManager.Connectors.Cast<Connector>()
                        .Select(c => c)
                        .ToList().Where(co => co.Domain == domain);
                    if (connectors.Any())
                    {
                        dst = connectors.First().DuctSystemType;
                        // dst is assigned before this test, so on a false return here dst still
                        // holds UndefinedSystemType, as in the fallback path.
                        return dst != DuctSystemType.UndefinedSystemType;
                    }

                    break;
            }

            dst = DuctSystemType.UndefinedSystemType;
            return false;
        }

        /// <summary>
        /// A negative id is read as a BuiltInParameter and labelled through LabelUtils; a value
        /// with no label throws and is skipped, not added. A non-negative id is looked up in the
        /// document, and its element name is used. The result is sorted by name, whatever order the
        /// ids came in.
        /// </summary>
        public static List<ParameterItem> GetParameterItems(Document doc,
            List<ElementId> parameterIds)
        {
            var parameters = new List<ParameterItem>();
            foreach (var parameterId in parameterIds)
            {
                // For example, a negative id with a known label adds an item named by that label,
                // while an unknown negative value is skipped by the catch.
                if (parameterId.IntegerValue < 0)
                {
                    BuiltInParameter bip = 0;
                    var label = "";
                    bip = (BuiltInParameter) parameterId.IntegerValue;
                    try
                    {
                        label = LabelUtils.GetLabelFor(bip);
                    }
                    catch
                    {
                        continue;
                    }

                    var pi = new ParameterItem(parameterId.IntegerValue, label);
                    parameters.Add(pi);
                }
                else
                {
                    // Assumes every non-negative id resolves to an element in doc; an id that does
                    // not would make Name throw.
                    var name = doc.GetElement(parameterId).Name;
                    var pi = new ParameterItem(parameterId.IntegerValue, name);
                    parameters.Add(pi);
                }
            }

            parameters = parameters.OrderBy(p => p.Name).ToList();
            return parameters;
        }

        /// <summary>
        /// ParameterKey is the enum's integer value as text, so a built-in parameter with value
        /// -1001 gets the key "-1001".
        /// </summary>
        public static ParameterData GetBuiltInData(BuiltInParameter bip, bool instance,
            ForgeTypeId specTypeId)
        {
            return new ParameterData()
            {
                Name = LabelUtils.GetLabelFor(bip),
                ParameterKey = ((int) bip).ToString(),
                Instance = instance,
                ParameterType = specTypeId
            };
        }

        /// <summary>
        /// Builds eight type-level (Instance = false) text entries in a fixed order, starting with
        /// the Uniformat code and ending with type comments.
        /// </summary>
        private static List<ParameterData> GetStringParameterDefaults()
        {
            List<ParameterData> list = new List<ParameterData>();
            ParameterData uniformatCode = GetBuiltInData(BuiltInParameter.UNIFORMAT_CODE, false, SpecTypeId.String.Text);
            list.Add(uniformatCode);
            ParameterData category = GetBuiltInData(BuiltInParameter.ELEM_CATEGORY_PARAM, false, SpecTypeId.String.Text);
            list.Add(category);
            
            ParameterData description = GetBuiltInData(BuiltInParameter.ALL_MODEL_DESCRIPTION, false, SpecTypeId.String.Text);
            list.Add(description);
            ParameterData typeMark = GetBuiltInData(BuiltInParameter.WINDOW_TYPE_ID, false, SpecTypeId.String.Text);
            list.Add(typeMark);
            ParameterData typeName = GetBuiltInData(BuiltInParameter.ALL_MODEL_TYPE_NAME, false, SpecTypeId.String.Text);
            list.Add(typeName);
            ParameterData type = GetBuiltInData(BuiltInParameter.ELEM_TYPE_PARAM, false, SpecTypeId.String.Text);
            list.Add(type);
            ParameterData family = GetBuiltInData(BuiltInParameter.ELEM_FAMILY_PARAM, false, SpecTypeId.String.Text);
            list.Add(family);
            ParameterData typeComments = GetBuiltInData(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS, false, SpecTypeId.String.Text);
            list.Add(typeComments);
            return list;
        }

        /// <summary>
        /// Returns the two instance-level text defaults, mark and instance comments, each with
        /// Instance set to true.
        /// </summary>
        private static List<ParameterData> GetInstanceParameterDefaults()
        {
            return new List<ParameterData>()
            {
                GetBuiltInData(BuiltInParameter.ALL_MODEL_MARK, true, SpecTypeId.String.Text),
                GetBuiltInData(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS, true, SpecTypeId.String.Text)
            };
        }

        /// <summary>
        /// Forwards the category's integer value to the int overload of GetParameters, so both
        /// overloads produce the same result for the same category.
        /// </summary>
        public static List<ParameterData> GetParameters(Document Doc, BuiltInCategory bic)
        {
            var iidBic = (int) bic;
            return GetParameters(Doc, iidBic);
        }
    }
}
