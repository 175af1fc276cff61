/*
 * Pulls a single plan boundary loop out of many kinds of Revit element, checks parameter keys
 * decoded by ParseValue against an element's parameters, loads and saves rule lists as XML, and
 * links tracked items to the MEP systems that hold them. It also builds classification strings
 * from panel names and system numbers. Most lookups return a bool and hand back their result
 * through an out value, which is left null or empty when they fail. PopulateMEPSystems fills each
 * item's MEPSystems list, and the classification helpers then read single systems from it.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.UI;
using CommonUtils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DialogResult = System.Windows.Forms.DialogResult;

namespace CodeTracker
{
	public static partial class CodeTrackerUtils
	{
		/// <summary>
		/// Sources are tried in a fixed order and the first one that matches decides the result.
		/// When ZoneFilter is -1, the scope-box footprint is used whatever kind of element this is.
		/// Wherever a source gives several loops, only the first one is returned and the others are
		/// dropped.
		/// </summary>
		private static bool TryGetElementBoundaryLoop(RefComplexStorageEx item, Element element, Options options, out Autodesk.Revit.DB.CurveLoop ret)
		{
			ret = null;
			if (item.ZoneFilter == -1)
			{
				return BoundingBoxUtil.GetScopeBoxFootprint(element, out ret);
			}
			Autodesk.Revit.DB.SpatialElement spatialElement = element as Autodesk.Revit.DB.SpatialElement;
			if (spatialElement != null)
			{
				Autodesk.Revit.DB.SpatialElementBoundaryOptions spatialElementBoundaryOptions = GetSpatialElementBoundaryOptions(spatialElement);
				// Rooms and MEP spaces are measured at the boundary centre line. Other spatial
				// elements keep the location set by GetSpatialElementBoundaryOptions.
				if (element.Category.Id == new Autodesk.Revit.DB.ElementId(Autodesk.Revit.DB.BuiltInCategory.OST_Rooms)
					|| element.Category.Id == new Autodesk.Revit.DB.ElementId(Autodesk.Revit.DB.BuiltInCategory.OST_MEPSpaces))
				{
					spatialElementBoundaryOptions.SpatialElementBoundaryLocation = Autodesk.Revit.DB.SpatialElementBoundaryLocation.Center;
				}
				return TryGetRoomBoundaryLoop(spatialElement, spatialElementBoundaryOptions, out ret);
			}
			Autodesk.Revit.DB.Architecture.TopographySurface topographySurface = element as Autodesk.Revit.DB.Architecture.TopographySurface;
			if (topographySurface != null && topographySurface.IsSiteSubRegion)
			{
				// The first subregion loop is taken without checking the count first. Any further
				// loops are ignored.
				IList<Autodesk.Revit.DB.CurveLoop> boundary = topographySurface.AsSiteSubRegion().GetBoundary();
				ret = boundary[0];
				return true;
			}
			Autodesk.Revit.DB.Architecture.BuildingPad buildingPad = element as Autodesk.Revit.DB.Architecture.BuildingPad;
			if (buildingPad != null)
			{
				IList<Autodesk.Revit.DB.CurveLoop> boundary = buildingPad.GetBoundary();
				ret = boundary[0];
				return true;
			}
			Autodesk.Revit.DB.Level level = element as Autodesk.Revit.DB.Level;
			if (level != null)
			{
				return TryGetLevelBoundaryLoop(element.Document, level, out ret);
			}
			// Fallback for all other elements: collect the solids made with the caller's options
			// and use the bottom planar face of the lowest one. For example, with solids whose
			// bounding boxes start at Z 0 and Z 3, the one at 0 is chosen.
			List<Autodesk.Revit.DB.Solid> elementSolids = Utils.GetElementSolids(element.get_Geometry(options));
			if (elementSolids == null || elementSolids.Count == 0)
			{
				return false;
			}
			Autodesk.Revit.DB.PlanarFace bottomFace = Utils.GetBottomFace(elementSolids.OrderBy(x => x.GetBoundingBox().Min.Z).First());
			if (bottomFace == null)
			{
				return false;
			}
			IList<Autodesk.Revit.DB.CurveLoop> edgesAsCurveLoops = bottomFace.GetEdgesAsCurveLoops();
			if (edgesAsCurveLoops == null)
			{
				return false;
			}
			if (edgesAsCurveLoops.Count <= 0)
			{
				return false;
			}
			ret = edgesAsCurveLoops[0];
			return true;
		}

		/// <summary>
		/// Level geometry is read from the active graphical view with hidden objects included. A
		/// UIDocument is made only to reach that view.
		/// </summary>
		private static bool TryGetLevelBoundaryLoop(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.Level level, out Autodesk.Revit.DB.CurveLoop out_curveLoop)
		{
			out_curveLoop = null;
			UIDocument uIDocument = new UIDocument(doc);
			Autodesk.Revit.DB.GeometryElement geometryElement = level.get_Geometry(new Options
			{
				View = uIDocument.ActiveGraphicalView,
				IncludeNonVisibleObjects = true
			});
			// Each null-conditional step stops the chain: no geometry, no Solid, or a first face
			// that is not planar all leave the list null, so the method returns false.
			IList<Autodesk.Revit.DB.CurveLoop> edgesAsCurveLoops = ((geometryElement?.Where(go => go is Solid).FirstOrDefault() as Solid)?.Faces[0] as Autodesk.Revit.DB.PlanarFace)?.GetEdgesAsCurveLoops();
			if (edgesAsCurveLoops != null && edgesAsCurveLoops.Count > 0)
			{
				out_curveLoop = edgesAsCurveLoops[0];
			}
			return out_curveLoop != null;
		}

		/// <summary>
		/// All curve arrays of the profile are merged into one list. The curves are ordered end to
		/// end before CurveLoop.Create, because Create throws on curves that do not join.
		/// </summary>
		private static bool TryBuildSketchProfileLoop(Sketch sketch, out Autodesk.Revit.DB.CurveLoop outCurveLoop)
		{
			List<Autodesk.Revit.DB.Curve> list = new List<Autodesk.Revit.DB.Curve>();
			foreach (Autodesk.Revit.DB.CurveArray curveArray in sketch.Profile)
			{
				for (int i = 0; i < curveArray.Size; i++)
				{
					Autodesk.Revit.DB.Curve curve = curveArray[i];
					list.Add(curve);
				}
			}
			outCurveLoop = null;
			Utils.SortCurvesContiguous(list);
			try
			{
				outCurveLoop = Autodesk.Revit.DB.CurveLoop.Create(list);
			}
			catch
			{
				// Any creation failure, such as gaps or several separate loops, gives false and
				// leaves outCurveLoop null.
				return false;
			}
			return true;
		}

		private static bool TryGetRoomBoundaryLoop(Autodesk.Revit.DB.SpatialElement se, SpatialElementBoundaryOptions sbo, out Autodesk.Revit.DB.CurveLoop outCurveLoop)
		{
			outCurveLoop = null;
			IList<Autodesk.Revit.DB.CurveLoop> list = new List<Autodesk.Revit.DB.CurveLoop>();
			try
			{
				// Uses the IFC exporter to get the boundary. Any exception it throws becomes a
				// false result instead of reaching the caller.
				list = ExporterIFCUtils.GetRoomBoundaryAsCurveLoopArray(se, sbo, true);
			}
			catch
			{
				return false;
			}
			if (list.Count > 0)
			{
				outCurveLoop = list[0];
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks run in order: the key is present, the key parses, the target element exists
		/// (instance or type, set by parameterData.Instance), then the parameter exists and can be
		/// written. Each failure returns a localized message. Parsed values that are neither Guid
		/// nor ElementId pass.
		/// </summary>
		public static bool ParameterValid(CodeStructure item, ParameterData parameterData, out string msg)
		{
			msg = string.Empty;
			if (parameterData == null || string.IsNullOrEmpty(parameterData.ParameterKey))
			{
				msg = ResourceStrings.LookupString(115396);
				return false;
			}
			if (!ParseValue(parameterData.ParameterKey, out object value))
			{
				msg = ResourceStrings.LookupString(115349);
				return false;
			}
			Autodesk.Revit.DB.Element element = (parameterData.Instance ? item.Element : item.ElementType);
			if (element == null)
			{
				msg = ResourceStrings.LookupString(115343);
				return false;
			}
			switch (value)
			{
			case Guid g:
			{
				Autodesk.Revit.DB.Parameter parameter = element.get_Parameter(g);
				if (parameter == null)
				{
					msg = ResourceStrings.LookupString(115479) + parameterData.Name + ResourceStrings.LookupString(115698) + element.Category.Name;
					return false;
				}
				if (parameter.IsReadOnly)
				{
					msg = ResourceStrings.LookupString(115709) + parameterData.Name + ResourceStrings.LookupString(115689);
					return false;
				}
				break;
			}
			case ElementId elementId:
			{
				BuiltInParameter result;
				// Any integer string parses into an enum type, so IsDefined is the check that
				// rejects ids with no named member. Such ids fall through and count as valid.
				if (Enum.TryParse<BuiltInParameter>(elementId.IntegerValue.ToString(), ignoreCase: true, out result) && Enum.IsDefined(typeof(BuiltInParameter), result))
				{
					Autodesk.Revit.DB.Parameter parameter = element.get_Parameter(result);
					if (parameter == null)
					{
						msg = ResourceStrings.LookupString(115479) + parameterData.Name + ResourceStrings.LookupString(115698) + element.Category.Name;
						return false;
					}
					if (parameter.IsReadOnly)
					{
						msg = ResourceStrings.LookupString(115709) + parameterData.Name + ResourceStrings.LookupString(115689);
						return false;
					}
				}
				break;
			}
			}
			return true;
		}

		/// <summary>
		/// Only Guid keys are checked against the document's shared parameter definitions. Any
		/// other key that parses returns true, and guid stays Guid.Empty.
		/// </summary>
		public static bool IsSharedParameterValid(Autodesk.Revit.DB.Document doc, ParameterData parameterData, out Guid guid)
		{
			guid = Guid.Empty;
			if (parameterData == null || string.IsNullOrEmpty(parameterData.ParameterKey))
			{
				return false;
			}
			if (!ParseValue(parameterData.ParameterKey, out object value))
			{
				return false;
			}
			if (value is Guid guid2)
			{
				guid = guid2;
				return SharedParameterElement.Lookup(doc, guid) != null;
			}
			return true;
		}

		public static bool HasParameter(Autodesk.Revit.DB.Element elem, Guid guid)
		{
			Autodesk.Revit.DB.Parameter parameter = elem.get_Parameter(guid);
			return parameter != null;
		}

		public static bool HasParameter(Autodesk.Revit.DB.Element elem, BuiltInParameter bip)
		{
			Autodesk.Revit.DB.Parameter parameter = elem.get_Parameter(bip);
			return parameter != null;
		}

		/// <summary>
		/// Errors during deserialization are returned as the message, a resource separator and the
		/// stack trace. Opening the StreamReader happens outside the try, so a missing or locked
		/// file throws to the caller.
		/// </summary>
		public static bool Deserialize<T>(string path, out string error, out List<Rule> retval)
		{
			retval = new List<Rule>();
			error = string.Empty;
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
			using (StreamReader textReader = new StreamReader(path))
			{
				try
				{
					retval = xmlSerializer.Deserialize(textReader) as List<Rule>;
					return true;
				}
				catch (InvalidOperationException ex)
				{
					error = ex.Message + ResourceStrings.LookupString(111431) + ex.StackTrace;
					return false;
				}
				catch (Exception ex2)
				{
					error = ex2.Message + ResourceStrings.LookupString(111431) + ex2.StackTrace;
					return false;
				}
			}
		}

		/// <summary>
		/// StreamWriter(path) replaces any existing file at path.
		/// </summary>
		public static void SaveXML<T>(T data, string path)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
			using (StreamWriter textWriter = new StreamWriter(path))
			{
				xmlSerializer.Serialize(textWriter, data);
			}
		}

		/// <summary>
		/// First maps each system to its member ids: duct network for mechanical systems, piping
		/// network for piping systems, and connected elements for electrical systems. Any other
		/// system type maps to an empty list. Each item is then assigned systems in one of three
		/// modes. Items with no match keep their existing MEPSystems value.
		/// </summary>
		public static void PopulateMEPSystems(Autodesk.Revit.DB.Document Doc, List<CodeStructure> items, bool isMEPSystem, bool isWire)
		{
			// In system mode the items themselves are the systems, so no document-wide collection
			// is run.
			IEnumerable<Autodesk.Revit.DB.MEPSystem> allSystems = (isMEPSystem ? items.Select(x => x.Element as Autodesk.Revit.DB.MEPSystem) : new Autodesk.Revit.DB.FilteredElementCollector(Doc).OfClass(typeof(Autodesk.Revit.DB.MEPSystem)).Cast<Autodesk.Revit.DB.MEPSystem>());
			Dictionary<Autodesk.Revit.DB.MEPSystem, IEnumerable<Autodesk.Revit.DB.ElementId>> allElementSystems = new Dictionary<Autodesk.Revit.DB.MEPSystem, IEnumerable<Autodesk.Revit.DB.ElementId>>();
			foreach (Autodesk.Revit.DB.MEPSystem system in allSystems)
			{
				List<Autodesk.Revit.DB.ElementId> memberIds = new List<Autodesk.Revit.DB.ElementId>();
				switch (system)
				{
				case Autodesk.Revit.DB.Mechanical.MechanicalSystem mechanicalSystem:
					memberIds = mechanicalSystem.DuctNetwork.Cast<Autodesk.Revit.DB.Element>().Select(element => element.Id).ToList();
					break;
				case Autodesk.Revit.DB.Plumbing.PipingSystem pipingSystem:
					memberIds = pipingSystem.PipingNetwork.Cast<Autodesk.Revit.DB.Element>().Select(element => element.Id).ToList();
					break;
				case Autodesk.Revit.DB.Electrical.ElectricalSystem electricalSystem:
					memberIds = electricalSystem.Elements.Cast<Autodesk.Revit.DB.Element>().Select(element => element.Id).ToList();
					break;
				}
				// Dictionary.Add throws on a repeated key, which can only happen when the same
				// system appears twice among the items.
				allElementSystems.Add(system, memberIds);
			}
			{
				for (int i = 0; i < items.Count; i++)
				{
					if (isMEPSystem)
					{
						items[i].MEPSystems = new List<Autodesk.Revit.DB.MEPSystem>
						{
							(Autodesk.Revit.DB.MEPSystem)items[i].Element
						};
						continue;
					}
					if (isWire)
					{
						// Only wires whose circuit has base equipment get a system. Other wires
						// are left untouched.
						Wire wire = items[i].Element as Wire;
						if (wire.MEPSystem != null && wire.MEPSystem.BaseEquipment != null)
						{
							items[i].MEPSystems = new List<Autodesk.Revit.DB.MEPSystem>
							{
								wire.MEPSystem
							};
						}
					}
					else
					{
						// The query runs lazily: once for Any and again for ToList. Each run scans
						// every system's member list.
						IEnumerable<Autodesk.Revit.DB.MEPSystem> systems = from x in allElementSystems
							where x.Value.Contains(items[i].Element.Id)
							select x.Key;
						if (systems.Any())
						{
							items[i].MEPSystems = systems.ToList();
						}
					}
				}
			}
		}

		/// <summary>
		/// A missing base equipment and an empty panel name each give a fixed resource class and
		/// return true. Otherwise only the text after the first '=' is decomposed. For example,
		/// "X=LP1" passes "LP1", and "A=B=C" passes "B".
		/// </summary>
		public static bool GetBaseEquipmentClassification(Autodesk.Revit.DB.FamilyInstance BaseEquipment, out string refPriSysClass, out string refPriSysNo1)
		{
			refPriSysClass = "";
			refPriSysNo1 = "";
			if (BaseEquipment == null)
			{
				refPriSysClass = ResourceStrings.LookupString(115674);
				return true;
			}
			string panelName = BaseEquipment.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).AsString();
			if (string.IsNullOrEmpty(panelName))
			{
				refPriSysClass = ResourceStrings.LookupString(115649);
				return true;
			}
			string[] parts = panelName.Split(new char[1]
			{
				'='
			});
			if (parts.Length > 1)
			{
				panelName = parts[1];
			}
			if (DecomposeString(panelName, out string sysClass, out string no1, out string no2))
			{
				refPriSysClass = sysClass;
				// The two numeric parts are joined as strings, not added. For example, "1" and
				// "02" give "102".
				refPriSysNo1 = no1 + no2;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Null gives a resource text. Otherwise a non-empty parameter value wins. Non-electrical
		/// systems give an empty string, power circuits one resource text, and all other electrical
		/// systems another.
		/// </summary>
		public static string GetWireRefPriSysComp(Autodesk.Revit.DB.MEPSystem system, ParameterData idRefPriSysComp)
		{
			if (system == null)
			{
				return ResourceStrings.LookupString(115639);
			}
			if (GetNonEmptyParameterString(system, idRefPriSysComp, out string result))
			{
				return result;
			}
			Autodesk.Revit.DB.Electrical.ElectricalSystem electricalSystem = system as Autodesk.Revit.DB.Electrical.ElectricalSystem;
			if (electricalSystem == null)
			{
				return string.Empty;
			}
			if (electricalSystem.SystemType == Autodesk.Revit.DB.Electrical.ElectricalSystemType.PowerCircuit
				|| electricalSystem.SystemType == Autodesk.Revit.DB.Electrical.ElectricalSystemType.PowerBalanced
				|| electricalSystem.SystemType == Autodesk.Revit.DB.Electrical.ElectricalSystemType.PowerUnBalanced)
			{
				return ResourceStrings.LookupString(115645);
			}
			return ResourceStrings.LookupString(115617);
		}

		/// <summary>
		/// Same as the overload above but without the parameter step, and null gives "".
		/// </summary>
		public static string GetWireRefPriSysComp(Autodesk.Revit.DB.MEPSystem system)
		{
			if (system == null)
			{
				return "";
			}
			Autodesk.Revit.DB.Electrical.ElectricalSystem electricalSystem = system as Autodesk.Revit.DB.Electrical.ElectricalSystem;
			if (electricalSystem == null)
			{
				return string.Empty;
			}
			if (electricalSystem.SystemType == Autodesk.Revit.DB.Electrical.ElectricalSystemType.PowerCircuit
				|| electricalSystem.SystemType == Autodesk.Revit.DB.Electrical.ElectricalSystemType.PowerBalanced
				|| electricalSystem.SystemType == Autodesk.Revit.DB.Electrical.ElectricalSystemType.PowerUnBalanced)
			{
				return ResourceStrings.LookupString(115645);
			}
			return ResourceStrings.LookupString(115617);
		}

		/// <summary>
		/// Electrical systems take their number from the circuit number. Other systems take it from
		/// the parameter, or else from the name. A numeric value is kept whole, and anything else
		/// keeps only its trailing digits. For example, "SUP-12" gives "12", while "SUP" gives ""
		/// and still returns true.
		/// </summary>
		public static bool GetSystemClassification(Autodesk.Revit.DB.MEPSystem system, ParameterData idMEPSystemName, out string refPriSysNo2)
		{
			refPriSysNo2 = "";
			if (system == null)
			{
				return false;
			}
			string systemNumber = string.Empty;
			if (system is Autodesk.Revit.DB.Electrical.ElectricalSystem electricalSystem)
			{
				if (GetInternalCircuitNumber(electricalSystem, idMEPSystemName, out string circuitNumber))
				{
					systemNumber = circuitNumber;
				}
			}
			else if (TryGetSystemParameterString(system, idMEPSystemName, out string parameterValue))
			{
				systemNumber = parameterValue;
			}
			else
			{
				// Reached only when the parameter route failed and the system name is also empty,
				// because TryGetSystemParameterString already falls back to the name.
				systemNumber = system.Name;
			}
			if (string.IsNullOrEmpty(systemNumber))
			{
				return false;
			}
			if (IsNumeric(systemNumber))
			{
				refPriSysNo2 = systemNumber;
			}
			else
			{
				refPriSysNo2 = GetLastDigits(systemNumber);
			}
			return true;
		}

		/// <summary>
		/// Falls back to the system name when the parameter is missing or has no value. Returns
		/// true only when the chosen text is non-empty.
		/// </summary>
		private static bool TryGetSystemParameterString(Autodesk.Revit.DB.MEPSystem system, ParameterData parameterData, out string ret)
		{
			if (TryGetSystemParameter(system, parameterData, out Autodesk.Revit.DB.Parameter parameter) && parameter.HasValue)
			{
				ret = parameter.AsString();
			}
			else
			{
				ret = system.Name;
			}
			return !string.IsNullOrEmpty(ret);
		}

		private static bool TryGetSystemParameter(Autodesk.Revit.DB.MEPSystem system, ParameterData parameterData, out Autodesk.Revit.DB.Parameter outParameter)
		{
			outParameter = null;
			if (string.IsNullOrEmpty(parameterData.ParameterKey))
			{
				return false;
			}
			// The parse result is not checked. A key that fails to parse matches neither case and
			// gives false.
			ParseValue(parameterData.ParameterKey, out object value);
			switch (value)
			{
			case Guid g:
				outParameter = system.get_Parameter(g);
				break;
			case ElementId elementId:
				// Only negative ids are tried as built-in parameters, since Revit built-in
				// parameter ids are negative. This is stricter than the check in ParameterValid.
				if (elementId.IntegerValue < 0
					&& Enum.TryParse<BuiltInParameter>(elementId.IntegerValue.ToString(), true, out var bip)
					&& Enum.IsDefined(typeof(BuiltInParameter), bip))
				{
					outParameter = system.get_Parameter(bip);
				}
				break;
			}
			return outParameter != null;
		}

		public static IList<Autodesk.Revit.DB.Element> GetScopeBoxes(Autodesk.Revit.DB.Document doc)
		{
			// Scope boxes belong to the OST_VolumeOfInterest category. Type elements are excluded.
			return new Autodesk.Revit.DB.FilteredElementCollector(doc).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_VolumeOfInterest).WhereElementIsNotElementType().ToElements();
		}

		public static IList<Autodesk.Revit.DB.Element> GetFilledRegions(Autodesk.Revit.DB.Document doc)
		{
			ElementClassFilter elemFilter = new ElementClassFilter(typeof(Autodesk.Revit.DB.FilledRegion));
			return new Autodesk.Revit.DB.FilteredElementCollector(doc).WherePasses(elemFilter).WhereElementIsNotElementType().ToElements();
		}

		/// <summary>
		/// Adds the two points one component at a time. For example, (3,4) plus (1,-2) gives (4,2).
		/// </summary>
		public static System.Drawing.Point Add(this System.Drawing.Point operand1, System.Drawing.Point operand2)
		{
			return new System.Drawing.Point(operand1.X + operand2.X, operand1.Y + operand2.Y);
		}

		public static string GetNameOverride(Autodesk.Revit.DB.Element element, string originalValue)
		{
			if (element == null)
			{
				return originalValue;
			}
			string text = originalValue;
			// The parameter name comes from a resource string. A non-empty value replaces
			// originalValue.
			if (GetNonEmptyParameterString(element.LookupParameter(ResourceStrings.LookupString(117007)), out string value))
			{
				text = value;
			}
			return text;
		}

		/// <summary>
		/// Walks back from the end while the characters are digits, then cuts from the last digit
		/// found. For example, "AB12" stops at index 1, so start is 2 and the result is "12". "12A"
		/// and "" both give "". char.IsDigit also accepts non-ASCII decimal digits.
		/// </summary>
		public static string GetLastDigits(string value)
		{
			int start = -1;
			for (int i = value.Length - 1; i >= 0 && char.IsDigit(value[i]); i--)
			{
				start = i;
			}
			if (start < 0)
			{
				return string.Empty;
			}
			return value.Substring(start);
		}
	}
}
