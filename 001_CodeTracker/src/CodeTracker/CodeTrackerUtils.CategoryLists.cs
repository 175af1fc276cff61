/*
 * Fills the static lookup tables of CodeTrackerUtils in one static constructor. The tables are
 * fixed label strings and name prefixes, lists that admit or exclude Revit built-in categories,
 * and a map from MEP system classification values to the Revit class of the matching system. It
 * also builds lists of compound element types and two default parameter descriptions. The runtime
 * runs the constructor once, before the first use of any static member of the class, so every
 * table is filled before any code reads it. The lists keep categories in three forms (ElementId,
 * BuiltInCategory and int), so a check must convert the category it tests to the form of the list
 * it asks.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace CodeTracker
{
	public static partial class CodeTrackerUtils
	{
		/// <summary>
		/// Runs once per application domain, and static field initializers in every part of this
		/// partial class run before this body. If any step throws, such as the resource lookup or a
		/// repeated dictionary key, the type cannot be used: every later use of CodeTrackerUtils
		/// throws TypeInitializationException.
		/// </summary>
		static CodeTrackerUtils()
		{
			// The case of each label is part of its value, so an ordinal comparison of "Global"
			// with the all-capitals "GLOBAL" set below does not match.
			_Auto = "Auto";
			_None = "None";
			_SubDivision = "SUBDIVISION";
			_UseMapping = "UseMapping";
			_ElementName = "Element Name";
			_Default = "Default";
			_LocationElem = "Element";
			_LocationProject = "Project";
			_CurtainWalls = "CurtainWalls";
			_Global = "GLOBAL";
			// The @ has no effect here because the text holds no backslashes.
			AppFolder = @"View2Rooms";
			// Each prefix ends in a hyphen and none is the start of another. A StartsWith test for
			// "CTN-" therefore never matches a name built as "CTES-" plus text, and the reverse
			// holds too.
			_NamePrefix = "CTN-";
			_FilterPrefix = "CTF-";
			_ElectricalSystemPrefix = "CTES-";

			// Held as ElementId values, so an element's Category.Id can be tested against it
			// directly. It is a separate, shorter list from excludedCategoryIds further down,
			// whose name differs only in the case of its first letter.
			ExcludedCategoryIds = new List<ElementId>
			{
				new ElementId(BuiltInCategory.OST_HVAC_Zones),
				new ElementId(BuiltInCategory.OST_Areas),
				new ElementId(BuiltInCategory.OST_DetailComponents),
				new ElementId(BuiltInCategory.OST_CurtainWallMullions),
				new ElementId(BuiltInCategory.OST_SitePropertyLineSegment)
			};

			cachedIndex = 1252;

			// Maps each listed classification to the Revit class of its system: eight keys to
			// ElectricalSystem, three to MechanicalSystem and nine to PipingSystem. The collection
			// initializer calls Add, so repeating a key throws during type initialization. A
			// classification with no entry makes the indexer throw KeyNotFoundException, while
			// TryGetValue returns false.
			MEPSystemClassifications = new Dictionary<MEPSystemClassification, System.Type>
			{
				//----------------------- ELECTRICAL
				{ (MEPSystemClassification)6, typeof(ElectricalSystem) },
				{ (MEPSystemClassification)5, typeof(ElectricalSystem) },
				{ (MEPSystemClassification)13, typeof(ElectricalSystem) },
				{ (MEPSystemClassification)10, typeof(ElectricalSystem) },
				{ (MEPSystemClassification)14, typeof(ElectricalSystem) },
				{ (MEPSystemClassification)12, typeof(ElectricalSystem) },
				{ (MEPSystemClassification)9, typeof(ElectricalSystem) },
				{ (MEPSystemClassification)11, typeof(ElectricalSystem) },
				//----------------------- MECHANICAL
				{ (MEPSystemClassification)1, typeof(MechanicalSystem) },
				{ (MEPSystemClassification)2, typeof(MechanicalSystem) },
				{ (MEPSystemClassification)3, typeof(MechanicalSystem) },
				//----------------------- HYDRONIC & PLUMBING
				{ (MEPSystemClassification)20, typeof(PipingSystem) },
				{ (MEPSystemClassification)19, typeof(PipingSystem) },
				{ (MEPSystemClassification)24, typeof(PipingSystem) },
				{ (MEPSystemClassification)23, typeof(PipingSystem) },
				{ (MEPSystemClassification)25, typeof(PipingSystem) },
				{ (MEPSystemClassification)8, typeof(PipingSystem) },
				{ (MEPSystemClassification)7, typeof(PipingSystem) },
				{ (MEPSystemClassification)16, typeof(PipingSystem) },
				{ (MEPSystemClassification)17, typeof(PipingSystem) },
			};

			// Stored as int rather than BuiltInCategory or ElementId, so a membership test must
			// cast the category first, e.g. (int)BuiltInCategory.OST_Rebar, before calling
			// Contains.
			HostedCategories = new List<int>
			{
				(int)BuiltInCategory.OST_Rebar,
				(int)BuiltInCategory.OST_CurtainWallPanels,
				(int)BuiltInCategory.OST_StairsRailing,
				(int)BuiltInCategory.OST_RailingTopRail,
				(int)BuiltInCategory.OST_StairsStringerCarriage,
				(int)BuiltInCategory.OST_StairsRuns,
			};

			// Describes an instance text parameter keyed by the string form of
			// ParameterIds.RefPriSysClass. SpecTypeId.String.Text is the Revit spec for a plain
			// text value.
			DefaultPriSysClassData = new ParameterData()
			{
				ParameterKey = ParameterIds.RefPriSysClass.ToString(),
				Instance = true,
				ParameterType = SpecTypeId.String.Text
			};

			// Same shape as DefaultPriSysClassData; only the key differs, taken from
			// ParameterIds.RefCompClass.
			DefaultCompClassData = new ParameterData()
			{
				ParameterKey = ParameterIds.RefCompClass.ToString(),
				Instance = true,
				ParameterType = SpecTypeId.String.Text
			};

			// Parameter ids are kept as the text of negative integers, so callers must compare
			// strings. An id of -1140324 matches only after it is turned into the string
			// "-1140324".
			ReadOnlySystemParameters = new List<string>
			{
				(-1140324).ToString(),
				(-1140103).ToString(),
				(-1140078).ToString()
			};

			// Read from the resource table once, at type initialization, so the value stays fixed
			// unless other code assigns the field.
			activeDocumentPath = ResourceStrings.LookupString(122437);

			// Matched by System.Type, so an exact test such as Contains(obj.GetType()) finds
			// FloorType and WallType but not a class derived from them. The non-structural list
			// below works the same way.
			CompoundStructuralTypes = new List<System.Type>
			{
				typeof(FloorType),
				typeof(WallType)
			};

			CompoundNonStructuralTypes = new List<System.Type>
			{
				typeof(CeilingType),
				typeof(RoofType),
				typeof(BuildingPadType)
			};

			// ElementId form, like the exclusion lists, so an element's Category.Id can be tested
			// directly.
			NoMEPNameCategories = new List<ElementId>
			{
				new ElementId(BuiltInCategory.OST_LightingFixtures),
				new ElementId(BuiltInCategory.OST_ElectricalEquipment),
				new ElementId(BuiltInCategory.OST_MechanicalEquipment)
			};

			// BuiltInCategory form. Cable tray and conduit each appear together with their fitting
			// category, and all four entries are also in ValidCategories.
			CabletrayConduitCategories = new List<BuiltInCategory>
			{
				BuiltInCategory.OST_Conduit,
				BuiltInCategory.OST_ConduitFitting,
				BuiltInCategory.OST_CableTray,
				BuiltInCategory.OST_CableTrayFitting
			};

			// Its last three entries, doors, windows and walls, are the whole of
			// SystemDependentCategories below.
			DependentCategories = new List<BuiltInCategory>
			{
				BuiltInCategory.OST_StairsLandings,
				BuiltInCategory.OST_StairsRailing,
				BuiltInCategory.OST_StairsRuns,
				BuiltInCategory.OST_StairsRailing,
				BuiltInCategory.OST_StairsStringerCarriage,
				BuiltInCategory.OST_CurtainWallPanels,
				BuiltInCategory.OST_Doors,
				BuiltInCategory.OST_Windows,
				BuiltInCategory.OST_Walls,
			};

			// Subset of DependentCategories: doors, windows and walls only, without the stair and
			// curtain wall panel entries.
			SystemDependentCategories = new List<BuiltInCategory>
			{
				BuiltInCategory.OST_Doors,
				BuiltInCategory.OST_Windows,
				BuiltInCategory.OST_Walls,
			};

			// These three system categories also open ExcludedInDropDowns and appear in
			// ValidCategories, so a check against ValidCategories alone accepts them.
			SystemCategories = new List<BuiltInCategory>
			{
				BuiltInCategory.OST_ElectricalCircuit,
				BuiltInCategory.OST_DuctSystem,
				BuiltInCategory.OST_PipingSystem,
			};

			// Inclusion list in BuiltInCategory form, mostly in alphabetical order of name. Being
			// listed here does not keep a category out of the ElementId exclusion lists. For
			// example, OST_CurtainWallPanels, OST_DuctInsulations and OST_PipeInsulations are both
			// here and in excludedCategoryIds, so the outcome depends on which list is consulted.
			ValidCategories = new List<BuiltInCategory>
			{
				BuiltInCategory.OST_AbutmentFoundations,
				BuiltInCategory.OST_AbutmentPiles,
				BuiltInCategory.OST_AbutmentWalls,
				BuiltInCategory.OST_ApproachSlabs,
				BuiltInCategory.OST_AreaRein,
				BuiltInCategory.OST_AudioVisualDevices,
				BuiltInCategory.OST_BridgeAbutments,
				BuiltInCategory.OST_BridgeArches,
				BuiltInCategory.OST_BridgeBearings,
				BuiltInCategory.OST_BridgeCables,
				BuiltInCategory.OST_BridgeDecks,
				BuiltInCategory.OST_BridgeFoundations,
				BuiltInCategory.OST_BridgeFraming,
				BuiltInCategory.OST_BridgeFramingCrossBracing,
				BuiltInCategory.OST_BridgeFramingDiaphragms,
				BuiltInCategory.OST_BridgeFramingTrusses,
				BuiltInCategory.OST_BridgeGirders,
				BuiltInCategory.OST_BridgePiers,
				BuiltInCategory.OST_BridgeTowers,
				BuiltInCategory.OST_BuildingPad,
				BuiltInCategory.OST_CableTray,
				BuiltInCategory.OST_CableTrayFitting,
				BuiltInCategory.OST_Casework,
				BuiltInCategory.OST_Ceilings,
				BuiltInCategory.OST_Columns,
				BuiltInCategory.OST_CommunicationDevices,
				BuiltInCategory.OST_Conduit,
				BuiltInCategory.OST_ConduitFitting,
				BuiltInCategory.OST_Cornices,
				BuiltInCategory.OST_Coupler,
				BuiltInCategory.OST_CurtaSystem,
				BuiltInCategory.OST_CurtainWallMullions,
				BuiltInCategory.OST_CurtainWallPanels,
				BuiltInCategory.OST_DataDevices,
				BuiltInCategory.OST_Doors,
				BuiltInCategory.OST_DuctAccessory,
				BuiltInCategory.OST_DuctCurves,
				BuiltInCategory.OST_DuctFitting,
				BuiltInCategory.OST_DuctLinings,
				BuiltInCategory.OST_DuctSystem,
				BuiltInCategory.OST_DuctInsulations,
				BuiltInCategory.OST_DuctTerminal,
				BuiltInCategory.OST_EdgeSlab,
				BuiltInCategory.OST_ElectricalCircuit,
				BuiltInCategory.OST_ElectricalEquipment,
				BuiltInCategory.OST_ElectricalFixtures,
				BuiltInCategory.OST_ElectricalPowerSource,
				BuiltInCategory.OST_Entourage,
				BuiltInCategory.OST_ExpansionJoints,
				BuiltInCategory.OST_FabricAreas,
				BuiltInCategory.OST_FabricReinforcement,
				BuiltInCategory.OST_FabricReinforcementWire,
				BuiltInCategory.OST_FabricationContainment,
				BuiltInCategory.OST_FabricationDuctwork,
				BuiltInCategory.OST_FabricationDuctworkInsulation,
				BuiltInCategory.OST_FabricationDuctworkLining,
				BuiltInCategory.OST_FabricationHangers,
				BuiltInCategory.OST_FabricationPipework,
				BuiltInCategory.OST_FabricationPipeworkInsulation,
				BuiltInCategory.OST_Fascia,
				BuiltInCategory.OST_FireAlarmDevices,
				BuiltInCategory.OST_FireProtection,
				BuiltInCategory.OST_FlexDuctCurves,
				BuiltInCategory.OST_FlexPipeCurves,
				BuiltInCategory.OST_Floors,
				BuiltInCategory.OST_FoodServiceEquipment,
				BuiltInCategory.OST_Furniture,
				BuiltInCategory.OST_FurnitureSystems,
				BuiltInCategory.OST_GenericModel,
				BuiltInCategory.OST_Gutter,
				BuiltInCategory.OST_Hardscape,
				BuiltInCategory.OST_LightingDevices,
				BuiltInCategory.OST_LightingFixtures,
				BuiltInCategory.OST_MEPAnalyticalAirLoop,
				BuiltInCategory.OST_MEPAnalyticalBus,
				BuiltInCategory.OST_MEPAnalyticalTransferSwitch,
				BuiltInCategory.OST_MEPAnalyticalWaterLoop,
				BuiltInCategory.OST_MassExteriorWall,
				BuiltInCategory.OST_MassFloor,
				BuiltInCategory.OST_MassGlazing,
				BuiltInCategory.OST_MassInteriorWall,
				BuiltInCategory.OST_MassSkylights,
				BuiltInCategory.OST_MassZone,
				BuiltInCategory.OST_MechanicalEquipment,
				BuiltInCategory.OST_MechanicalEquipmentSet,
				BuiltInCategory.OST_MedicalEquipment,
				BuiltInCategory.OST_NurseCallDevices,
				BuiltInCategory.OST_Parking,
				BuiltInCategory.OST_Parts,
				BuiltInCategory.OST_PathRein,
				BuiltInCategory.OST_PierCaps,
				BuiltInCategory.OST_PierColumns,
				BuiltInCategory.OST_PierPiles,
				BuiltInCategory.OST_PierWalls,
				BuiltInCategory.OST_PipeAccessory,
				BuiltInCategory.OST_PipeCurves,
				BuiltInCategory.OST_PipeFitting,
				BuiltInCategory.OST_PipingSystem,
				BuiltInCategory.OST_PipeInsulations,
				BuiltInCategory.OST_PlaceHolderDucts,
				BuiltInCategory.OST_PlaceHolderPipes,
				BuiltInCategory.OST_Planting,
				BuiltInCategory.OST_PlumbingFixtures,
				BuiltInCategory.OST_RailingHandRail,
				BuiltInCategory.OST_RailingSupport,
				BuiltInCategory.OST_RailingTermination,
				BuiltInCategory.OST_RailingTopRail,
				BuiltInCategory.OST_Ramps,
				BuiltInCategory.OST_Rebar,
				BuiltInCategory.OST_Roads,
				BuiltInCategory.OST_RoofSoffit,
				BuiltInCategory.OST_Roofs,
				BuiltInCategory.OST_SecurityDevices,
				BuiltInCategory.OST_Signage,
				BuiltInCategory.OST_Site,
				BuiltInCategory.OST_SpecialityEquipment,
				BuiltInCategory.OST_Sprinklers,
				BuiltInCategory.OST_Stairs,
				BuiltInCategory.OST_StairsLandings,
				BuiltInCategory.OST_StairsRailing,
				BuiltInCategory.OST_StairsRuns,
				BuiltInCategory.OST_StructConnectionAnchors,
				BuiltInCategory.OST_StructConnectionBolts,
				BuiltInCategory.OST_StructConnectionHoles,
				BuiltInCategory.OST_StructConnectionModifiers,
				BuiltInCategory.OST_StructConnectionOthers,
				BuiltInCategory.OST_StructConnectionPlates,
				BuiltInCategory.OST_StructConnectionShearStuds,
				BuiltInCategory.OST_StructConnectionWelds,
				BuiltInCategory.OST_StructConnections,
				BuiltInCategory.OST_StructuralColumns,
				BuiltInCategory.OST_StructuralFoundation,
				BuiltInCategory.OST_StructuralFraming,
				BuiltInCategory.OST_StructuralFramingSystem,
				BuiltInCategory.OST_StructuralStiffener,
				BuiltInCategory.OST_StructuralTendons,
				BuiltInCategory.OST_StructuralTruss,
				BuiltInCategory.OST_SwitchSystem,
				BuiltInCategory.OST_TelephoneDevices,
				BuiltInCategory.OST_TemporaryStructure,
				BuiltInCategory.OST_Topography,
				BuiltInCategory.OST_VerticalCirculation,
				BuiltInCategory.OST_VibrationDampers,
				BuiltInCategory.OST_VibrationIsolators,
				BuiltInCategory.OST_VibrationManagement,
				BuiltInCategory.OST_Walls,
				BuiltInCategory.OST_Windows,
				BuiltInCategory.OST_Wire,
				BuiltInCategory.OST_ZoneEquipment,
			};

			// Broader exclusion list than ExcludedCategoryIds. It holds every entry of that list
			// except OST_CurtainWallMullions, plus spatial and project-level categories such as
			// rooms, spaces, levels, sheets and links.
			excludedCategoryIds = new List<ElementId>
			{
				new ElementId(BuiltInCategory.OST_RailingSystemBaluster),
				new ElementId(BuiltInCategory.OST_Areas),
				new ElementId(BuiltInCategory.OST_RvtLinks),
				new ElementId(BuiltInCategory.OST_ShaftOpening),
				new ElementId(BuiltInCategory.OST_Materials),
				new ElementId(BuiltInCategory.OST_ProjectInformation),
				new ElementId(BuiltInCategory.OST_HVAC_Zones),
				new ElementId(BuiltInCategory.OST_Sheets),
				new ElementId(BuiltInCategory.OST_CurtainWallPanels),
				new ElementId(BuiltInCategory.OST_StairsCutMarks),
				new ElementId(BuiltInCategory.OST_DetailComponents),
				new ElementId(BuiltInCategory.OST_DuctCurvesInsulation),
				new ElementId(BuiltInCategory.OST_PipeCurvesInsulation),
				new ElementId(BuiltInCategory.OST_DuctInsulations),
				new ElementId(BuiltInCategory.OST_PipeInsulations),
				new ElementId(BuiltInCategory.OST_RailingSystemHandRail),
				new ElementId(BuiltInCategory.OST_MassOpening),
				new ElementId(BuiltInCategory.OST_MassRoof),
				new ElementId(BuiltInCategory.OST_Rooms),
				new ElementId(BuiltInCategory.OST_MEPSpaces),
				new ElementId(BuiltInCategory.OST_AnalyticSpaces),
				new ElementId(BuiltInCategory.OST_MassShade),
				new ElementId(BuiltInCategory.OST_Mass),
				new ElementId(BuiltInCategory.OST_PathOfTravelLines),
				new ElementId(BuiltInCategory.OST_StructConnectionProfiles),
				new ElementId(BuiltInCategory.OST_SitePropertyLineSegment),
				new ElementId(BuiltInCategory.OST_SiteProperty),
				new ElementId(BuiltInCategory.OST_RebarShape),
				new ElementId(BuiltInCategory.OST_TopographyLink),
				new ElementId(BuiltInCategory.OST_Levels)
			};

			// Overlaps excludedCategoryIds without containing it. It omits OST_Areas, OST_Mass,
			// OST_CurtainWallPanels and the railing baluster and hand rail categories. It adds
			// base points, curtain grids, sketch, area scheme, room separation and plain lines,
			// stair paths, the coordinate system and mullions.
			UnSupportedZoneCategories = new List<ElementId>
			{
				new ElementId(BuiltInCategory.OST_RvtLinks),
				new ElementId(BuiltInCategory.OST_ShaftOpening),
				new ElementId(BuiltInCategory.OST_Materials),
				new ElementId(BuiltInCategory.OST_ProjectInformation),
				new ElementId(BuiltInCategory.OST_HVAC_Zones),
				new ElementId(BuiltInCategory.OST_Sheets),
				new ElementId(BuiltInCategory.OST_StairsCutMarks),
				new ElementId(BuiltInCategory.OST_DetailComponents),
				new ElementId(BuiltInCategory.OST_DuctCurvesInsulation),
				new ElementId(BuiltInCategory.OST_PipeCurvesInsulation),
				new ElementId(BuiltInCategory.OST_DuctInsulations),
				new ElementId(BuiltInCategory.OST_PipeInsulations),
				new ElementId(BuiltInCategory.OST_MassOpening),
				new ElementId(BuiltInCategory.OST_MassRoof),
				new ElementId(BuiltInCategory.OST_Rooms),
				new ElementId(BuiltInCategory.OST_MEPSpaces),
				new ElementId(BuiltInCategory.OST_AnalyticSpaces),
				new ElementId(BuiltInCategory.OST_MassShade),
				new ElementId(BuiltInCategory.OST_PathOfTravelLines),
				new ElementId(BuiltInCategory.OST_StairsPaths),
				new ElementId(BuiltInCategory.OST_StructConnectionProfiles),
				new ElementId(BuiltInCategory.OST_SitePropertyLineSegment),
				new ElementId(BuiltInCategory.OST_SiteProperty),
				new ElementId(BuiltInCategory.OST_RebarShape),
				new ElementId(BuiltInCategory.OST_TopographyLink),
				new ElementId(BuiltInCategory.OST_Levels),
				new ElementId(BuiltInCategory.OST_LinkBasePoint),
				new ElementId(BuiltInCategory.OST_ProjectBasePoint),
				new ElementId(BuiltInCategory.OST_LinkBasePoint),
				new ElementId(BuiltInCategory.OST_SketchLines),
				new ElementId(BuiltInCategory.OST_CurtainGridsWall),
				new ElementId(BuiltInCategory.OST_CurtainGrids),
				new ElementId(BuiltInCategory.OST_CurtainGridsRoof),
				new ElementId(BuiltInCategory.OST_AreaSchemeLines),
				new ElementId(BuiltInCategory.OST_CoordinateSystem),
				new ElementId(BuiltInCategory.OST_Lines),
				new ElementId(BuiltInCategory.OST_SketchLines),
				new ElementId(BuiltInCategory.OST_RoomSeparationLines),
				new ElementId(BuiltInCategory.OST_CurtainWallMullions)
			};

			// Starts with the three SystemCategories entries and OST_SwitchSystem, then lists the
			// four duct and pipe insulation categories in both their CurvesInsulation and
			// Insulations forms.
			ExcludedInDropDowns = new List<ElementId>
			{
				new ElementId(BuiltInCategory.OST_ElectricalCircuit),
				new ElementId(BuiltInCategory.OST_DuctSystem),
				new ElementId(BuiltInCategory.OST_PipingSystem),
				new ElementId(BuiltInCategory.OST_SwitchSystem),
				new ElementId(BuiltInCategory.OST_DuctCurvesInsulation),
				new ElementId(BuiltInCategory.OST_PipeCurvesInsulation),
				new ElementId(BuiltInCategory.OST_DuctInsulations),
				new ElementId(BuiltInCategory.OST_PipeInsulations)
			};
		}
	}
}
