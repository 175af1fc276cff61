/*
 * Classifies Revit elements for code tracking and fills reference primary-system values into a
 * CodeStructure. The constructor stores the document and storage settings, loads a rule set when
 * the classification mode asks for rule-set detection, and reads the project acronym parameter.
 * AssignSystemClass tries Rules first and, if no rule matches and built-in detection is on, falls
 * back to DeriveCategoryClass. DeriveCategoryClass switches on the element's category and hands
 * some categories to helpers such as ResolveFoundationClass, TryMatchNameClass and
 * ReadRebarHostParameters. ApplyRefPriSysNumbers separately reads the reference numbers and their
 * lock flags, using ApplyElectricalSystemComponent for electrical systems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using CodeTracker;

internal partial class CodeItemSelectors
{
    /// <summary>
    /// Set once in the constructor; DeriveCategoryClass uses it to resolve the fill pattern element
    /// of a ceiling's significant material.
    /// </summary>
    private Autodesk.Revit.DB.Document document;


    /// <summary>
    /// Static and built lazily by CodeLookup, so it is shared by every instance and never rebuilt
    /// here; later changes to MainCodeItems do not reach it once it exists.
    /// </summary>
    private static Dictionary<string, string> codeLookupCache;
    /// <summary>
    /// Lazy static cache behind SubCodeLookup, built from SubCodeItems on first access and shared
    /// by all instances.
    /// </summary>
    private static Dictionary<string, string> subCodeLookupCache;
    /// <summary>
    /// Starts as an empty list in the constructor, so AssignSystemClass hands Rule.Evaluate a
    /// non-null list even when rule-set detection is off.
    /// </summary>
    private List<Rule> rules;
    private CodeTrackerStorageEx storage;


    /// <summary>
    /// Derived from the classification mode in the constructor; in this class it only decides
    /// whether the constructor loads the rule set.
    /// </summary>
    private bool useRuleSetDetection;
    /// <summary>
    /// Gates the category-based fallback in AssignSystemClass when no rule matches.
    /// </summary>
    private bool useBuiltInDetection;


    /// <summary>
    /// Stays empty unless the project acronym parameter holds a non-empty string.
    /// </summary>
    private string projectCodeText = string.Empty;
    private string fallbackCodeText = string.Empty;
    /// <summary>
    /// Each of the four lists comes from its own CodeItem.Load call on the same file name, made
    /// when the type is first initialized.
    /// </summary>
    public static List<CodeItem> PrimaryCodeItems = CodeItem.Load("SystemCodes.txt");
    public static List<CodeItem> SecondaryCodeItems = CodeItem.Load("SystemCodes.txt");
    public static List<CodeItem> SubCodeItems = CodeItem.Load("SystemCodes.txt");
    public static List<CodeItem> MainCodeItems = CodeItem.Load("SystemCodes.txt");


    private Document Document
    {
        get { return document; }
        set { document = value; }
    }

    /// <summary>
    /// The ??= builds the dictionary on first read only; a duplicate Code in MainCodeItems makes
    /// ToDictionary throw, and because nothing is cached in that case every later read throws
    /// again.
    /// </summary>
    public static Dictionary<string, string> CodeLookup => codeLookupCache ??=
        MainCodeItems.ToDictionary(pair => pair.Code, pair => pair.Description);

    /// <summary>
    /// Same lazy pattern as CodeLookup, keyed by Code over SubCodeItems; duplicate codes make
    /// ToDictionary throw on each access.
    /// </summary>
    public static Dictionary<string, string> SubCodeLookup => subCodeLookupCache ??= SubCodeItems.ToDictionary(
        pair => pair.Code,
        pair => pair.Description);

    /// <summary>
    /// Public so callers can replace the rule set after construction; AssignSystemClass reads
    /// whatever list is set at call time.
    /// </summary>
    public List<Rule> Rules
    {
        get { return rules; }
        set { rules = value; }
    }

    private CodeTrackerStorageEx Storage
    {
        get { return storage; }
        set { storage = value; }
    }

    private bool UsesRuleSetDetection
    {
        get { return useRuleSetDetection; }
        set { useRuleSetDetection = value; }
    }

    private bool UsesBuiltInDetection
    {
        get { return useBuiltInDetection; }
        set { useBuiltInDetection = value; }
    }

    private string ProjectCodeText
    {
        get { return projectCodeText; }
        set { projectCodeText = value; }
    }

    private string FallbackCodeText
    {
        get { return fallbackCodeText; }
        set { fallbackCodeText = value; }
    }

    /// <summary>
    /// operation of uploading code tracker parameters on model structures
    /// </summary>
    /// <param name="document">Target Document whose parameters will be tagged</param>
    /// <param name="storage">Info for accessing code tracker configuration like shared parameters</param>
    /// <param name="categories">the BuildInCategories whose elements will be tagged</param>
    /// <param name="classificationMode">Tagging Mode</param>
    public CodeItemSelectors(Document document, CodeTrackerStorageEx storage, List<BuiltInCategory> categories,
        ClassificationMode classificationMode)
    {
        // Initialized before the mode check so Rules is never null when rule-set detection is off.
        rules = new List<Rule>();
        Storage = storage;

        //read project information

        Document = document;

        // Built before the mode is checked; it is only used when rule-set detection is on.
        RuleSetStorageEx ruleSetStorage = new RuleSetStorageEx(Document);



        // The rule set is loaded for the given categories only in this mode; otherwise Rules keeps
        // the empty list from above.
        UsesRuleSetDetection = CodeTrackerUtils.UseRuleSetDetection(classificationMode);
        if (UsesRuleSetDetection)
        {
            Rules = ruleSetStorage.GetSystemRuleSet(document, categories);
        }

        // Read separately from the rule-set flag, so one mode can turn on both, one, or neither
        // detection.
        UsesBuiltInDetection = CodeTrackerUtils.UseBuiltInDetection(classificationMode);

        // acronym
        if (CodeTrackerUtils.GetNonEmptyParameterString(
                Document.ProjectInformation.get_Parameter(ParameterIds.ProjectAcronym), out var str))
        {
            // Only overwritten when the acronym parameter is non-empty; otherwise the
            // initializer's empty string remains.
            ProjectCodeText = str;
        }
    }


    /// <summary>
    /// Gets the refeferncd primary system and populates the element structure
    /// - when system parameters are override, than ...
    /// </summary>
    /// <param name="tagged">element to be evaluated and the reference values written into</param>
    public bool ApplyRefPriSysNumbers(CodeStructure tagged)
    {
        // A null element is the only case that returns false; every later path returns true.
        var rvtElement = tagged.Element;
        if (rvtElement == null) return false;

        // when system parameters are override, than ...
        if (CodeTrackerUtils.GetNonEmptyParameterString(tagged.Element.LookupParameter(ResourceStrings.LookupString(122664)),
                out var designation))
        {
            // The designation is copied before the override check, so PostRefString is set even
            // when the override returns early.
            tagged.PostRefString = designation;
        }

        // When the override applies, the element is flagged and no further lookup runs, so
        // override values are not replaced by parameter or electrical-system values.
        if (CodeTrackerUtils.GetRefPriSysOverride(tagged))
        {
            tagged.SystemIsOverriden = true;
            return true;
        }

        // referenced primary systetem
        CodeTrackerUtils.GetRefPriSys(tagged, Storage);

        // Reads the first reference parameter and splits it into three parts; the first part is
        // accepted only if it is shorter than 5 characters. For example, a first part "12" passes,
        // while "123456" skips the whole block, including the second part.
        if (CodeTrackerUtils.GetParameterDataValue(
                tagged, Storage.IdRefPriSysNo1, out var data1) && CodeTrackerUtils.DecomposeString(data1,
                out var iDate, out var wTag, out var sLoto) && iDate.Length < 5)
        {
            tagged.RefPriSysNo1 = iDate;
            // Locked only when a non-empty value was taken, which marks it as coming from
            // parameter data.
            tagged.ParameterStatus.RefPriSysNo1Locked = !String.IsNullOrEmpty(iDate);
            // The second part of the split value fills RefPriSysNo2 only when the No2 parameter's
            // name equals _SubDivision, and also only if it is shorter than 5 characters.
            if (Storage.IdRefPriSysNo2.Name == CodeTrackerUtils._SubDivision && wTag.Length < 5)
            {
                tagged.RefPriSysNo2 = wTag;
                tagged.ParameterStatus.RefPriSysNo2Locked =
                    !String.IsNullOrEmpty(wTag);
            }
        }

        // The fallbacks below run only if RefPriSysNo2 is still empty after the split-value step.
        if (String.IsNullOrEmpty(tagged.RefPriSysNo2))
        {
            ElectricalSystem es;
            string data;

            // When the No2 parameter name carries the electrical-system prefix, the value is taken
            // from the element's electrical system instead of from the element.
            if (Storage.IdRefPriSysNo2.Name.StartsWith(CodeTrackerUtils._ElectricalSystemPrefix))
            {
                // An element that is itself an electrical system goes through the regex-based
                // extraction in ApplyElectricalSystemComponent.
                if (rvtElement is ElectricalSystem ces)
                {
                    ApplyElectricalSystemComponent(tagged, ces);
                }
                else if (CodeTrackerUtils.GetElectricalSystem(rvtElement as FamilyInstance, out es) &&
                         CodeTrackerUtils.GetParameterDataValue(es, Storage.IdRefPriSysNo2, out data))
                {
                    // For family instances the raw value from the connected electrical system is
                    // stored as is, with no regex and no length limit.
                    tagged.RefPriSysNo2 = data;
                    tagged.ParameterStatus.RefPriSysNo2Locked =
                        !String.IsNullOrEmpty(tagged.RefPriSysNo2);
                }
            }
            else if (rvtElement is ElectricalSystem me)
            {
                // Outside the prefix case, electrical systems are still routed through the same
                // regex extraction, so both branches handle them the same way.
                ApplyElectricalSystemComponent(tagged, me);
            }
            else if (CodeTrackerUtils.GetParameterDataValue(tagged, Storage.IdRefPriSysNo2, out data) &&
                     data.Length < 5)
            {
                // Plain parameter values are accepted only when shorter than 5 characters, the
                // same limit as the split value above.
                tagged.RefPriSysNo2 = data;
                tagged.ParameterStatus.RefPriSysNo2Locked =
                    !String.IsNullOrEmpty(data);
            }
        }

        // True does not mean a value was found; it only means the element existed.
        return true;
    }


    /// <summary>
    /// Returns the built-in classification for the element's category, or an empty string for null
    /// elements, categories not listed and branches that match nothing; f_type is the upper-cased
    /// family and type text passed in by AssignSystemClass.
    /// </summary>
    private string DeriveCategoryClass(CodeStructure tagged, string f_type)
    {
        string result = string.Empty;
        if (tagged.Element == null) return result;

        switch (tagged.Element.Category.Id.IntegerValue)
        {
            // Foundations are split by element type in ResolveFoundationClass.
            case (int)BuiltInCategory.OST_StructuralFoundation:
                result = ResolveFoundationClass(tagged);
                break;
            case (int)BuiltInCategory.OST_StructuralColumns:
                result = ResourceStrings.LookupString(122650);
                break;
            case (int)BuiltInCategory.OST_Columns:
                result = ResourceStrings.LookupString(122650);
                break;
            case (int)BuiltInCategory.OST_StructuralFraming:
                result = ResourceStrings.LookupString(122655);
                break;
            case (int)BuiltInCategory.OST_StructuralFramingSystem:
                result = ResourceStrings.LookupString(122655);
                break;
            case (int)BuiltInCategory.OST_Walls:
                result = GetWallLabel(tagged);
                break;
            case (int)BuiltInCategory.OST_CurtainWallPanels:
                // Curtain panels are classified only when the element is a Panel hosted by a Wall
                // whose type function is Exterior or Interior; any other host or function leaves
                // the result empty. The upper-cased family and type is then checked for one
                // keyword to choose between two codes per function.
                if (tagged.Element is Panel panel)
                {
                    if (panel.Host is Wall building)
                    {
                        if (building.WallType.Function == WallFunction.Exterior)
                        {
                            if (tagged.FamilyAndType.ToUpper().Contains(ResourceStrings.LookupString(122624))) result = ResourceStrings.LookupString(122634);
                            else result = ResourceStrings.LookupString(122639);
                        }
                        else if (building.WallType.Function == WallFunction.Interior)
                        {
                            if (tagged.FamilyAndType.ToUpper().Contains(ResourceStrings.LookupString(122624)))
                                result = ResourceStrings.LookupString(122864);
                            else result = ResourceStrings.LookupString(122869);
                        }
                    }
                }

                break;
            case (int)BuiltInCategory.OST_Doors:
                result = GetRoofHostedLabel(tagged);
                break;
            case (int)BuiltInCategory.OST_Windows:
                result = GetFamilyInstanceLabel(tagged);
                break;
            case (int)BuiltInCategory.OST_CurtaSystem:
                result = ResourceStrings.LookupString(122878);
                break;
            case (int)BuiltInCategory.OST_CurtainWallMullions:
                result = ResourceStrings.LookupString(122878);
                break;
            case (int)BuiltInCategory.OST_Floors:
                // Floors whose compound structure is thinner than 50 mm take a fixed code first;
                // for example, an internal width of 0.1 ft converts to 30.48 mm and takes this
                // branch. Otherwise the type name is matched, then the significant material's
                // name, then a default code.
                if (CodeTrackerUtils.GetCompoundStructure(tagged.ElementType, out var d)
                    && 50.0 >
                    UnitUtils.ConvertFromInternalUnits(d.GetWidth(), UnitTypeId.Millimeters))
                {
                    result = ResourceStrings.LookupString(122851);
                    break;
                }

                if (TryMatchNameClass(f_type, out var stringCategory))
                {
                    result = stringCategory;
                }
                else if (TryMatchElementName(tagged.SignificantMaterial, out stringCategory))
                {
                    result = stringCategory;
                }
                else
                {
                    result = ResourceStrings.LookupString(122852);
                }

                break;
            case (int)BuiltInCategory.OST_Ceilings:
                // Ceilings are checked in three steps: keywords or a dimensional format in the
                // type name, then the same tests on the significant material's surface foreground
                // pattern name, then a default when nothing matched.
                if (CodeTrackerUtils.IsDimensionalFormat(f_type) || f_type.Contains(ResourceStrings.LookupString(122857)) ||
                    f_type.Contains(ResourceStrings.LookupString(122832)))
                {
                    result = ResourceStrings.LookupString(122840);
                }
                else if (f_type.Contains(ResourceStrings.LookupString(122845)) || f_type.Contains(ResourceStrings.LookupString(122624)))
                {
                    result = ResourceStrings.LookupString(122840);
                }
                else if (tagged.SignificantMaterial != null)
                {
                    // The as-cast yields null when the id does not resolve to a
                    // FillPatternElement, and the pattern checks are then skipped.
                    var x = Document.GetElement(tagged.SignificantMaterial.SurfaceForegroundPatternId) as
                        FillPatternElement;
                    if (x != null)
                    {
                        string x2 = x.Name.ToUpper();
                        if (CodeTrackerUtils.IsDimensionalFormat(x2) || x2.Contains(ResourceStrings.LookupString(122857)) ||
                            x2.Contains(ResourceStrings.LookupString(122832)))
                        {
                            result = ResourceStrings.LookupString(122840);
                        }
                        else if (x2.Contains(ResourceStrings.LookupString(122845)) ||
                                 x2.Contains(ResourceStrings.LookupString(122624)))
                        {
                            result = ResourceStrings.LookupString(122840);
                        }
                    }
                }

                // The default is applied only when neither the type name nor the pattern name
                // produced a code.
                if (string.IsNullOrEmpty(result))
                {
                    result = ResourceStrings.LookupString(122823);
                }

                break;
            case (int)BuiltInCategory.OST_Roofs:
                result = GetCurtainSystemLabel(tagged);
                break;
            case (int)BuiltInCategory.OST_RoofSoffit:
                result = ResourceStrings.LookupString(122824);
                break;
            case (int)BuiltInCategory.OST_Fascia:
                result = ResourceStrings.LookupString(122824);
                break;
            case (int)BuiltInCategory.OST_EdgeSlab:
                result = ResourceStrings.LookupString(122829);
                break;
            case (int)BuiltInCategory.OST_Furniture:
                result = ClassifyKeywords(tagged.FamilyAndType.ToUpper());
                break;
            case (int)BuiltInCategory.OST_FoodServiceEquipment:
                result = ClassifyKeywords(tagged.FamilyAndType.ToUpper());
                break;
            case (int)BuiltInCategory.OST_Casework:
                result = ClassifyKeywords(tagged.FamilyAndType.ToUpper());
                break;
            case (int)BuiltInCategory.OST_Ramps:
                result = ResourceStrings.LookupString(122806);
                break;
            case (int)BuiltInCategory.OST_Stairs:
                result = GetExteriorLabel(tagged);
                break;
            case (int)BuiltInCategory.OST_StairsRuns:
                result = GetExteriorLabel(tagged);
                break;
            case (int)BuiltInCategory.OST_StairsLandings:
                result = GetExteriorLabel(tagged);
                break;
            case (int)BuiltInCategory.OST_Railings:
                result = GetDefaultLabel(tagged);
                break;
            case (int)BuiltInCategory.OST_RailingSupport:
                result = GetDefaultLabel(tagged);
                break;
            case (int)BuiltInCategory.OST_RailingHandRail:
                result = ResourceStrings.LookupString(122811);
                break;
            case (int)BuiltInCategory.OST_RailingTopRail:
                result = ResourceStrings.LookupString(122811);
                break;
            case (int)BuiltInCategory.OST_StairsRailing:
                result = GetDefaultLabel(tagged);
                break;
            case (int)BuiltInCategory.OST_StairsStringerCarriage:
                result = GetDefaultLabel(tagged);
                break;
            case (int)BuiltInCategory.OST_StructuralStiffener:
                // Stiffeners get a code only if the type name contains one of three keywords;
                // otherwise the result stays empty.
                if (f_type.Contains(ResourceStrings.LookupString(122812)) ||
                    f_type.Contains(ResourceStrings.LookupString(122785)) ||
                    f_type.Contains(ResourceStrings.LookupString(122794)))
                {
                    result = ResourceStrings.LookupString(122864);
                }

                break;
            case (int)BuiltInCategory.OST_Gutter:
                result = ResourceStrings.LookupString(122770);
                break;
            case (int)BuiltInCategory.OST_BuildingPad:
                result = ResourceStrings.LookupString(122775);
                break;
            case (int)BuiltInCategory.OST_Planting:
                result = ResourceStrings.LookupString(122776);
                break;
            // For reinforcement categories the helper copies the host's stored values onto tagged
            // directly, besides returning the class.
            case (int)BuiltInCategory.OST_Rebar:
            case (int)BuiltInCategory.OST_AreaRein:
            case (int)BuiltInCategory.OST_FabricReinforcement:
            case (int)BuiltInCategory.OST_FabricAreas:
                result = ReadRebarHostParameters(tagged);
                break;
            case (int)BuiltInCategory.OST_CableTray:
            case (int)BuiltInCategory.OST_CableTrayFitting:
            case (int)BuiltInCategory.OST_Conduit:
            case (int)BuiltInCategory.OST_ConduitFitting:
            case (int)BuiltInCategory.OST_ConduitRun:
                // Cable trays and conduits choose between two codes: one when the type name
                // matches either keyword, the other for everything else.
                if (CodeTrackerUtils.MatchName(new List<string> { ResourceStrings.LookupString(122781), ResourceStrings.LookupString(122758) },
                        f_type, ""))
                {
                    result = ResourceStrings.LookupString(120945);
                }
                else
                {
                    result = ResourceStrings.LookupString(120954);
                }

                break;
            case (int)BuiltInCategory.OST_Site:
                result = ResourceStrings.LookupString(120959);
                break;
            case (int)BuiltInCategory.OST_StructConnections:
                result = ResourceStrings.LookupString(120928);
                break;
            case (int)BuiltInCategory.OST_StructuralTruss:
                result = ResourceStrings.LookupString(120933);
                break;
            case (int)BuiltInCategory.OST_Hardscape:
                result = ResourceStrings.LookupString(122775);
                break;
            case (int)BuiltInCategory.OST_VerticalCirculation:
                result = ResourceStrings.LookupString(120942);
                break;
            case (int)BuiltInCategory.OST_Topography:
                result = ResourceStrings.LookupString(120915);
                break;
            case (int)BuiltInCategory.OST_ElectricalEquipment:
                // The keywords are tested in order and the first match wins; equipment that
                // matches none gets an empty result.
                if (f_type.Contains(ResourceStrings.LookupString(34282))) result = ResourceStrings.LookupString(120954);
                else if (f_type.Contains(ResourceStrings.LookupString(34329))) result = ResourceStrings.LookupString(120916);
                else if (f_type.Contains(ResourceStrings.LookupString(34310))) result = ResourceStrings.LookupString(120916);
                break;
            case (int)BuiltInCategory.OST_ElectricalFixtures:
                result = ClassifyKeywords(tagged.FamilyAndType.ToUpper());
                break;
        }

        return result;
    }

    #region relevant Classifications

    /// <summary>
    /// sets the classification on the basis of the rule set or the built-in rules
    /// </summary>
    /// <param name="tagged">element on which the classification is done</param>
    public bool AssignSystemClass(CodeStructure tagged)
    {
        // Elements with connectors are skipped and return false without touching RefPriSysClass.
        if (tagged.HasConnectors) return false;

        // Upper-cased once here and passed as f_type, so the Contains checks in
        // DeriveCategoryClass compare against this upper-case form.
        string familyAndType = tagged.FamilyAndType.ToUpper();
        string refClassification;
        // A matching rule always takes priority; if no rule matches and built-in detection is off,
        // RefPriSysClass keeps whatever value it held before.
        if (Rule.Evaluate(Rules, tagged, out refClassification))
        {
            tagged.RefPriSysClass = refClassification;
        }
        else
        {
            if (UsesBuiltInDetection)
            {
                tagged.RefPriSysClass = DeriveCategoryClass(tagged, familyAndType);
            }
        }

        // Returns true when no class ended up assigned, so a true result signals an element that
        // is still unclassified.
        return string.IsNullOrEmpty(tagged.RefPriSysClass);
    }

    /// <summary>
    /// FamilySymbol types are split by a pile test on the upper-cased family and type name; wall
    /// foundation and floor types get fixed codes, and any other type yields an empty string.
    /// </summary>
    private string ResolveFoundationClass(CodeStructure tagged)
    {
        FamilySymbol fa = tagged.ElementType as FamilySymbol;
        if (fa != null)
        {
            string nm2 = tagged.FamilyAndType.ToUpper();
            if (CodeTrackerUtils.IsPile(nm2))
            {
                return ResourceStrings.LookupString(121041);
            }
            else
            {
                return ResourceStrings.LookupString(121050);
            }
        }
        else
        {
            if (tagged.ElementType is WallFoundationType)
            {
                return ResourceStrings.LookupString(121050);
            }
            else if (tagged.ElementType is FloorType)
            {
                return ResourceStrings.LookupString(120883);
            }
            else
            {
                return "";
            }
        }
    }

    #region  Container

    /// <summary>
    /// Upper-cases the name and tests the keyword groups in a fixed order, so a name that matches
    /// keywords from two groups gets the earlier group's code; x is empty and the result false when
    /// nothing matches.
    /// </summary>
    private bool TryMatchNameClass(string t, out string x)
    {
        string name = t.ToUpper();
        string container = string.Empty;
        if (CodeTrackerUtils.MatchName(new List<string>
                {
                    ResourceStrings.LookupString(120898),
                    ResourceStrings.LookupString(120900),
                    ResourceStrings.LookupString(120910)
                }, name, ""))
        {
            container = ResourceStrings.LookupString(120883);
        }
        else if (CodeTrackerUtils.MatchName(new List<string> { ResourceStrings.LookupString(35281), ResourceStrings.LookupString(35290) }, name, ""))
        {
            container = ResourceStrings.LookupString(120884);
        }
        else if (CodeTrackerUtils.MatchName(new List<string> { ResourceStrings.LookupString(120889), ResourceStrings.LookupString(120864) }, name, ""))
        {
            container = ResourceStrings.LookupString(120873);
        }
        //Reinforcements
        else if (CodeTrackerUtils.MatchName(new List<string> { ResourceStrings.LookupString(34014) }, name, ""))
        {
            container = ResourceStrings.LookupString(120850);
        }
        else if (CodeTrackerUtils.MatchName(new List<string> { ResourceStrings.LookupString(120855), ResourceStrings.LookupString(120863) }, name, ""))
        {
            container = ResourceStrings.LookupString(120839);
        }
        else if (CodeTrackerUtils.MatchName(new List<string>
                 {
                     ResourceStrings.LookupString(120840),
                     ResourceStrings.LookupString(35165),
                     ResourceStrings.LookupString(121079),
                     ResourceStrings.LookupString(121085),
                     ResourceStrings.LookupString(35140)
                 }, name, ""))
        {
            container = ResourceStrings.LookupString(122852);
        }
        else if (CodeTrackerUtils.MatchName(new List<string> { ResourceStrings.LookupString(121067) }, name, ""))
        {
            container = ResourceStrings.LookupString(122829);
        }

        // The boolean result is derived from x alone, so a match whose mapped code resolves to an
        // empty string also counts as no match.
        x = container;
        return !String.IsNullOrEmpty(x);
    }

    /// <summary>
    /// A null material returns false with x set to empty, so the floor branch moves on to its
    /// default code.
    /// </summary>
    private bool TryMatchElementName(Element reference, out string x)
    {
        x = "";
        if (reference is null) return false;
        return TryMatchNameClass(reference.Name, out x);
    }

    /// <summary>
    /// Copies the host's class and both reference numbers onto tagged, each only when non-empty;
    /// with no host found the result is empty and tagged is left unchanged.
    /// </summary>
    private string ReadRebarHostParameters(CodeStructure tagged)
    {
        string result = "";
        if (CodeTrackerUtils.GetRebarHost(tagged.Element, out Element host))
        {
            if (CodeTrackerUtils.GetNonEmptyParameterString(host.get_Parameter(ParameterIds.RefPriSysClass),
                    out string hostClass))
            {
                tagged.RefPriSysClass = hostClass;
                result = hostClass;
            }

            if (CodeTrackerUtils.GetNonEmptyParameterString(host.get_Parameter(ParameterIds.RefPriSysNo1),
                    out string hostNo1))
            {
                tagged.RefPriSysNo1 = hostNo1;
            }

            if (CodeTrackerUtils.GetNonEmptyParameterString(host.get_Parameter(ParameterIds.RefPriSysNo2),
                    out string hostNo2))
            {
                tagged.RefPriSysNo2 = hostNo2;
            }
        }

        return result;
    }

    #endregion

    #endregion

    #region Compositional Classifications

    /// <summary>
    /// Runs only when the system's No2 value matches the resource pattern; only the matched
    /// substring is stored, and it is locked. A component code is then derived from the base
    /// equipment's reference level, but only when the equipment's name code equals a fixed resource
    /// value.
    /// </summary>
    private void ApplyElectricalSystemComponent(CodeStructure tagged, ElectricalSystem es)
    {
        if (CodeTrackerUtils.GetParameterDataValue(es, Storage.IdRefPriSysNo2, out string data))
        {
            Regex r = new Regex(ResourceStrings.LookupString(120921));
            Match m = r.Match(data);
            if (m.Success)
            {
                tagged.RefPriSysNo2 = m.Value;
                tagged.ParameterStatus.RefPriSysNo2Locked = true;

                // The null-conditional makes a system without base equipment compare null against
                // the string, which is false, so the component step is skipped.
                if (es.BaseEquipment?.get_Parameter(BuiltInParameter.EQUIPMENT_NAME_CODE).AsValueString() ==
                    ResourceStrings.LookupString(115621))
                {
                    string data2;
                    if (CodeTrackerUtils.GetNonEmptyParameterString(
                            es.BaseEquipment.get_Parameter(BuiltInParameter.REFERENCE_LEVEL_PARAM), out data2))
                    {
                        string text = new string(data2.ToArray().Where(c =>
                            c is 'A' or 'B' or 'C' or 'D' or 'E' or 'F' or 'G' or 'H' or 'J' or 'K' or 'L' or 'M' or 'N'
                                or 'P' or 'Q' or 'R' or 'S' or 'T' or 'U' or 'V' or 'W' or 'X' or 'Y' or 'Z').ToArray());
                        // The letters become the component only when they form a key in
                        // CodeItemSelectors2.RuleSetCodeMap; otherwise RefPriSysComp stays
                        // unchanged and unlocked.
                        if (CodeItemSelectors2.RuleSetCodeMap.ContainsKey(text))
                        {
                            tagged.RefPriSysComp = text;
                            tagged.ParameterStatus.RefPriSysCompLocked = true;
                        }
                    }
                }
            }
        }
    }

    #endregion
}
