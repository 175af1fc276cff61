using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using CodeTracker;

internal partial class CodeItemSelectors2
{
	public static Dictionary<string, string> RuleSetCodeMap
	{
		get
		{
			bool flag = CodeItemSelectors2.firstCodeLookup == null;
			if (flag)
			{
				CodeItemSelectors2.firstCodeLookup = ruleSetItems.ToDictionary(item => item.Code, item => item.ShortDescription);
			}
			return CodeItemSelectors2.firstCodeLookup;
		}
	}

	public static Dictionary<string, string> BuiltInCodeMap
	{
		get
		{
			bool flag = CodeItemSelectors2.secondCodeLookup == null;
			if (flag)
			{
				CodeItemSelectors2.secondCodeLookup = builtInItems.ToDictionary(item => item.Code, item => item.ShortDescription);
			}
			return CodeItemSelectors2.secondCodeLookup;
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

	public CodeItemSelectors2(Document doc, CodeTrackerStorageEx codeTrackerStorage, GlobalSettingsEx settings, List<BuiltInCategory> structuralCategories, ClassificationMode mode)
	{
		this.Document = doc;
		RuleSetStorageEx ruleSetStorageEx = new RuleSetStorageEx(this.Document);
		this.UseRuleSetDetection = CodeTrackerUtils.UseRuleSetDetection(mode);
		bool flag = this.UseRuleSetDetection;
		if (flag)
		{
			this.Rules = ruleSetStorageEx.GetComponentRuleSet(doc, structuralCategories);
		}
		this.UseBuiltInDetection = CodeTrackerUtils.UseBuiltInDetection(mode);
		this.ElementCodes = new Dictionary<ElementId, string>();
		this.Storage = codeTrackerStorage;
		this.Settings = settings;
	}

	public CodeItemSelectors2(Document doc, CodeTrackerStorageEx codeTrackerStorage, List<ElementId> elements, ClassificationMode mode)
	{
		this.Document = doc;
		RuleSetStorageEx ruleSetStorageEx = new RuleSetStorageEx(this.Document);
		this.UseRuleSetDetection = CodeTrackerUtils.UseRuleSetDetection(mode);
		bool flag = this.UseRuleSetDetection;
		if (flag)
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
		string text = string.Empty;
		bool flag = CodeTrackerUtils.GetParameterDataValue(cs, this.Storage.IdRefPriSysComp, out text);
		if (flag)
		{
			string text2;
			string text3;
			string text4;
			bool flag2 = CodeTrackerUtils.DecomposeString(text, out text2, out text3, out text4);
			if (flag2)
			{
				bool flag3 = CodeItemSelectors2.RuleSetCodeMap.ContainsKey(text2);
				if (flag3)
				{
					cs.RefPriSysComp = text2;
					cs.ParameterStatus.RefPriSysCompLocked = true;
				}
			}
		}
		bool refCompClassOverride = CodeTrackerUtils.GetRefCompClassOverride(cs);
		if (refCompClassOverride)
		{
			cs.ComponentIsOverriden = true;
		}
		else
		{
			bool flag4 = CodeTrackerUtils.GetParameterDataValue(cs, this.Storage.IdRefCompOccNo, out text);
			if (flag4)
			{
				cs.RefCompOccNo = text;
				cs.ParameterStatus.RefCompOccNoLocked = true;
			}
			bool flag5 = this.IsTargetCategory(this.Storage.CategoryItem.SelectionId);
			if (flag5)
			{
				Element element = cs.Element;
				bool flag6 = this.TryGetHostElement(cs.Element, out element);
				if (flag6)
				{
					bool ifNullOrEmpty = this.Storage.IdRefPriSysComp.Name == CodeTrackerUtils._Auto;
					if (ifNullOrEmpty)
					{
						string text2;
						bool flag7 = CodeTrackerUtils.GetNonEmptyParameterString(element.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL), out text2);
						if (flag7)
						{
							cs.RefPriSysComp = text2;
							cs.ParameterStatus.RefPriSysCompLocked = true;
						}
					}
					string text3;
					bool flag8 = CodeTrackerUtils.GetNonEmptyParameterString(element.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS), out text3);
					if (flag8)
					{
						cs.RefPriSysClass = text3;
						cs.ParameterStatus.RefPriSysClassLocked = true;
					}
					bool ifNullOrEmpty2 = this.Storage.IdRefPriSysNo1.Name == CodeTrackerUtils._Auto;
					if (ifNullOrEmpty2)
					{
						string text4;
						bool flag9 = CodeTrackerUtils.GetNonEmptyParameterString(element.get_Parameter(BuiltInParameter.ALL_MODEL_URL), out text4);
						if (flag9)
						{
							cs.RefPriSysNo1 = text4;
							cs.ParameterStatus.RefPriSysNo1Locked = true;
						}
					}
				}
			}
			CodeTrackerUtils.GetRefCompType(cs, this.Storage, this.Settings.IdDoorFireRating);
			bool flag10 = string.IsNullOrEmpty(cs.RefCompTypeNo1);
			if (flag10)
			{
				bool flag11 = CodeTrackerUtils.GetParameterDataValue(cs, this.Storage.IdRefCompTypeNo1, out text);
				if (flag11)
				{
					string text5 = null;
					string text6 = null;
					string text4;
					bool flag12 = this.Storage.IdRefCompTypeNo1.Name == CodeTrackerUtils._SubDivision && CodeTrackerUtils.DecomposeString(text, out text5, out text6, out text4);
					if (flag12)
					{
						bool flag13 = text5 != null && text5.Length <= 5;
						if (flag13)
						{
							cs.RefCompTypeNo1 = text5;
							cs.ParameterStatus.RefCompTypeNo1Locked = true;
						}
						bool flag14 = this.Storage.IdRefCompTypeNo2.Name == CodeTrackerUtils._SubDivision && text6 != null && text6.Length <= 5;
						if (flag14)
						{
							cs.RefCompTypeNo2 = text6;
							cs.ParameterStatus.RefCompTypeNo2Locked = true;
						}
					}
					else
					{
						bool flag15 = text.Length <= 12;
						if (flag15)
						{
							cs.RefCompTypeNo1 = text;
							cs.ParameterStatus.RefCompTypeNo1Locked = true;
						}
					}
				}
			}
			bool flag16 = CodeTrackerUtils.GetParameterDataValue(cs, this.Storage.IdRefCompTypeNo2, out text);
			if (flag16)
			{
				cs.RefCompTypeNo2 = text;
				cs.ParameterStatus.RefCompTypeNo2Locked = !string.IsNullOrEmpty(text);
			}
			bool flag17 = cs.Element.Category.Id == new ElementId(BuiltInCategory.OST_Doors);
			if (flag17)
			{
				bool flag18 = cs.RefCompClass == ResourceStrings.LookupString(36576);
				if (flag18)
				{
					cs.RefCompClass = ResourceStrings.LookupString(179799);
				}
				bool flag19 = cs.RefCompClass == ResourceStrings.LookupString(179803);
				if (flag19)
				{
					cs.RefCompClass = ResourceStrings.LookupString(179806);
				}
			}
		}
	}

