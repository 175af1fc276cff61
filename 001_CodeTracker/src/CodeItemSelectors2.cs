/*
 * Classifies Revit elements for code tracking by filling a CodeStructure from stored parameter
 * values and from the element's host. A constructor captures the per-document state: storage,
 * settings and detection flags, plus the rule set when the mode enables rule-set detection.
 * ApplySystemParameters copies parameter and host values into the structure and marks each field
 * it fills as locked. TryClassifyComponent tries the rules against the structure, then against its
 * significant material's name, and otherwise falls back to TryAssignCompClass. Two static maps
 * from code to short description are built lazily from code items loaded at type initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using CodeTracker;

internal partial class CodeItemSelectors2
{
	/// <summary>
	/// Built on first access from ruleSetItems, keyed by Code. A duplicate Code makes ToDictionary
	/// throw, which leaves the field null, so the next access tries the build again.
	/// </summary>
	public static Dictionary<string, string> RuleSetCodeMap
	{
		get
		{
			if (CodeItemSelectors2.ruleSetCodeMap == null)
			{
				CodeItemSelectors2.ruleSetCodeMap = ruleSetItems.ToDictionary(item => item.Code, item => item.ShortDescription);
			}
			return CodeItemSelectors2.ruleSetCodeMap;
		}
	}

	/// <summary>
	/// Built lazily the same way as RuleSetCodeMap, but from builtInItems. Both item lists are
	/// loaded from the same file name.
	/// </summary>
	public static Dictionary<string, string> BuiltInCodeMap
	{
		get
		{
			if (CodeItemSelectors2.builtInCodeMap == null)
			{
				CodeItemSelectors2.builtInCodeMap = builtInItems.ToDictionary(item => item.Code, item => item.ShortDescription);
			}
			return CodeItemSelectors2.builtInCodeMap;
		}
	}

	private string CodeText
	{
		get
		{
			return this.codeText;
		}
		set
		{
			this.codeText = value;
		}
	}

	private Dictionary<ElementId, string> ElementCodes
	{
		get
		{
			return this.elementCodes;
		}
		set
		{
			this.elementCodes = value;
		}
	}

	private Document Document
	{
		get
		{
			return this.document;
		}
		set
		{
			this.document = value;
		}
	}

	private CodeTrackerStorageEx Storage
	{
		get
		{
			return this.storage;
		}
		set
		{
			this.storage = value;
		}
	}

	private GlobalSettingsEx Settings
	{
		get
		{
			return this.settings;
		}
		set
		{
			this.settings = value;
		}
	}

	private List<Rule> Rules
	{
		get
		{
			return this.rules;
		}
		set
		{
			this.rules = value;
		}
	}

	private bool UseRuleSetDetection
	{
		get
		{
			return this.useRuleSetDetection;
		}
		set
		{
			this.useRuleSetDetection = value;
		}
	}

	private bool UseBuiltInDetection
	{
		get
		{
			return this.useBuiltInDetection;
		}
		set
		{
			this.useBuiltInDetection = value;
		}
	}

	/// <summary>
	/// The caller supplies the settings. Rules are loaded only when the mode enables rule-set
	/// detection; otherwise Rules keeps the empty list from its field initializer.
	/// </summary>
	public CodeItemSelectors2(Document doc, CodeTrackerStorageEx codeTrackerStorage, GlobalSettingsEx settings, List<BuiltInCategory> structuralCategories, ClassificationMode mode)
	{
		this.Document = doc;
		RuleSetStorageEx ruleSetStorageEx = new RuleSetStorageEx(this.Document);
		this.UseRuleSetDetection = CodeTrackerUtils.UseRuleSetDetection(mode);
		if (this.UseRuleSetDetection)
		{
			this.Rules = ruleSetStorageEx.GetComponentRuleSet(doc, structuralCategories);
		}
		this.UseBuiltInDetection = CodeTrackerUtils.UseBuiltInDetection(mode);
		this.ElementCodes = new Dictionary<ElementId, string>();
		this.Storage = codeTrackerStorage;
		this.Settings = settings;
	}

	/// <summary>
	/// Unlike the other constructor, the rule set comes from an explicit element list, and the
	/// settings are read from the document through GetSettings(doc, false).
	/// </summary>
	public CodeItemSelectors2(Document doc, CodeTrackerStorageEx codeTrackerStorage, List<ElementId> elements, ClassificationMode mode)
	{
		this.Document = doc;
		RuleSetStorageEx ruleSetStorageEx = new RuleSetStorageEx(this.Document);
		this.UseRuleSetDetection = CodeTrackerUtils.UseRuleSetDetection(mode);
		if (this.UseRuleSetDetection)
		{
			this.Rules = ruleSetStorageEx.GetComponentRuleSet(doc, elements);
		}
		this.UseBuiltInDetection = CodeTrackerUtils.UseBuiltInDetection(mode);
		this.ElementCodes = new Dictionary<ElementId, string>();
		this.Storage = codeTrackerStorage;
		this.Settings = GlobalSettingsEx.GetSettings(doc, false);
	}

	public void ApplySystemParameters(CodeStructure cs)
	{
		string value = string.Empty;
		// The stored value is split into three parts, and only the first is kept, and only if it
		// is a key of RuleSetCodeMap. For example, if the split gives "A", "B", "C" and "A" is a
		// known code, RefPriSysComp becomes "A" and is locked.
		if (CodeTrackerUtils.GetParameterDataValue(cs, this.Storage.IdRefPriSysComp, out value))
		{
			string firstPart;
			string secondPart;
			string thirdPart;
			if (CodeTrackerUtils.DecomposeString(value, out firstPart, out secondPart, out thirdPart))
			{
				if (CodeItemSelectors2.RuleSetCodeMap.ContainsKey(firstPart))
				{
					cs.RefPriSysComp = firstPart;
					cs.ParameterStatus.RefPriSysCompLocked = true;
				}
			}
		}
		// An override only sets ComponentIsOverriden. The occurrence number, host values, type
		// numbers and door class remapping below are then all skipped.
		if (CodeTrackerUtils.GetRefCompClassOverride(cs))
		{
			cs.ComponentIsOverriden = true;
		}
		else
		{
			if (CodeTrackerUtils.GetParameterDataValue(cs, this.Storage.IdRefCompOccNo, out value))
			{
				cs.RefCompOccNo = value;
				cs.ParameterStatus.RefCompOccNoLocked = true;
			}
			// The category tested comes from the storage's CategoryItem selection, not from
			// cs.Element's own category.
			if (this.IsTargetCategory(this.Storage.CategoryItem.SelectionId))
			{
				// TryGetHostElement sets host to null before it does anything else. So host is
				// used only when the call returns true, never as cs.Element.
				Element host = cs.Element;
				if (this.TryGetHostElement(cs.Element, out host))
				{
					// Only when the RefPriSysComp parameter is configured as _Auto does the host's
					// model value replace the code taken from the stored parameter above.
					if (this.Storage.IdRefPriSysComp.Name == CodeTrackerUtils._Auto)
					{
						string hostComp;
						if (CodeTrackerUtils.GetNonEmptyParameterString(host.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL), out hostComp))
						{
							cs.RefPriSysComp = hostComp;
							cs.ParameterStatus.RefPriSysCompLocked = true;
						}
					}
					string hostClass;
					if (CodeTrackerUtils.GetNonEmptyParameterString(host.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS), out hostClass))
					{
						cs.RefPriSysClass = hostClass;
						cs.ParameterStatus.RefPriSysClassLocked = true;
					}
					if (this.Storage.IdRefPriSysNo1.Name == CodeTrackerUtils._Auto)
					{
						string hostNo1;
						if (CodeTrackerUtils.GetNonEmptyParameterString(host.get_Parameter(BuiltInParameter.ALL_MODEL_URL), out hostNo1))
						{
							cs.RefPriSysNo1 = hostNo1;
							cs.ParameterStatus.RefPriSysNo1Locked = true;
						}
					}
				}
			}
			// GetRefCompType may already fill RefCompTypeNo1. The stored parameter is read only
			// when that left it empty.
			CodeTrackerUtils.GetRefCompType(cs, this.Storage, this.Settings.IdDoorFireRating);
			if (string.IsNullOrEmpty(cs.RefCompTypeNo1))
			{
				if (CodeTrackerUtils.GetParameterDataValue(cs, this.Storage.IdRefCompTypeNo1, out value))
				{
					string typeNo1 = null;
					string typeNo2 = null;
					string remainder;
					// With _SubDivision, the first split part of at most 5 characters becomes No1.
					// The second part becomes No2 only if the No2 parameter is also _SubDivision.
					// If the split fails, control falls to the else branch, which takes the whole
					// value only when it is at most 12 characters, so a 13-character value sets
					// nothing.
					if (this.Storage.IdRefCompTypeNo1.Name == CodeTrackerUtils._SubDivision && CodeTrackerUtils.DecomposeString(value, out typeNo1, out typeNo2, out remainder))
					{
						if (typeNo1 != null && typeNo1.Length <= 5)
						{
							cs.RefCompTypeNo1 = typeNo1;
							cs.ParameterStatus.RefCompTypeNo1Locked = true;
						}
						if (this.Storage.IdRefCompTypeNo2.Name == CodeTrackerUtils._SubDivision && typeNo2 != null && typeNo2.Length <= 5)
						{
							cs.RefCompTypeNo2 = typeNo2;
							cs.ParameterStatus.RefCompTypeNo2Locked = true;
						}
					}
					else
					{
						if (value.Length <= 12)
						{
							cs.RefCompTypeNo1 = value;
							cs.ParameterStatus.RefCompTypeNo1Locked = true;
						}
					}
				}
			}
			// This read runs whether or not No2 was set above, so whenever the read succeeds it
			// overwrites a value taken from the subdivision. It is locked only when the new value
			// is non-empty.
			if (CodeTrackerUtils.GetParameterDataValue(cs, this.Storage.IdRefCompTypeNo2, out value))
			{
				cs.RefCompTypeNo2 = value;
				cs.ParameterStatus.RefCompTypeNo2Locked = !string.IsNullOrEmpty(value);
			}
			// For doors, two component class values are each replaced by another resource string.
			// The second check runs after the first and sees its result.
			if (cs.Element.Category.Id == new ElementId(BuiltInCategory.OST_Doors))
			{
				if (cs.RefCompClass == ResourceStrings.LookupString(36576))
				{
					cs.RefCompClass = ResourceStrings.LookupString(179799);
				}
				if (cs.RefCompClass == ResourceStrings.LookupString(179803))
				{
					cs.RefCompClass = ResourceStrings.LookupString(179806);
				}
			}
		}
	}

	public bool TryClassifyComponent(CodeStructure cs)
	{
		string refCompClass;
		// The first successful evaluation wins. The structure is tried first, then the significant
		// material's name, upper-cased before matching.
		if (Rule.Evaluate(this.Rules, cs, out refCompClass))
		{
			cs.RefCompClass = refCompClass;
			return true;
		}
		Material significantMaterial = cs.SignificantMaterial;
		if (significantMaterial != null)
		{
			string materialName = ((Element)significantMaterial).Name.ToUpper();
			if (Rule.Evaluate(this.Rules, materialName, out refCompClass))
			{
				cs.RefCompClass = refCompClass;
				return true;
			}
		}
		return this.TryAssignCompClass(cs);
	}

	/// <summary>
	/// Component class of a structural foundation: a foundation slab (floor type) like the slabs,
	/// other foundations (piles, footings) by their family and type name.
	/// </summary>
	private string ClassifySiteElement(CodeStructure codeStructure)
	{
		// The type, not the element, decides whether the foundation counts as a slab. Any other
		// type goes to ClassifyName.
		if (codeStructure.ElementType is FloorType)
		{
			return ResourceStrings.LookupString(179728);
		}
		return this.ClassifyName(codeStructure.FamilyAndType);
	}

	public bool IsTargetCategory(int categoryId)
	{
		// Built-in category ids are negative, so a non-negative id returns false before the cast.
		// Only the four reinforcement categories give true.
		if (categoryId <= -1)
		{
			BuiltInCategory builtInCategory = (BuiltInCategory)categoryId;
			return builtInCategory == BuiltInCategory.OST_Rebar || builtInCategory == BuiltInCategory.OST_FabricReinforcement || builtInCategory == BuiltInCategory.OST_FabricAreas || builtInCategory == BuiltInCategory.OST_AreaRein;
		}
		return false;
	}

	private bool TryGetHostElement(Element elem, out Element hostElem)
	{
		// A panel resolves through its Host, reinforcement elements through TryGetRebarHost, and
		// any other element returns false with a null host.
		hostElem = null;
		if (elem == null)
		{
			return false;
		}
		Panel panel = elem as Panel;
		if (panel != null)
		{
			hostElem = panel.Host;
			return hostElem != null;
		}
		if (elem is Rebar || elem is RebarInSystem || elem is AreaReinforcement || elem is FabricSheet)
		{
			if (this.TryGetRebarHost(elem, out hostElem))
			{
				return true;
			}
		}
		return false;
	}

	private string ReadSystemCodes(CodeStructure cs)
	{
		// Returns the host's type comment, or "" when there is no reinforcement host or the
		// comment is empty. No1 and No2 are written to cs but not returned, and unlike
		// ApplySystemParameters no fields are locked.
		string systemClass = "";
		Element host;
		if (this.TryGetRebarHost(cs.Element, out host))
		{
			string hostClass;
			if (CodeTrackerUtils.GetNonEmptyParameterString(host.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS), out hostClass))
			{
				cs.RefPriSysClass = hostClass;
				systemClass = hostClass;
			}
			string hostNo1;
			if (CodeTrackerUtils.GetNonEmptyParameterString(host.get_Parameter(BuiltInParameter.ALL_MODEL_URL), out hostNo1))
			{
				cs.RefPriSysNo1 = hostNo1;
			}
			string hostNo2;
			if (CodeTrackerUtils.GetNonEmptyParameterString(host.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION), out hostNo2))
			{
				cs.RefPriSysNo2 = hostNo2;
			}
		}
		return systemClass;
	}

	private bool TryGetRebarHost(Element elem, out Element hostElem)
	{
		// Each reinforcement type exposes its host id in its own way. The result is false when the
		// element has none of these types or GetElement finds no element for the id.
		hostElem = null;
		Rebar rebar = elem as Rebar;
		if (rebar != null)
		{
			hostElem = this.Document.GetElement(rebar.GetHostId());
		}
		else
		{
			RebarInSystem rebarInSystem = elem as RebarInSystem;
			if (rebarInSystem != null)
			{
				hostElem = this.Document.GetElement(rebarInSystem.GetHostId());
			}
			else
			{
				AreaReinforcement areaReinforcement = elem as AreaReinforcement;
				if (areaReinforcement != null)
				{
					hostElem = this.Document.GetElement(areaReinforcement.GetHostId());
				}
				else
				{
					FabricSheet fabricSheet = elem as FabricSheet;
					if (fabricSheet != null)
					{
						hostElem = this.Document.GetElement(fabricSheet.HostId);
					}
				}
			}
		}
		return hostElem != null;
	}

	private string GetComponentClass(Element elem)
	{
		// Precedence is a stored RefPriSysClass first, then wall (exterior or not), floor,
		// structural column, structural framing, slab edge and wall foundation. Anything else gets
		// "".
		string componentClass = "";
		Element element = elem;
		if (element != null)
		{
			// The as cast leaves elementType null when the type id does not resolve to an
			// ElementType, and that null goes to the CodeStructure constructor.
			ElementType elementType = this.Document.GetElement(elem.GetTypeId()) as ElementType;
			CodeStructure codeStructure = new CodeStructure(this.Storage, element, elementType);
			if (!string.IsNullOrEmpty(codeStructure.RefPriSysClass))
			{
				return codeStructure.RefPriSysClass;
			}
			if (elem is Wall)
			{
				if (CodeTrackerUtils.IsExterior(elem))
				{
					return ResourceStrings.LookupString(120992);
				}
				return ResourceStrings.LookupString(121006);
			}
			else if (elem is Floor)
			{
				return ResourceStrings.LookupString(122852);
			}
			if (elem.Category.Id == new ElementId(BuiltInCategory.OST_StructuralColumns))
			{
				return ResourceStrings.LookupString(122650);
			}
			if (elem.Category.Id == new ElementId(BuiltInCategory.OST_StructuralFraming))
			{
				return ResourceStrings.LookupString(122655);
			}
			// Slab edges share the floor's class string, and wall foundations share the exterior
			// wall's.
			if (elem is SlabEdge)
			{
				return ResourceStrings.LookupString(122852);
			}
			if (elem is WallFoundation)
			{
				return ResourceStrings.LookupString(120992);
			}
		}
		return componentClass;
	}

	private static Dictionary<string, string> ruleSetCodeMap;

	private static Dictionary<string, string> builtInCodeMap;

	private string codeText = string.Empty;

	private Dictionary<ElementId, string> elementCodes;

	private Document document;

	private CodeTrackerStorageEx storage;

	private GlobalSettingsEx settings;

	/// <summary>
	/// The empty default lets rule evaluation run on a list even when rule-set detection is off and
	/// no rules were loaded.
	/// </summary>
	private List<Rule> rules = new List<Rule>();

	private bool useRuleSetDetection;

	private bool useBuiltInDetection;

	/// <summary>
	/// Loaded once at type initialization, so both maps draw on this list and ruleSetItems without
	/// reading the file again.
	/// </summary>
	private static List<CodeItem> builtInItems = CodeItem.Load("ComponentCodes.txt");

	private static List<CodeItem> ruleSetItems = CodeItem.Load("ComponentCodes.txt");
}
