/*
 * Assigns an IFC product type and predefined-type value to a Revit element wrapped in a
 * CodeStructure, and prepares the data those assignments draw on. The constructor reads a
 * code-page setting, loads the IFC map items and indexes them three ways for lookup by other
 * callers. ApplyIfcClassification branches on the element's built-in category, sets IfcProductType
 * and IfcPredefinedEnum directly for most categories, and hands the remaining categories to
 * keyword matchers that search the upper-cased family-and-type name. MapFallback tries several of
 * those matchers in a fixed order and stops at the first one that reports success. Every literal
 * keyword and result comes from ResourceStrings.LookupString, so only the branch order is fixed
 * here.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using CodeTracker;
using CommonUtils;
using RealLifeObjectMapping;

internal partial class IfcMappingHelper
{
    /// <summary>
    /// Static cache for GroupedSchemaEntities, shared by every instance; once set it is never reset
    /// here, so later changes to SchemaEntities do not build a new grouping query.
    /// </summary>
    private static IEnumerable<IGrouping<string, IFCSchemaEntity>> schemaGroups;
    /// <summary>
    /// Starts at 1252 and is set again in the constructor, which may replace it with a value read
    /// from a global integer parameter.
    /// </summary>
    private int codePage = 1252;
    private Document document;
    /// <summary>
    /// Three indexes over the same loaded map-item list, keyed by Component, System and IFCType;
    /// the constructor builds all three together.
    /// </summary>
    private ILookup<string, IFCMapItem> mapItemsByKeyOne;
    private ILookup<string, IFCMapItem> mapItemsByKeyTwo;
    private ILookup<string, IFCMapItem> mapItemsByKeyThree;
    /// <summary>
    /// Storage object passed in by the caller and kept for the rest of this class.
    /// </summary>
    private CodeTrackerStorageEx storage;

    /// <summary>
    /// Must be assigned before GroupedSchemaEntities is first read, since the grouping is built
    /// from this list.
    /// </summary>
    public static List<IFCSchemaEntity> SchemaEntities;

    /// <summary>
    /// Groups schema entities by their DataTag after trimming and upper-casing it, so tags such as
    /// " ifcwall" and "IFCWALL" fall into one group.
    /// </summary>
    public static IEnumerable<IGrouping<string, IFCSchemaEntity>> GroupedSchemaEntities
    {
        get
        {
            if (schemaGroups != null)
                return schemaGroups;
            // GroupBy is deferred, so the stored query runs again on each enumeration against the
            // list object held when it was created; a null SchemaEntities makes GroupBy throw
            // ArgumentNullException here.
            return schemaGroups = SchemaEntities.GroupBy(i => i.DataTag.Trim().ToUpper());
        }
    }

    private int CodePage
    {
        get { return codePage; }
        set { codePage = value; }
    }

    private Document RevitDocument
    {
        get { return document; }
        set { document = value; }
    }

    public ILookup<string, IFCMapItem> MapItemsByKeyOne
    {
        get { return mapItemsByKeyOne; }
        set { mapItemsByKeyOne = value; }
    }

    public ILookup<string, IFCMapItem> MapItemsByKeyTwo
    {
        get { return mapItemsByKeyTwo; }
        set { mapItemsByKeyTwo = value; }
    }

    public ILookup<string, IFCMapItem> MapItemsByKeyThree
    {
        get { return mapItemsByKeyThree; }
        set { mapItemsByKeyThree = value; }
    }

    private CodeTrackerStorageEx CodeTrackerStorage
    {
        get { return storage; }
        set { storage = value; }
    }

    /// <summary>
    /// Order matters: the document is stored before the global parameter is read, and the lookups
    /// are built only after LoadIfcMapItems has filled the list.
    /// </summary>
    public IfcMappingHelper(Document doc, CodeTrackerStorageEx storage)
    {
        RevitDocument = doc;
        // 1252 is kept whenever TryReadGlobalIntParameter returns false; only a successful read
        // replaces it.
        CodePage = 1252;
        int intcode;
        if (TryReadGlobalIntParameter(ResourceStrings.LookupString(35043), out intcode))
            CodePage = intcode;

        CodeTrackerStorage = storage;
        List<IFCMapItem> ifcSchemaitems;
        // The list is filled through an out parameter and used straight away by the three ToLookup
        // calls below.
        LoadIfcMapItems(out ifcSchemaitems);
        // ToLookup puts items that share a key into one group, and a key with no items returns an
        // empty sequence rather than throwing, so callers can index these without checking first.
        MapItemsByKeyOne = ifcSchemaitems.ToLookup(i => i.Component);
        MapItemsByKeyTwo = ifcSchemaitems.ToLookup(i => i.System);
        MapItemsByKeyThree = ifcSchemaitems.ToLookup(i => i.IFCType);
    }

    /// <summary>
    /// 分析当前族与类型
    /// 为当前族和类型打标
    /// </summary>
    /// <param name="codeStructure"></param>
    public void ApplyIfcClassification(CodeStructure codeStructure)
    {
        // Upper-cased once here and passed to the keyword matchers below, so their ordinal,
        // case-sensitive Contains checks run against this upper-case form.
        string familyName = codeStructure.FamilyAndType.ToUpper();

        // The category is read from the element type when one is set and from the element itself
        // otherwise, so type-only structures still classify.
        ElementId categoryId = codeStructure.ElementType != null
            ? codeStructure.ElementType.Category.Id
            : codeStructure.Element.Category.Id;

        // Categories that match no case, and branches whose conditions all fail, leave
        // IfcProductType and IfcPredefinedEnum as they were on entry.
        switch (categoryId.IntegerValue)
        {
            //墙
            case (int)BuiltInCategory.OST_Walls:
                {
                    // The first name list is tested before the second; a wall name matching both
                    // gets the first enum, and a name matching neither leaves both fields
                    // untouched.
                    if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(35165), ResourceStrings.LookupString(35140) }, familyName, ""))
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(35032);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35149);
                    }
                    else if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(35131), ResourceStrings.LookupString(35012) }, familyName, ""))
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(35032);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35012);
                    }
                    break;
                }
            // Doors always get a value: a name match gives one pair, and every other door gets the
            // default pair in the else branch.
            case (int)BuiltInCategory.OST_Doors:
                {
                    if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(35106), ResourceStrings.LookupString(35196) }, familyName, ""))
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(35112);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35102);
                    }
                    else
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(35078);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35314);
                    }
                    break;
                }
            case (int)BuiltInCategory.OST_Windows:
                {
                    // Uses the same two names as the door check; on a match the break leaves the
                    // switch before the host test below runs.
                    if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(35106), ResourceStrings.LookupString(35196) }, familyName, ""))
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(35112);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35102);
                        break;
                    }
                    // Only a FamilyInstance has a Host; for any other element the cast gives null
                    // and the else branch applies.
                    FamilyInstance instance = codeStructure.Element as FamilyInstance;
                    if (instance != null && instance.Host is RoofBase)
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(35319);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35297);
                    }
                    else
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(35319);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35310);
                    }
                    break;
                }
            //楼板
            case (int)BuiltInCategory.OST_Floors:
                {
                    // A foundation-slab floor type wins over the name test, so a foundation slab
                    // whose name also holds the keyword still gets the first enum.
                    FloorType floorType = codeStructure.ElementType as FloorType;
                    if (floorType != null && floorType.IsFoundationSlab)
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(34985);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34965);
                    }
                    else if (familyName.Contains(ResourceStrings.LookupString(35281)) || familyName.Contains(ResourceStrings.LookupString(35290)))
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(34985);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35290);
                    }
                    else
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(34985);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35266);
                    }
                    break;
                }
            //屋顶
            case (int)BuiltInCategory.OST_Roofs:
                {
                    // When no element type is present, roofs are left unclassified.
                    if (codeStructure.ElementType != null)
                    {
                        // Exact string equality on the type's family name, not a containment test;
                        // this branch and the curtain-system branch set the same pair.
                        if (codeStructure.ElementType.FamilyName == ResourceStrings.LookupString(35227))
                        {
                            codeStructure.IfcProductType = ResourceStrings.LookupString(35319);
                            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35297);
                        }
                        else if (codeStructure.ElementType is CurtainSystemType)
                        {
                            codeStructure.IfcProductType = ResourceStrings.LookupString(35319);
                            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35297);
                        }
                        else
                        {
                            codeStructure.IfcProductType = ResourceStrings.LookupString(35210);
                            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35446);
                        }
                    }
                    break;
                }
            //天花板
            case (int)BuiltInCategory.OST_Ceilings:
                {
                    // Fixed pair, no name inspection.
                    codeStructure.IfcProductType = ResourceStrings.LookupString(35268);
                    codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35252);
                    break;
                }
            case (int)BuiltInCategory.OST_CurtainWallPanels:
                {
                    // Curtain wall panels and curtain systems receive the same pair.
                    codeStructure.IfcProductType = ResourceStrings.LookupString(35260);
                    codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35241);
                    break;
                }
            //幕墙系统
            case (int)BuiltInCategory.OST_Curtain_Systems:
                {
                    codeStructure.IfcProductType = ResourceStrings.LookupString(35260);
                    codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35241);
                    break;
                }
            //坡道
            case (int)BuiltInCategory.OST_Ramps:
                {
                    codeStructure.IfcProductType = ResourceStrings.LookupString(35452);
                    codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35432);
                    break;
                }
            case (int)BuiltInCategory.OST_RailingHandRail:
                {
                    codeStructure.IfcProductType = ResourceStrings.LookupString(35415);
                    codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35398);
                    break;
                }
            //结构柱
            case (int)BuiltInCategory.OST_StructuralColumns:
                {
                    // Unlike the wall, door and window checks, this passes FamilyAndType as
                    // stored, not the upper-cased familyName; the framing and foundation checks
                    // below do the same.
                    if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(34946) }, codeStructure.FamilyAndType, ""))
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(34955);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34946);
                    }
                    else
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(34955);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35189);
                    }
                    break;
                }
            case (int)BuiltInCategory.OST_StructuralFraming:
                {
                    if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(35196) }, codeStructure.FamilyAndType, ""))
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(35169);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35181);
                    }
                    else
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(35169);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35160);
                    }
                    break;
                }
            case (int)BuiltInCategory.OST_StructuralFoundation:
                {
                    // Name match first, then type tests; a foundation that matches none of the
                    // three keeps its previous values.
                    if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(35027), ResourceStrings.LookupString(35031) }, codeStructure.FamilyAndType, ""))
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(35032);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35012);
                    }
                    else if (codeStructure.ElementType is WallFoundationType)
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(35020);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35007);
                    }
                    else if (codeStructure.ElementType is FloorType)
                    {
                        codeStructure.IfcProductType = ResourceStrings.LookupString(34985);
                        codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34965);
                    }
                    break;
                }
            case (int)BuiltInCategory.OST_EdgeSlab:
                {
                    // Gives edge slabs the same pair as the wall-foundation branch above.
                    codeStructure.IfcProductType = ResourceStrings.LookupString(35020);
                    codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35007);
                    break;
                }
            // These four categories share the ordered fallback chain in MapFallback.
            case (int)BuiltInCategory.OST_Furniture:
            case (int)BuiltInCategory.OST_FurnitureSystems:
            case (int)BuiltInCategory.OST_Casework:
            case (int)BuiltInCategory.OST_SpecialityEquipment:
                {
                    MapFallback(codeStructure);
                    break;
                }
            // Plumbing fixtures use only the predefined-name lists, not the full fallback chain.
            case (int)BuiltInCategory.OST_PlumbingFixtures:
                {
                    MapByPredefinedNames(codeStructure, familyName);
                    break;
                }
            // All eight device categories share one keyword table.
            case (int)BuiltInCategory.OST_ElectricalEquipment:
            case (int)BuiltInCategory.OST_ElectricalFixtures:
            case (int)BuiltInCategory.OST_LightingFixtures:
            case (int)BuiltInCategory.OST_LightingDevices:
            case (int)BuiltInCategory.OST_FireAlarmDevices:
            case (int)BuiltInCategory.OST_DataDevices:
            case (int)BuiltInCategory.OST_CommunicationDevices:
            case (int)BuiltInCategory.OST_SecurityDevices:
                {
                    MapKeywordsToIfc(codeStructure, familyName);
                    break;
                }
            // Any other category leaves the structure unchanged.
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Walks a long ordered chain of keyword tests on typeName and returns true only when a product
    /// type was set by this call.
    /// </summary>
    private bool MapKeywordsToIfc(CodeStructure codeStructure, string typeName)
    {
        // Returns before the fields are cleared, so an empty name keeps whatever values the
        // structure already had.
        if (string.IsNullOrEmpty(typeName))
            return false;

        // Clearing both fields first makes the final return reflect only a match found in this
        // call, not values left over from earlier.
        codeStructure.IfcProductType = string.Empty;
        codeStructure.IfcPredefinedEnum = string.Empty;

        // The first matching branch wins, so branches that need two keywords sit above looser
        // branches that test one of those keywords alone.
        if (typeName.Contains(ResourceStrings.LookupString(35407)) || typeName.Contains(ResourceStrings.LookupString(35376)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35390);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35345);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35357)) && typeName.Contains(ResourceStrings.LookupString(35336)))
        {
            // Example: a name containing both 35357 and 35336 stops here; one with only 35336
            // falls to the fourth branch; one with only 35357 reaches the branch near the end that
            // tests 35357 alone.
            codeStructure.IfcProductType = ResourceStrings.LookupString(35568);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35565);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35550)) || typeName.Contains(ResourceStrings.LookupString(35522)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35527);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35509);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35494)) || typeName.Contains(ResourceStrings.LookupString(35336))
            || typeName.Contains(ResourceStrings.LookupString(35500)) || typeName.Contains(ResourceStrings.LookupString(35473)))
        {
            // Any one of four keywords is enough; 35336 alone lands here because the paired test
            // above needed 35357 too.
            codeStructure.IfcProductType = ResourceStrings.LookupString(35482);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35705);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35695)) || typeName.Contains(ResourceStrings.LookupString(35665)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35672);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35653);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35633)) || typeName.Contains(ResourceStrings.LookupString(35647)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35616);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35611);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35586)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35616);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35589);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35830)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35616);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35836);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35822)) || typeName.Contains(ResourceStrings.LookupString(35793)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35616);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35432);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35803))
            && (typeName.Contains(ResourceStrings.LookupString(35804)) || typeName.Contains(ResourceStrings.LookupString(35781)) || typeName.Contains(ResourceStrings.LookupString(35788))))
        {
            // This branch and several below pair a keyword with any of the same three qualifiers
            // 35804, 35781 or 35788; without a qualifier the name moves on to later tests.
            codeStructure.IfcProductType = ResourceStrings.LookupString(35767);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35745);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35759))
            && (typeName.Contains(ResourceStrings.LookupString(35804)) || typeName.Contains(ResourceStrings.LookupString(35781)) || typeName.Contains(ResourceStrings.LookupString(35788))))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35767);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35729);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35741)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35767);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35432);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35716))
            && (typeName.Contains(ResourceStrings.LookupString(35804)) || typeName.Contains(ResourceStrings.LookupString(35781)) || typeName.Contains(ResourceStrings.LookupString(35788))))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35767);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35726);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(33909))
            && (typeName.Contains(ResourceStrings.LookupString(35804)) || typeName.Contains(ResourceStrings.LookupString(35781)) || typeName.Contains(ResourceStrings.LookupString(35788))))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35767);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(33916);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35357)))
        {
            // Reached only when 35357 is present and no earlier branch matched, including the
            // 35357-and-35336 pair.
            codeStructure.IfcProductType = ResourceStrings.LookupString(35767);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35432);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(33899))
            && (typeName.Contains(ResourceStrings.LookupString(35804)) || typeName.Contains(ResourceStrings.LookupString(35781)) || typeName.Contains(ResourceStrings.LookupString(35788))))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35767);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(33873);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(33856)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(33864);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(33828);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(33810)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(33814);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(33810);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34039)) || typeName.Contains(ResourceStrings.LookupString(34018)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(33864);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34018);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34026)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(33864);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34029);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34004)) && typeName.Contains(ResourceStrings.LookupString(34014)))
        {
            // The pair 34004 with 34014 is tested before the three-way test that also accepts
            // 34004 alone, which gives a different enum.
            codeStructure.IfcProductType = ResourceStrings.LookupString(33987);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(33997);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(33976)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(33987);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(33997);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(33959)) || typeName.Contains(ResourceStrings.LookupString(33961)) || typeName.Contains(ResourceStrings.LookupString(34004)))
        {
            // A name with 34004 but no 34014 and no 33976 lands here.
            codeStructure.IfcProductType = ResourceStrings.LookupString(33987);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(33937);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(33949))
            && (typeName.Contains(ResourceStrings.LookupString(33925)) || typeName.Contains(ResourceStrings.LookupString(33934)) || typeName.Contains(ResourceStrings.LookupString(34164))))
        {
            // With one of the qualifiers 33925, 33934 or 34164 present, the result is the same
            // whether 33949 is there or not.
            codeStructure.IfcProductType = ResourceStrings.LookupString(35390);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34169);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(33925)) || typeName.Contains(ResourceStrings.LookupString(33934)) || typeName.Contains(ResourceStrings.LookupString(34164)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35390);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34169);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34158)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35568);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35432);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34133)) && typeName.Contains(ResourceStrings.LookupString(34141)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35672);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34116);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34102)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35568);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34108);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34091)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(34068);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34056);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34298)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(34068);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34056);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34282)) && typeName.Contains(ResourceStrings.LookupString(34284)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(34261);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35432);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34224)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(34261);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35432);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34237)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(34261);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35432);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34218)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(34261);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35432);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34195))
            && (typeName.Contains(ResourceStrings.LookupString(34199)) || typeName.Contains(ResourceStrings.LookupString(34201))))
        {
            // Names holding 34199 or 34201 end here with the same pair whether or not 34195 is
            // also present.
            codeStructure.IfcProductType = ResourceStrings.LookupString(35767);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34180);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34199)) || typeName.Contains(ResourceStrings.LookupString(34201)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(35767);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34180);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34374)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(34376);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35432);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34359)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(34361);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35432);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34322)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(33864);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34321);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34329)) || typeName.Contains(ResourceStrings.LookupString(34310)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(34312);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34559);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34538)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(34261);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34515);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34502)) || typeName.Contains(ResourceStrings.LookupString(34510)))
        {
            codeStructure.IfcProductType = ResourceStrings.LookupString(34431);
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(35432);
        }

        // False when no branch matched, since both fields were cleared at the start.
        return !string.IsNullOrEmpty(codeStructure.IfcProductType);
    }

    /// <summary>
    /// Tries four strategies in order and stops at the first that returns true; the plain
    /// predefined-name lists are the last resort.
    /// </summary>
    private void MapFallback(CodeStructure codeStructure)
    {
        // Upper-cases FamilyAndType itself, so it does not rely on the caller's copy.
        string typeName = codeStructure.FamilyAndType.ToUpper();

        // Each earlier strategy returning true ends the chain, so a later strategy never
        // overwrites an earlier result.
        if (AssignIfcPredefinedEnumByName(codeStructure, typeName))
            return;

        if (MapByContainedKeywords(codeStructure, typeName))
            return;

        if (AssignIfcPredefinedEnum(codeStructure, typeName))
            return;

        // Its result is ignored; when it matches nothing, the structure keeps whatever the earlier
        // strategies left in it.
        MapByPredefinedNames(codeStructure, typeName);
    }

    /// <summary>
    /// Sets only IfcPredefinedEnum in its branches and derives IfcProductType afterwards, so every
    /// match here shares the one product type 34645.
    /// </summary>
    private bool MapByPredefinedNames(CodeStructure codeStructure, string typeName)
    {
        // The lists are tried in order and the first match wins; some branches store one of their
        // own list entries as the enum, others store a separate value.
        if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(34480), ResourceStrings.LookupString(34487), ResourceStrings.LookupString(34495), ResourceStrings.LookupString(34470) }, typeName, ""))
        {
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34479);
        }
        else if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(34453) }, typeName, ""))
        {
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34453);
        }
        else if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(34460), ResourceStrings.LookupString(34436) }, typeName, ""))
        {
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34441);
        }
        else if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(34683), ResourceStrings.LookupString(34687) }, typeName, ""))
        {
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34687);
        }
        else if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(34656), ResourceStrings.LookupString(34661), ResourceStrings.LookupString(34642) }, typeName, ""))
        {
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34642);
        }

        // The test reads the field as it stands, so a value present before this call also gets
        // product type 34645 and counts as success.
        if (!string.IsNullOrEmpty(codeStructure.IfcPredefinedEnum))
            codeStructure.IfcProductType = ResourceStrings.LookupString(34645);

        // Returns whether any enum is present, which MapFallback does not check because this is
        // its last step.
        return !string.IsNullOrEmpty(codeStructure.IfcPredefinedEnum);
    }

    /// <summary>
    /// Sets a predefined enum from keywords in the name, then sets product type 32883 whenever an
    /// enum is present.
    /// </summary>
    private bool MapByContainedKeywords(CodeStructure codeStructure, string typeName)
    {
        // Both flags are computed up front because the first two branches need exactly one of them
        // to be true.
        bool hasFirstKeyword = typeName.Contains(ResourceStrings.LookupString(34637));
        bool hasSecondKeyword = typeName.Contains(ResourceStrings.LookupString(34615));

        // Exactly one keyword picks its own enum; a name with both or with neither skips these two
        // branches and moves on to the MatchName and Contains tests below.
        if (hasFirstKeyword && !hasSecondKeyword)
        {
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34616);
        }
        else if (!hasFirstKeyword && hasSecondKeyword)
        {
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34597);
        }
        else if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(34583) }, typeName, ""))
        {
            // Reached only when both keywords are present or both are absent.
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34589);
        }
        else if (CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(34572), ResourceStrings.LookupString(34811), ResourceStrings.LookupString(34785) }, typeName, ""))
        {
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34771);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34783)))
        {
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34763);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34746)))
        {
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34724);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(34707)) || typeName.Contains(ResourceStrings.LookupString(34713)))
        {
            codeStructure.IfcPredefinedEnum = ResourceStrings.LookupString(34688);
        }

        // As in MapByPredefinedNames, an enum already set before this call also passes this test,
        // returns true and stops MapFallback.
        if (!string.IsNullOrEmpty(codeStructure.IfcPredefinedEnum))
            codeStructure.IfcProductType = ResourceStrings.LookupString(32883);

        return !string.IsNullOrEmpty(codeStructure.IfcPredefinedEnum);
    }
}
