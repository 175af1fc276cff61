/*
 * Answers yes/no questions about Revit elements and element types (materials, exclusion, exterior,
 * structural) and resolves parameter keys from settings into Revit parameters, names, ids and
 * values. Most checks look at the instance first and then at its type; the CodeStructure overloads
 * get the type from the item, while the Element overloads find it through GetTypeId. Each key
 * method passes the key string through ParseValue. A Guid result goes to a shared parameter, and
 * an ElementId result below the invalid id goes to a defined BuiltInParameter. Everything is
 * static and keeps no state between calls.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using CommonUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CodeTracker
{
	public static partial class CodeTrackerUtils
	{
		/// <summary>
		/// Gets the list of material names for a code structure item.
		/// </summary>
		/// <param name="item">The code structure item.</param>
		/// <param name="materialNames">The list of material names.</param>
		/// <returns>A boolean value indicating if the material names were obtained.</returns>
		public static bool GetMaterialNames(CodeStructure item, out List<string> materialNames)
		{
			materialNames = new List<string>();
			// Layer materials of the type are used first. The element's own materials are read
			// only when GetCompoundStructureLayers fails, so a layered type whose layers have no
			// material gives an empty list. It does not fall back to the element.
			if (GetCompoundStructureLayers(item.ElementType, out IList<CompoundStructureLayer> layers))
			{
				// Layers with no assigned material carry InvalidElementId and are dropped before
				// the lookup.
				List<CompoundStructureLayer> structLayers = layers.Where(x => x.MaterialId != ElementId.InvalidElementId).ToList();
				if (structLayers == null)
					return false;
				if (structLayers.Any())
				{
					foreach (CompoundStructureLayer structLayer in structLayers)
					{
						Material elemMat = item.ElementType.Document.GetElement(structLayer.MaterialId) as Material;
						if (elemMat != null)
						{
							materialNames.Add(elemMat.Name);
						}
					}
				}
			}
			else if (item.Element != null)
			{
				// Passing false asks Revit for the element's non-paint material ids. Ids that
				// don't resolve to a Material are skipped, and duplicate names are kept.
				foreach (ElementId matId in item.Element.GetMaterialIds(false))
				{
					Material mat = item.Element.Document.GetElement(matId) as Material;
					if (mat != null)
					{
						materialNames.Add(mat.Name);
					}
				}
			}
			return materialNames.Count > 0;
		}

		/// <summary>
		/// Tests if the filtered characters of the string match the dimensional format.
		/// </summary>
		/// <returns>Is dimensional format or not.</returns>
		public static bool IsDimensionalFormat(string toTest)
		{
			// Keeps only digits and the first character of the RD string, then uppercases. Spaces
			// and punctuation therefore never reach the regex, and a null input throws here.
			string testString = new string(toTest.ToCharArray().Where(x => char.IsDigit(x) || x == RD.GetString(RenumST.StringL8)[0]).ToArray()).ToUpper();
			// The only difference from IsDimensionalFormatStart is the pattern looked up here.
			// Regex.Match succeeds on a match anywhere unless the pattern itself is anchored.
			string regexString = ResourceStrings.LookupString(122225);
			Match match = Regex.Match(testString, regexString);
			return match.Success;
		}

		/// <summary>
		/// Tests if the filtered characters of the string match the dimensional format at the start.
		/// </summary>
		/// <param name="toTest">The string that is to be tested.</param>
		/// <returns>The test result.</returns>
		public static bool IsDimensionalFormatStart(string toTest)
		{
			string testString = new string(toTest.ToCharArray().Where(x => char.IsDigit(x) || x == RD.GetString(RenumST.StringL8)[0]).ToArray()).ToUpper();
			string regexString = ResourceStrings.LookupString(122210);
			Match match = Regex.Match(testString, regexString);
			return match.Success;
		}

		/// <summary>
		/// Tests if element is marked 'excluded', either on the element itself or on its type.
		/// </summary>
		/// <param name="item">Element-Elementtype combo to test.</param>
		/// <param name="idExcluded">Returns the element type that was marked for exclusion.</param>
		public static bool IsExcluded(CodeStructure item, out ElementId idExcluded)
		{
			// Stays InvalidElementId unless the exclusion code on the type marks it, including
			// when the instance flag causes the early return.
			idExcluded = ElementId.InvalidElementId;
			Element elem = item.Element;
			if (elem != null)
			{
				Parameter excluded = item.Element.get_Parameter(ParameterIds.ExcludedInstance);
				if (excluded != null && excluded.HasValue && excluded.AsInteger() == 1)
				{
					return true;
				}
			}
			if (item.ElementType != null)
			{
				Parameter excludedT = item.ElementType.get_Parameter(ParameterIds.ExcludedType);
				// When the type's excluded flag has any value, it decides alone, so an explicit 0
				// overrides a non-empty exclusion code.
				if (excludedT != null && excludedT.HasValue)
				{
					return excludedT.AsInteger() == 1;
				}
				string param = SharedParameterFactory.GetStringParameter(item.ElementType, ParameterIds.ExclusionCode);
				// Any exclusion code that is neither empty nor equal to the looked-up string
				// counts as excluded and reports the type id.
				if (!string.IsNullOrEmpty(param) && param != ResourceStrings.LookupString(121948))
				{
					idExcluded = item.ElementType.Id;
				}
				else
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same check order as the CodeStructure overload: instance flag, type flag, then exclusion
		/// code. A null element counts as excluded, and here an exclusion code equal to the
		/// looked-up string is what returns true.
		/// </summary>
		public static bool IsExcluded(Element elem)
		{
			if (elem == null)
			{
				return true;
			}
			Parameter excluded = elem.get_Parameter(ParameterIds.ExcludedInstance);
			if (excluded != null && excluded.HasValue && excluded.AsInteger() == 1)
			{
				return true;
			}
			elem = elem.Document.GetElement(elem.GetTypeId());
			if (elem == null)
			{
				return false;
			}
			excluded = elem.get_Parameter(ParameterIds.ExcludedType);
			if (excluded != null && excluded.HasValue)
			{
				return excluded.AsInteger() == 1;
			}
			string param = SharedParameterFactory.GetStringParameter(elem, ParameterIds.ExclusionCode);
			if (param == ResourceStrings.LookupString(121948))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks the instance for the exterior function value or the exterior flag, then repeats
		/// both checks on its type. The first hit wins.
		/// </summary>
		public static bool IsExterior(Element elem)
		{
			if (elem == null)
			{
				return false;
			}
			if (ParameterValueStringEquals(elem.get_Parameter(BuiltInParameter.FUNCTION_PARAM), ResourceStrings.LookupString(122194)))
			{
				return true;
			}
			if (IsParameterTrue(elem.LookupParameter(ResourceStrings.LookupString(122203))))
			{
				return true;
			}
			elem = elem.Document.GetElement(elem.GetTypeId());
			if (elem == null)
			{
				return false;
			}
			if (ParameterValueStringEquals(elem.get_Parameter(BuiltInParameter.FUNCTION_PARAM), ResourceStrings.LookupString(122194)))
			{
				return true;
			}
			if (IsParameterTrue(elem.LookupParameter(ResourceStrings.LookupString(122203))))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only family instances and DirectShapes can be exterior here; every other element returns
		/// false.
		/// </summary>
		public static bool IsExterior(CodeStructure item)
		{
			FamilyInstance familyInstance = item.Element as FamilyInstance;
			if (familyInstance != null)
			{
				Parameter param = null;
				// The function parameter is searched on the type, then the instance, then the
				// host's type, and finally the instance again. The first non-null parameter is
				// compared, even if it has no value.
				if (item.ElementType != null)
				{
					param = item.ElementType.get_Parameter(BuiltInParameter.FUNCTION_PARAM);
				}
				if (param == null && item.Element != null)
				{
					param = item.Element.get_Parameter(BuiltInParameter.FUNCTION_PARAM);
				}
				if (param == null)
				{
					Element host = familyInstance.Host;
					if (host != null)
					{
						Element hostType = item.Element.Document.GetElement(host.GetTypeId());
						if (hostType != null)
						{
							param = hostType.get_Parameter(BuiltInParameter.FUNCTION_PARAM);
						}
					}
					if (param == null)
					{
						param = item.Element.get_Parameter(BuiltInParameter.FUNCTION_PARAM);
					}
				}
				if (ParameterValueStringEquals(param, ResourceStrings.LookupString(122194)))
				{
					return true;
				}
				// The flag is only read from the type; a null ElementType leaves null, which
				// IsParameterTrue treats as false.
				if (IsParameterTrue(item.ElementType?.LookupParameter(ResourceStrings.LookupString(122203))))
				{
					return true;
				}
				return false;
			}
			// DirectShapes have no type to consult, so three named flags on the element are tried
			// in turn, and any one set to 1 is enough.
			if (item.Element is DirectShape)
			{
				if (IsParameterTrue(item.Element.LookupParameter(ResourceStrings.LookupString(122182))))
				{
					return true;
				}
				if (IsParameterTrue(item.Element.LookupParameter(ResourceStrings.LookupString(122147))))
				{
					return true;
				}
				if (IsParameterTrue(item.Element.LookupParameter(ResourceStrings.LookupString(122142))))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Element parameters are checked before type parameters. The first flag equal to 1 returns
		/// true, and a missing parameter simply falls through.
		/// </summary>
		public static bool IsStructural(CodeStructure item)
		{
			Element elem = item.Element;
			if (elem != null)
			{
				bool structural = IsParameterTrue(item.Element.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT));
				if (structural)
				{
					return true;
				}
				structural = IsParameterTrue(item.Element.LookupParameter(ResourceStrings.LookupString(122357)));
				if (structural)
				{
					return true;
				}
				if (IsParameterTrue(item.Element.LookupParameter(ResourceStrings.LookupString(122321))))
				{
					return true;
				}
			}
			if (item.ElementType != null)
			{
				if (IsParameterTrue(item.ElementType.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT)))
				{
					return true;
				}
				if (IsParameterTrue(item.ElementType.LookupParameter(ResourceStrings.LookupString(122321))))
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsParameterTrue(Parameter parameter)
		{
			// The body returns on its first pass, so the loop acts as a null guard. Only an
			// integer value of exactly 1 counts as true.
			while (parameter != null)
			{
				return (parameter.HasValue) && parameter.AsInteger() == 1;
			}
			return false;
		}

		public static bool ParameterValueStringEquals(Parameter parameter, string toTest)
		{
			// Compares the formatted display string from AsValueString with an exact,
			// case-sensitive match. A parameter with no value, or a null toTest, returns false.
			while (parameter != null && toTest != null)
			{
				if (!parameter.HasValue)
					return false;
				string value = parameter.AsValueString();
				if (value == null)
					value = string.Empty;
				return value == toTest;
			}
			return false;
		}

		/// <summary>
		/// Check if string is completely numeric.
		/// </summary>
		/// <param name="part">The string to check.</param>
		/// <returns>The test result.</returns>
		public static bool IsNumeric(string part)
		{
			// An empty string passes with no characters checked and returns true.
			for (int i = 0; i < part.Length; ++i)
			{
				if (!char.IsDigit(part[i]))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Tests if the name identifies a pile.
		/// </summary>
		public static bool IsPile(string name)
		{
			string[] accept = { ResourceStrings.LookupString(35027), ResourceStrings.LookupString(35031) };
			for (int i = 0; i < accept.Length; i++)
			{
				// Only the accepted words are uppercased, so name must already be uppercase for
				// letters to match.
				string nameLoc = accept[i].ToUpper();
				if (name.Contains(nameLoc))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Test if the wall is structural.
		/// </summary>
		public static bool WallIsStructural(Wall wall)
		{
			if (wall == null)
			{
				return false;
			}
			// Any usage other than NonBearing, such as Bearing or Shear, counts as structural.
			return wall.StructuralUsage != StructuralWallUsage.NonBearing;
		}

		/// <summary>
		/// Check if a list item is contained in the name(s).
		/// </summary>
		/// <param name="toTest">The string to check if it is contained in the name.</param>
		/// <param name="name1">The first name.</param>
		/// <param name="name2">The second name.</param>
		public static bool MatchName(List<string> toTest, string name1, string name2 = "")
		{
			for (int i = 0; i < toTest.Count; i++)
			{
				string testString = toTest[i];
				// The names are uppercased but the list entries are not, so entries need to be
				// uppercase. An empty entry matches any name, because Contains("") is true.
				if (name1.ToUpper().Contains(testString))
				{
					return true;
				}
				else if (name2.ToUpper().Contains(testString))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Acquires the Revit parameter based on the kind of data it represents.
		/// </summary>
		public static bool GetParameterFromSettings(Element element, string parameterKey, out Parameter parameter)
		{
			parameter = null;
			if (element == null)
			{
				return false;
			}
			if (string.IsNullOrEmpty(parameterKey))
			{
				return false;
			}
			// ParseValue decides what kind of key this is; only Guid and ElementId results are
			// used below.
			if (!ParseValue(parameterKey, out object parsedValue))
			{
				return false;
			}
			if (parsedValue is Guid)
			{
				Guid guid = (Guid)parsedValue;
				parameter = element.get_Parameter(guid);
			}
			else if (parsedValue is ElementId id && id.IntegerValue < ElementId.InvalidElementId.IntegerValue)
			{
				// Enum.TryParse accepts any integer string, even one with no named member, so
				// IsDefined is what confirms the id is a real BuiltInParameter.
				bool isBuiltInParameter = Enum.TryParse(id.IntegerValue.ToString(), true, out BuiltInParameter bp) && Enum.IsDefined(typeof(BuiltInParameter), bp);
				if (isBuiltInParameter)
				{
					parameter = element.get_Parameter(bp);
				}
			}
			return parameter != null;
		}

		/// <summary>
		/// Acquires the Revit parameter string based on the kind of parameter value it represents.
		/// </summary>
		public static bool GetParameterDataValueString(Element element, string parameterKey, out string value)
		{
			value = string.Empty;

			if (element == null)
			{
				return false;
			}
			if (string.IsNullOrEmpty(parameterKey))
			{
				return false;
			}
			if (!ParseValue(parameterKey, out object parsedValue))
			{
				return false;
			}

			Parameter parameter = null;
			if (parsedValue is Guid)
			{
				Guid guid = (Guid)parsedValue;
				parameter = element.get_Parameter(guid);
			}
			else if (parsedValue is ElementId id && id.IntegerValue < ElementId.InvalidElementId.IntegerValue)
			{
				bool isBuiltInParameter = Enum.TryParse(id.IntegerValue.ToString(), true, out BuiltInParameter bp) && Enum.IsDefined(typeof(BuiltInParameter), bp);
				if (isBuiltInParameter)
				{
					parameter = element.get_Parameter(bp);
				}
			}

			if (parameter != null)
			{
				if (parameter.HasValue)
				{
					// AsString gives null for parameters that don't store text, so such parameters
					// make the method return false.
					value = parameter.AsString();
				}
			}
			return !string.IsNullOrEmpty(value);
		}

		/// <summary>
		/// Acquires the Revit parameter name based on the kind of data it represents.
		/// </summary>
		public static bool GetParameterDataName(Document doc, string parameterKey, out string value)
		{
			value = string.Empty;

			if (string.IsNullOrEmpty(parameterKey))
			{
				return false;
			}
			bool isParsed = ParseValue(parameterKey, out object parsedValue);
			if (!isParsed)
			{
				return false;
			}
			if (parsedValue is Guid)
			{
				Guid guid = (Guid)parsedValue;
				// The Guid is resolved through the document's shared parameter element, so a Guid
				// unknown in doc leaves value empty.
				SharedParameterElement sharedParameterElement = SharedParameterElement.Lookup(doc, guid);
				if (sharedParameterElement != null)
				{
					value = sharedParameterElement.GetDefinition().Name;
				}
			}
			else if (parsedValue is ElementId id && id.IntegerValue < ElementId.InvalidElementId.IntegerValue)
			{
				bool isBuiltInParameter = Enum.TryParse(id.IntegerValue.ToString(), true, out BuiltInParameter bp) && Enum.IsDefined(typeof(BuiltInParameter), bp);
				if (isBuiltInParameter)
				{
					// Built-in parameters have no element to name them, so the label Revit shows
					// in its UI is used.
					value = LabelUtils.GetLabelFor(bp);
				}
			}

			return !string.IsNullOrEmpty(value);
		}

		/// <summary>
		/// Acquires the data values of the Revit parameter based on the kind of data it has.
		/// </summary>
		public static bool GetParameterData(Document doc, BindingMap map, ElementType elemType, ElementId parameterKey, out ParameterData paramData)
		{
			// On the early false return paramData stays null. On the later false returns a partly
			// filled object is still handed out.
			paramData = null;

			if (parameterKey == ElementId.InvalidElementId)
			{
				return false;
			}

			paramData = new ParameterData
			{
				ParameterKey = parameterKey.IntegerValue.ToString(),
				Instance = false
			};
			// Positive ids are read as shared parameter elements; zero and negative ids go to the
			// built-in branch.
			if (parameterKey.IntegerValue > 0)
			{
				if (!(doc.GetElement(parameterKey) is SharedParameterElement sharedParameterElement))
				{
					return false;
				}
				InternalDefinition def = sharedParameterElement.GetDefinition();
				// The binding map supplies whether the parameter is bound per instance or per
				// type.
				Binding binding = map[def];
				paramData.Instance = binding is InstanceBinding;
				paramData.Name = sharedParameterElement.Name;
			}
			else
			{
				if (elemType == null)
				{
					return false;
				}
				bool isBuiltInParameter = Enum.TryParse(parameterKey.IntegerValue.ToString(), true, out BuiltInParameter bp) && Enum.IsDefined(typeof(BuiltInParameter), bp);
				if (!isBuiltInParameter)
				{
					return false;
				}
				Parameter parameter = elemType.get_Parameter(bp);
				// A built-in parameter absent from the type is assumed to be an instance
				// parameter. For example, if the type has no such parameter, Instance becomes
				// true.
				paramData.Instance = parameter == null;
				paramData.Name = LabelUtils.GetLabelFor(bp);
			}
			return true;
		}

		public static bool SetParameterDataValueString(Element element, string parameterKey, string value)
		{
			// The loop acts as a null guard and returns on the first pass.
			while (element != null)
			{
				if (string.IsNullOrEmpty(parameterKey))
				{
					return false;
				}
				if (!ParseValue(parameterKey, out object parsedValue))
				{
					return false;
				}
				Parameter parameter = null;
				if (parsedValue is Guid guid)
				{
					parameter = element.get_Parameter(guid);
				}
				else if (parsedValue is ElementId id && id.IntegerValue < ElementId.InvalidElementId.IntegerValue)
				{
					bool isBuiltInParameter = Enum.TryParse(id.IntegerValue.ToString(), true, out BuiltInParameter bp) && Enum.IsDefined(typeof(BuiltInParameter), bp);
					if (isBuiltInParameter)
					{
						parameter = element.get_Parameter(bp);
					}
				}
				if (parameter == null)
				{
					return false;
				}
				// Writing goes through SharedParameterFactory, and because Revit only allows model
				// changes inside an open transaction, the caller must have one running.
				return SharedParameterFactory.SetStringParameter(value, element, parameter);
			}
			return false;
		}

		/// <summary>
		/// Only turns the key into a Guid or a BuiltInParameter without a document, so a
		/// well-formed Guid returns true whether or not the project contains it.
		/// </summary>
		public static bool GetParameterFromSettings(string parameterKey, out object parameter)
		{
			parameter = null;
			if (string.IsNullOrEmpty(parameterKey))
			{
				return false;
			}
			if (!ParseValue(parameterKey, out object parsedValue))
			{
				return false;
			}
			if (parsedValue is Guid)
			{
				Guid guid = (Guid)parsedValue;
				parameter = guid;
			}
			else if (parsedValue is ElementId id && id.IntegerValue < ElementId.InvalidElementId.IntegerValue)
			{
				bool isBuiltInParameter = Enum.TryParse(id.IntegerValue.ToString(), true, out BuiltInParameter bp) && Enum.IsDefined(typeof(BuiltInParameter), bp);
				if (isBuiltInParameter)
				{
					parameter = bp;
				}
			}
			return parameter != null;
		}

		/// <summary>
		/// Acquires the ElementId for a parameter based on the kind of data it represents.
		/// </summary>
		public static bool GetParameterId(Document doc, string parameterKey, out ElementId parameterId)
		{
			parameterId = null;
			if (string.IsNullOrEmpty(parameterKey))
			{
				return false;
			}
			bool isParsed = ParseValue(parameterKey, out object parsedValue);
			if (!isParsed)
			{
				return false;
			}
			if (parsedValue is Guid)
			{
				Guid guid = (Guid)parsedValue;
				SharedParameterElement sharedParameterElement = SharedParameterElement.Lookup(doc, guid);
				if (sharedParameterElement != null)
				{
					parameterId = sharedParameterElement.Id;
					return true;
				}
			}
			else if (parsedValue is ElementId id && id.IntegerValue < ElementId.InvalidElementId.IntegerValue)
			{
				bool isBuiltInParameter = Enum.TryParse(id.IntegerValue.ToString(), true, out BuiltInParameter bp) && Enum.IsDefined(typeof(BuiltInParameter), bp);
				if (isBuiltInParameter)
				{
					int paramIntV = (int)bp;
					// Built-in parameters are identified by an ElementId built from the enum's
					// negative integer value.
					parameterId = new ElementId(paramIntV);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Acquires the Id for a parameter based on the kind of data it represents.
		/// </summary>
		public static bool GetParameterId(Document doc, string parameterKey, out object parameterId)
		{
			// This overload has the same inputs as the ElementId one and is chosen by the out
			// variable's type. It yields the shared parameter's Guid or the BuiltInParameter value
			// instead of an ElementId.
			parameterId = null;
			if (string.IsNullOrEmpty(parameterKey))
			{
				return false;
			}
			bool isParsed = ParseValue(parameterKey, out object parsedValue);
			if (!isParsed)
			{
				return false;
			}
			if (parsedValue is Guid)
			{
				Guid guid = (Guid)parsedValue;
				SharedParameterElement sharedParameterElement = SharedParameterElement.Lookup(doc, guid);
				if (sharedParameterElement != null)
				{
					parameterId = sharedParameterElement.GuidValue;
					return true;
				}
			}
			else if (parsedValue is ElementId id && id.IntegerValue < ElementId.InvalidElementId.IntegerValue)
			{
				bool isBuiltInParameter = Enum.TryParse(id.IntegerValue.ToString(), true, out BuiltInParameter bp) && Enum.IsDefined(typeof(BuiltInParameter), bp);
				if (isBuiltInParameter)
				{
					parameterId = bp;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// item.Element is read without a null check, so callers must pass an item that has an
		/// element.
		/// </summary>
		public static void SetLocationData(CodeStructure item, string globalValue)
		{
			string complexValue;
			if (GetNonEmptyParameterString(item.Element.get_Parameter(ParameterIds.RefComplex), out complexValue))
			{
				item.RefComplex = complexValue;
			}
			// A non-empty global value always overrides the element's own location parameter,
			// while RefComplex is taken from the element either way.
			if (!string.IsNullOrEmpty(globalValue))
			{
				item.RefPriSysLoc = globalValue;
				return;
			}
			string locVal;
			// With no global value, RefPriSysLoc keeps its previous value unless the element's
			// parameter is non-empty.
			if (GetNonEmptyParameterString(item.Element.get_Parameter(ParameterIds.RefPriSysLoc), out locVal))
			{
				item.RefPriSysLoc = locVal;
			}
		}
	}
}