	public bool TryClassifyComponent(CodeStructure cs)
	{
		string refCompClass;
		bool flag = Rule.Evaluate(this.Rules, cs, out refCompClass);
		if (flag)
		{
			cs.RefCompClass = refCompClass;
			return true;
		}
		Material significantMaterial = cs.SignificantMaterial;
		bool flag3 = significantMaterial != null;
		if (flag3)
		{
			string text = ((Element)significantMaterial).Name.ToUpper();
			bool flag2 = Rule.Evaluate(this.Rules, text, out refCompClass);
			if (flag2)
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
		if (codeStructure.ElementType is FloorType)
		{
			return ResourceStrings.LookupString(179728);
		}
		return this.ClassifyName(codeStructure.FamilyAndType);
	}

	public bool IsTargetCategory(int categoryId)
	{
		bool flag = categoryId <= -1;
		if (flag)
		{
			BuiltInCategory builtInCategory = (BuiltInCategory)categoryId;
			return builtInCategory == BuiltInCategory.OST_Rebar || builtInCategory == BuiltInCategory.OST_FabricReinforcement || builtInCategory == BuiltInCategory.OST_FabricAreas || builtInCategory == BuiltInCategory.OST_AreaRein;
		}
		return false;
	}

	private bool TryGetHostElement(Element elem, out Element hostElem)
	{
		hostElem = null;
		bool flag0 = elem == null;
		if (flag0)
		{
			return false;
		}
		Panel panel = elem as Panel;
		bool flag = panel != null;
		if (flag)
		{
			Element host = panel.Host;
			hostElem = host;
			return hostElem != null;
		}
		bool flag2 = elem is Rebar || elem is RebarInSystem || elem is AreaReinforcement || elem is FabricSheet;
		if (flag2)
		{
			bool flag3 = this.TryGetRebarHost(elem, out hostElem);
			if (flag3)
			{
				return true;
			}
		}
		return false;
	}

	private string ReadSystemCodes(CodeStructure cs)
	{
		string text = "";
		Element element;
		bool flag = this.TryGetRebarHost(cs.Element, out element);
		if (flag)
		{
			string text2;
			bool flag2 = CodeTrackerUtils.GetNonEmptyParameterString(element.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS), out text2);
			if (flag2)
			{
				cs.RefPriSysClass = text2;
				text = text2;
			}
			string text3;
			bool flag3 = CodeTrackerUtils.GetNonEmptyParameterString(element.get_Parameter(BuiltInParameter.ALL_MODEL_URL), out text3);
			if (flag3)
			{
				cs.RefPriSysNo1 = text3;
			}
			string text4;
			bool flag4 = CodeTrackerUtils.GetNonEmptyParameterString(element.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION), out text4);
			if (flag4)
			{
				cs.RefPriSysNo2 = text4;
			}
		}
		return text;
	}

	private bool TryGetRebarHost(Element elem, out Element hostElem)
	{
		hostElem = null;
		Rebar rebar = elem as Rebar;
		Rebar rebar2 = rebar;
		bool flag = rebar2 != null;
		if (flag)
		{
			hostElem = this.Document.GetElement(rebar2.GetHostId());
		}
		else
		{
			RebarInSystem rebarInSystem = elem as RebarInSystem;
			bool flag2 = rebarInSystem != null;
			if (flag2)
			{
				hostElem = this.Document.GetElement(rebarInSystem.GetHostId());
			}
			else
			{
				AreaReinforcement areaReinforcement = elem as AreaReinforcement;
				bool flag3 = areaReinforcement != null;
				if (flag3)
				{
					hostElem = this.Document.GetElement(areaReinforcement.GetHostId());
				}
				else
				{
					FabricSheet fabricSheet = elem as FabricSheet;
					bool flag4 = fabricSheet != null;
					if (flag4)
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
		string text = "";
		Element element = elem;
		bool flag = element != null;
		string text2;
		if (flag)
		{
			ElementType elementType = this.Document.GetElement(elem.GetTypeId()) as ElementType;
			CodeStructure codeStructure = new CodeStructure(this.Storage, element, elementType);
			bool flag2 = !string.IsNullOrEmpty(codeStructure.RefPriSysClass);
			if (flag2)
			{
				text2 = codeStructure.RefPriSysClass;
				return text2;
			}
			bool flag3 = elem is Wall;
			if (flag3)
			{
				bool flag4 = CodeTrackerUtils.IsExterior(elem);
				if (flag4)
				{
					text2 = ResourceStrings.LookupString(120992);
					return text2;
				}
				text2 = ResourceStrings.LookupString(121006);
				return text2;
			}
			else if (elem is Floor)
			{
				text2 = ResourceStrings.LookupString(122852);
				return text2;
			}
			bool flag5 = elem.Category.Id == new ElementId(BuiltInCategory.OST_StructuralColumns);
			if (flag5)
			{
				text2 = ResourceStrings.LookupString(122650);
				return text2;
			}
			bool flag6 = elem.Category.Id == new ElementId(BuiltInCategory.OST_StructuralFraming);
			if (flag6)
			{
				text2 = ResourceStrings.LookupString(122655);
				return text2;
			}
			bool flag7 = elem is SlabEdge;
			if (flag7)
			{
				text2 = ResourceStrings.LookupString(122852);
				return text2;
			}
			bool flag8 = elem is WallFoundation;
			if (flag8)
			{
				text2 = ResourceStrings.LookupString(120992);
				return text2;
			}
		}
		text2 = text;
		return text2;
	}

	private static Dictionary<string, string> firstCodeLookup;

	private static Dictionary<string, string> secondCodeLookup;

	private string codeText = string.Empty;

	private Dictionary<ElementId, string> elementCodes;

	private Document document;

	private CodeTrackerStorageEx storage;

	private GlobalSettingsEx settings;

	private List<Rule> rules = new List<Rule>();

	private bool useRuleSetDetection;

	private bool useBuiltInDetection;

	private static List<CodeItem> builtInItems = CodeItem.Load("ComponentCodes.txt");

	private static List<CodeItem> ruleSetItems = CodeItem.Load("ComponentCodes.txt");
}
