/*
 * Reads coding values (a system class, a component class and their two sub-numbers) from Revit
 * element parameters and writes them into a CodeStructure, locking each taken field in its
 * ParameterStatus. Lookups go through GetParameterDataValue, which uses HasParameterDataSource to
 * pick the instance or the type element and to resolve a ParameterData key as a shared-parameter
 * GUID or a built-in parameter id. It succeeds only for a non-empty string. The PropertyId
 * overloads add a fallback to a fixed shared-parameter GUID on the instance when the type is
 * missing. Further helpers select a combo entry, attach tooltips and report duplicated reference
 * strings across the document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ComboBox = System.Windows.Forms.ComboBox;
using Control = System.Windows.Forms.Control;

namespace CodeTracker
{
	public static partial class CodeTrackerUtils
	{
		#region Methods

		/// <summary>
		/// Read-only check that leaves the item unchanged: succeeds when the first decomposed part
		/// is all digits and at most four characters, e.g. "123" passes while "12345" and "12A"
		/// fail. An empty first part passes both tests whenever DecomposeString yields one.
		/// </summary>
		public static bool GetRefPriSysClass(CodeStructure item, CodeTrackerStorageEx settings, out string refPriSysClass)
		{
			refPriSysClass = string.Empty;

			var paramData = settings.IdRefPriSysClass;
			// A type parameter is configured but the item has no type element, so
			// DefaultPriSysClassData is used instead and the lookup does not fail for want of a
			// type.
			if (!paramData.Instance && item.ElementType == null)
				paramData = DefaultPriSysClassData;

			// Only the first of the three decomposed parts is kept.
			if (GetParameterDataValue(item, PropertyId.RefPriSysClass, paramData, out var sysCode)
				&& DecomposeString(sysCode, out var sysClass, out _, out _))
			{
				if (sysClass.All(char.IsDigit)
					&& (sysClass.Length < 5))
				{
					refPriSysClass = sysClass;
					return true;
				}
			}

			return false;
		}

		/// <summary> Wird der Parameter Bezugsvorgang (Klasse, NO1, NO2) vorgefunden, dann ist sein Wert immer anzunehmen </summary>
		public static bool GetRefPriSysOverride(CodeStructure item)
		{
			// Without an element, or when the override parameter is missing or empty, the item is
			// left untouched and false is returned.
			if (item.Element == null)
				return false;

			if (!GetNonEmptyParameterString(item.Element, ParameterIds.RefPriSysOverride, out var source))
				return false;

			if (DecomposeString(source, out var sysClass, out var no1, out var no2))
			{
				// The class is taken and locked only if it is a key of
				// CodeItemSelectors.CodeLookup. Each number is taken only if it has at most five
				// characters, and the second only after the first was taken. An empty number is
				// still stored but stays unlocked.
				if (CodeItemSelectors.CodeLookup.ContainsKey(sysClass))
				{
					item.RefPriSysClass = sysClass;
					item.ParameterStatus.RefPriSysClassLocked = true;

					if (no1.Length <= 5)
					{
						item.RefPriSysNo1 = no1;
						item.ParameterStatus.RefPriSysNo1Locked = !string.IsNullOrEmpty(no1);

						if (no2.Length <= 5)
						{
							item.RefPriSysNo2 = no2;
							item.ParameterStatus.RefPriSysNo2Locked = !string.IsNullOrEmpty(no2);
						}
					}
				}
			}

			// The result reflects item.RefPriSysClass after the call, so it is also true when a
			// class was set before and the override value was rejected.
			return !string.IsNullOrEmpty(item.RefPriSysClass);
		}

		/// <summary> Wird der Parameter Bezugsvorgang (Klasse, NO1, NO2) vorgefunden, dann ist sein Wert immer anzunehmen </summary>
		public static bool GetRefCompClassOverride(CodeStructure item)
		{
			// Same flow as GetRefPriSysOverride, but for the component parameter, validated
			// against CodeItemSelectors2.RuleSetCodeMap.
			if (item.Element == null)
				return false;

			if (!GetNonEmptyParameterString(item.Element, ParameterIds.RefCompOverride, out var source))
				return false;

			if (DecomposeString(source, out var compClass, out var typeNo1, out var typeNo2))
			{
				if (CodeItemSelectors2.RuleSetCodeMap.ContainsKey(compClass))
				{
					item.RefCompClass = compClass;
					item.ParameterStatus.RefCompClassLocked = true;

					if (typeNo1.Length <= 5)
					{
						item.RefCompTypeNo1 = typeNo1;
						item.ParameterStatus.RefCompTypeNo1Locked = !string.IsNullOrEmpty(typeNo1);

						if (typeNo2.Length <= 5)
						{
							item.RefCompTypeNo2 = typeNo2;
							item.ParameterStatus.RefCompTypeNo2Locked = !string.IsNullOrEmpty(typeNo2);
						}
					}
				}
			}

			// As above, true also when RefCompClass already held a value before this call.
			return !string.IsNullOrEmpty(item.RefCompClass);
		}

		/// <summary>
		/// Fills the component class and sub-numbers from the configured class parameter, then, for
		/// doors only, may replace the class with a fixed resource string based on fire data.
		/// </summary>
		public static void GetRefCompType(CodeStructure item, CodeTrackerStorageEx Settings, ParameterData idDoorFire)
		{
			var paramData = Settings.IdRefCompClass;
			if (!paramData.Instance && item.ElementType == null)
				paramData = DefaultCompClassData;

			// The class needs more than one character and must be a RuleSetCodeMap key; otherwise
			// nothing is written from this parameter.
			if (GetParameterDataValue(item, PropertyId.RefCompClass, paramData, out var refComp)
				&& DecomposeString(refComp, out var compClass, out var typeNo1, out var typeNo2)
				&& (compClass.Length > 1)
				&& CodeItemSelectors2.RuleSetCodeMap.ContainsKey(compClass))
			{
				item.RefCompClass = compClass;
				item.ParameterStatus.RefCompClassLocked = true;

				// Sub-numbers come from the decomposed value only when the matching settings
				// entry's Name equals _SubDivision, each limited to five characters; the second
				// also requires the first to have been taken.
				if (Settings.IdRefCompTypeNo1.Name == _SubDivision && typeNo1.Length <= 5)
				{
					item.RefCompTypeNo1 = typeNo1;
					item.ParameterStatus.RefCompTypeNo1Locked = !string.IsNullOrEmpty(typeNo1);

					if (Settings.IdRefCompTypeNo2.Name == _SubDivision && typeNo2.Length <= 5)
					{
						item.RefCompTypeNo2 = typeNo2;
						item.ParameterStatus.RefCompTypeNo2Locked = !string.IsNullOrEmpty(typeNo2);
					}
				}
			}

			// Everything below applies only to elements in the door category; other elements
			// return here.
			if (item.Element.Category.Id != new ElementId(BuiltInCategory.OST_Doors))
				return;

			// A door whose fire parameter holds at least two digits, e.g. "T30" with two digits,
			// gets the fixed class. That class is not locked and replaces any class set above.
			if (GetParameterDataValue(item, idDoorFire, out var doorfire)
				&& doorfire.Count(char.IsDigit) > 1)
			{
				item.RefCompClass = ResourceStrings.LookupString(114863);
				return;
			}

			// Only the success of GetFireRating matters here; it applies the same fixed class.
			if (GetFireRating(item, out var fireRating))
				item.RefCompClass = ResourceStrings.LookupString(114863);
		}

		/// <summary>
		/// Read-only variant that returns the class through the out value without changing the
		/// item. Validity is decided by LooksLikeValidRefCompClass rather than by RuleSetCodeMap.
		/// </summary>
		public static bool GetRefCompClass(CodeStructure item, CodeTrackerStorageEx Settings, out string refCompClass)
		{
			refCompClass = string.Empty;

			var paramData = Settings.IdRefCompClass;
			if (!paramData.Instance && item.ElementType == null)
				paramData = DefaultCompClassData;

			if (GetParameterDataValue(item, PropertyId.RefCompClass, paramData, out var refComp)
				&& DecomposeString(refComp, out var compClass, out _, out _)
				&& LooksLikeValidRefCompClass(compClass))
			{
				refCompClass = compClass;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Selects the entry whose Name equals toSet.Name, so matching is by name, not by
		/// reference. With duplicate names the first wins, and with no match index 0 is selected.
		/// </summary>
		public static void SetCategoryIndex(ComboBox control, CategoryItem toSet)
		{
			if (toSet == null)
				return;

			if (string.IsNullOrEmpty(toSet.Name))
				return;
			// Cast assumes every combo item is a CategoryItem.
			var catItems = control.Items.Cast<CategoryItem>().Select(c => c).ToList();
			var index = 0;

			var query = catItems.Where(cat => cat.Name == toSet.Name);
			if (query.Any())
			{
				index = catItems.IndexOf(query.First());
				index = index < 0 ? 0 : index;
			}

			// An empty combo is left without a selection.
			if (control.Items.Count > 0)
				control.SelectedIndex = index;
		}

		/// <summary>
		/// Fails for null or NotSet data, or when the parameter is missing or empty; value then
		/// stays empty.
		/// </summary>
		public static bool GetParameterDataValue(CodeStructure item, ParameterData parameterData, out string value)
		{
			value = string.Empty;
			if (parameterData == null)
				return false;
			if (parameterData.NotSet)
				return false;

			if (HasParameterDataSource(item, parameterData, out var parameter) && GetNonEmptyParameterString(parameter, out value))
				return true;

			return false;
		}

		public static bool GetParameterDataValue(Element elem, ParameterData parameterData, out string value)
		{
			value = string.Empty;
			if (parameterData == null)
				return false;
			if (parameterData.NotSet)
				return false;

			if (HasParameterDataSource(elem, parameterData, out var parameter) && GetNonEmptyParameterString(parameter, out value))
				return true;

			return false;
		}

		/// <summary>
		/// Returns the first electrical system of the instance. ISet gives no ordering guarantee,
		/// so with several systems which one comes back is not fixed.
		/// </summary>
		public static bool GetElectricalSystem(FamilyInstance fi, out ElectricalSystem system)
		{
			system = null;
			if (fi == null)
				return false;
			ISet<ElectricalSystem> systems;
			var mepModel = fi.MEPModel;
			if ((mepModel != null) && (systems = fi.MEPModel.GetElectricalSystems()).Any())
				system = systems.FirstOrDefault();
			return system != null;
		}

		public static bool GetParameterDataValue(CodeStructure item, PropertyId propertyId, ParameterData parameterData, out string value)
		{
			value = string.Empty;
			if (parameterData == null)
				return false;
			if (parameterData.NotSet)
				return false;
			// Only ParameterKey and Instance are passed on to the lookup.
			var keyData = new ParameterData { ParameterKey = parameterData.ParameterKey, Instance = parameterData.Instance };

			if (HasParameterDataSource(item, propertyId, keyData, out var parameter) && GetNonEmptyParameterString(parameter, out value))
				return true;

			return false;
		}

		/// <summary> Liest den String-Wert eines Parameters.</summary>
		public static bool GetParameterValue(Element e, int parameterKey, out string value)
		{
			// Keys below -900 are treated as built-in parameter ids. Any other key is an element
			// id of a ParameterElement whose definition is looked up on e.
			value = string.Empty;

			Parameter parameter = null;

			if (parameterKey < -900)
			{
				if (Enum.TryParse(parameterKey.ToString(), true, out BuiltInParameter paramBip) && Enum.IsDefined(typeof(BuiltInParameter), paramBip))
					parameter = e.get_Parameter(paramBip);
			}
			else
			{
				var paramId = new ElementId(parameterKey);

				if (e.Document.GetElement(paramId) is ParameterElement paramElem)
					parameter = e.get_Parameter(paramElem.GetDefinition());
			}
			if (parameter == null)
				return false;
			// Unlike GetParameterDataValue, a found parameter gives true even when its value is
			// empty or not a string, because a null AsString becomes empty.
			value = parameter.AsString();
			value = value ?? string.Empty;
			return true;
		}

		/// <summary>Same as above but with list input. </summary>
		public static bool GetParameterDataValue(CodeStructure item, List<ParameterData> data, out string value)
		{
			// Values are concatenated in list order without a separator, e.g. "A" and "12" give
			// "A12". Entries that fail are skipped, and true means at least one non-empty value
			// was found.
			value = string.Empty;
			foreach (var pair in data)
			{
				if (GetParameterDataValue(item, pair, out var val))
					value += val;
			}
			return !string.IsNullOrEmpty(value);
		}

		/// <summary>Has parameter data source. </summary>
		public static bool HasParameterDataSource(CodeStructure item, ParameterData parameterData, out Parameter parameter)
		{
			// ParseValue turns the key into a Guid or an ElementId. The Instance flag chooses
			// between item.Element and item.ElementType.
			parameter = null;

			if (parameterData == null)
				return false;
			if (string.IsNullOrEmpty(parameterData.ParameterKey))
				return false;
			if (!ParseValue(parameterData.ParameterKey, out var id))
				return false;

			var element = parameterData.Instance ? item.Element : item.ElementType;
			if (element == null)
				return false;

			if (id is Guid)
			{
				var guid = (Guid)id;
				parameter = element.get_Parameter(guid);
				return parameter != null;
			}
			// Only negative ids that are defined BuiltInParameter values resolve; positive ids
			// return false here.
			if (id is ElementId && (id as ElementId).IntegerValue < 0 && Enum.TryParse((id as ElementId).IntegerValue.ToString(), true, out BuiltInParameter paramBip) && Enum.IsDefined(typeof(BuiltInParameter), paramBip))
			{
				parameter = element.get_Parameter(paramBip);
				return parameter != null;
			}
			return false;
		}

		/// <summary>Same as above but with Element input. </summary>
		public static bool HasParameterDataSource(Element elem, ParameterData parameterData, out Parameter parameter)
		{
			// Same resolution as the CodeStructure overload, but queries elem directly with no
			// instance or type choice.
			parameter = null;

			if (parameterData == null)
				return false;
			if (string.IsNullOrEmpty(parameterData.ParameterKey))
				return false;
			if (!ParseValue(parameterData.ParameterKey, out var id))
				return false;

			if (id is Guid)
			{
				var guid = (Guid)id;
				parameter = elem.get_Parameter(guid);
				return parameter != null;
			}
			if (id is ElementId && (id as ElementId).IntegerValue < 0 && Enum.TryParse((id as ElementId).IntegerValue.ToString(), true, out BuiltInParameter paramBip) && Enum.IsDefined(typeof(BuiltInParameter), paramBip))
			{
				parameter = elem.get_Parameter(paramBip);
				return parameter != null;
			}
			return false;
		}

		public static bool HasParameterDataSource(Element e, ElementId elemId, out Parameter parameter)
		{
			parameter = null;

			if (e == null)
				return false;

			// Unlike the other overloads, the id is not required to be negative; it must only be a
			// defined BuiltInParameter value.
			if (Enum.TryParse(elemId.IntegerValue.ToString(), true, out BuiltInParameter paramBip) && Enum.IsDefined(typeof(BuiltInParameter), paramBip))
				parameter = e.get_Parameter(paramBip);

			return parameter != null;
		}

		/// <summary>Has parameter data source. </summary>
		public static bool HasParameterDataSource(CodeStructure item, PropertyId propertyId, ParameterData parameterData, out Parameter parameter)
		{
			parameter = null;

			if (parameterData == null)
				return false;
			if (string.IsNullOrEmpty(parameterData.ParameterKey))
				return false;

			if (!ParseValue(parameterData.ParameterKey, out var id))
				return false;

			// Yields Guid.Empty for properties without a mapping; the bool result is ignored.
			_ = ResolveParameterGuid(propertyId, out var guid);

			var element = parameterData.Instance ? item.Element : item.ElementType;
			// A type parameter is requested but no type exists, so the instance is queried with
			// the property's GUID instead of the configured key.
			if (!parameterData.Instance && (item.ElementType == null))
			{
				element = item.Element;
				id = guid;
			}
			if (element == null)
				return false;

			if (id is Guid)
			{
				var parameterGuid = (Guid)id;
				parameter = element.get_Parameter(parameterGuid);
				// When the chosen element lacks the parameter, the instance is retried with the
				// property GUID.
				if (parameter == null)
					parameter = item.Element.get_Parameter(guid);

				return parameter != null;
			}
			if (id is ElementId id2 && id2.IntegerValue < 0
				&& Enum.TryParse(id2.IntegerValue.ToString(), true, out BuiltInParameter paramBip) && Enum.IsDefined(typeof(BuiltInParameter), paramBip))
			{
				parameter = element.get_Parameter(paramBip);
				if (parameter == null)
				{
					// The built-in fallback to the property GUID applies only when the element has
					// no type id.
					if (element.GetTypeId() == ElementId.InvalidElementId)
						parameter = item.Element.get_Parameter(guid);
				}
				return parameter != null;
			}
			return false;
		}

		#region IOhneParameter_DQM

		/// <summary>
		/// Maps three properties to fixed shared-parameter GUIDs; any other property gets
		/// Guid.Empty and false.
		/// </summary>
		private static bool ResolveParameterGuid(PropertyId propertyId, out Guid guid)
		{
			var noGuid = Guid.Empty;
			switch (propertyId)
			{
				case PropertyId.RefCompClass:
					guid = ParameterIds.RefCompClass;
					return true;

				case PropertyId.RefCompTypeNo2:
					guid = ParameterIds.RefPriSysClass;
					return true;

				case PropertyId.RefPriSysComp:
					guid = ParameterIds.RefPriSysComp;
					return true;

				default:
					guid = noGuid;
					return false;
			}
		}

		#endregion IOhneParameter_DQM

		/// <summary>
		/// Checks whether a parameter may be changed.
		/// </summary>
		public static bool IsValidForChange(ParameterData parameterData)
		{
			// GUID keys are always changeable, and so are element ids that are not built-in
			// parameters. An empty or unparsable key is refused.
			if (parameterData == null)
				return false;
			if (string.IsNullOrEmpty(parameterData.ParameterKey))
				return false;
			if (!ParseValue(parameterData.ParameterKey, out var id))
				return false;

			if (id is Guid)
				return true;

			if (id is ElementId &&
				Enum.TryParse(((ElementId)id).IntegerValue.ToString(), true, out BuiltInParameter paramBip) && Enum.IsDefined(typeof(BuiltInParameter), paramBip))
			{
				long paramId = ((int)paramBip);

				// Family and type identity parameters are refused. As a side effect a dialog is
				// shown on every such call.
				if (paramBip == BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM || paramBip == BuiltInParameter.ELEM_FAMILY_PARAM || paramBip == BuiltInParameter.ALL_MODEL_TYPE_NAME || paramBip == BuiltInParameter.ELEM_TYPE_PARAM || paramBip == BuiltInParameter.ALL_MODEL_TYPE_NAME || paramId == -1002001)
				{
					TaskDialog.Show(ResourceStrings.LookupString(114835), ResourceStrings.LookupString(114847));
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Sets a tooltip for a given control.
		/// </summary>
		public static void SetTooltip(Control control, string toolTip)
		{
			// A new ToolTip is created per call. It appears after 200 ms, stays 10 s and is titled
			// with AppFolder.
			ToolTip theTip = new ToolTip()
			{
				AutoPopDelay = 10000,
				ToolTipTitle = AppFolder,
				InitialDelay = 200,
				ReshowDelay = 200,
				UseAnimation = true
			};
			theTip.SetToolTip(control, toolTip);
		}

		/// <summary>
		/// Collects non-type elements of ValidCategories whose shared parameter starts with a
		/// resource-defined prefix, and reports values held by more than one element. Returns true
		/// only when at least one duplicate was found and shown.
		/// </summary>
		public static bool IsRefStringUnique(Autodesk.Revit.DB.Document doc, Guid _sharedParameterGuid)
		{
			SharedParameterElement acParam;
			// If the shared parameter does not exist in the document, a dialog is shown and false
			// is returned.
			if (null == (acParam = SharedParameterElement.Lookup(doc, _sharedParameterGuid)))
			{
				TaskDialog.Show(ResourceStrings.LookupString(115031), ResourceStrings.LookupString(115010));
				return false;
			}

			ElementMulticategoryFilter filterMulticategory = new ElementMulticategoryFilter(ValidCategories);
			ElementParameterFilter filterParameter = new ElementParameterFilter(new FilterStringRule(new ParameterValueProvider(acParam.Id), new FilterStringBeginsWith(), ResourceStrings.LookupString(114915)));

			var result = new FilteredElementCollector(doc)
				.WhereElementIsNotElementType()
				.WherePasses(filterMulticategory)
				.WherePasses(filterParameter);

			// No element carries a matching value, so a dialog is shown and false is returned.
			if (result.Count() == 0)
			{
				TaskDialog.Show(ResourceStrings.LookupString(115031), ResourceStrings.LookupString(114985));
				return false;
			}

			// Groups by the string value and keeps groups with more than one element, e.g. values
			// "X1", "X1", "X2" yield a single group "X1".
			var grouping = result.Select(p => p.LookupParameter(acParam.GetDefinition().Name)).GroupBy(p => p.AsString()).Where(p => p.Count() > 1);
			// Every value is distinct, so a dialog reports this and false is returned.
			if (!grouping.Any())
			{
				TaskDialog.Show(ResourceStrings.LookupString(115031), ResourceStrings.LookupString(115180));
				return false;
			}
			string message = string.Empty;
			// Each duplicated value goes on its own line of the message box.
			foreach (var group in grouping)
				message += group.Key + Environment.NewLine;
			message += Environment.NewLine;

			MessageBox.Show(message, ResourceStrings.LookupString(115136));

			grouping.Select(g => g.Key);

			return true;
		}

		#endregion Methods
	}
}
