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
		static CodeTrackerUtils()
		{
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
			AppFolder = @"View2Rooms";
			_NamePrefix = "CTN-";
			_FilterPrefix = "CTF-";
			_ElectricalSystemPrefix = "CTES-";

			ExcludedCategoryIds = new List<ElementId>
			{
				new ElementId((BuiltInCategory)(-2008107)),
				new ElementId(BuiltInCategory.OST_Areas),
				new ElementId(BuiltInCategory.OST_DetailComponents),
				new ElementId(BuiltInCategory.OST_CurtainWallMullions),
				new ElementId((BuiltInCategory)(-2001268))
			};

			cachedIndex = 1252;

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

			HostedCategories = new List<int>
			{
				-2009000,
				-2000170,
				-2000126,
				-2000946,
				-2000123,
				-2000919,
			};

			DefaultPriSysClassData = new ParameterData()
			{
				ParameterKey = ParameterIds.RefPriSysClass.ToString(),
				Instance = true,
				ParameterType = SpecTypeId.String.Text
			};

			DefaultCompClassData = new ParameterData()
			{
				ParameterKey = ParameterIds.RefCompClass.ToString(),
				Instance = true,
				ParameterType = SpecTypeId.String.Text
			};

			ReadOnlySystemParameters = new List<string>
			{
				(-1140324).ToString(),
				(-1140103).ToString(),
				(-1140078).ToString()
			};

			activeDocumentPath = ResourceStrings.LookupString(122437);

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

			NoMEPNameCategories = new List<ElementId>
			{
				new ElementId(BuiltInCategory.OST_LightingFixtures),
				new ElementId(BuiltInCategory.OST_ElectricalEquipment),
				new ElementId(BuiltInCategory.OST_MechanicalEquipment)
			};

			CabletrayConduitCategories = new List<BuiltInCategory>
			{
				BuiltInCategory.OST_Conduit,
				BuiltInCategory.OST_ConduitFitting,
				BuiltInCategory.OST_CableTray,
				BuiltInCategory.OST_CableTrayFitting
			};

			DependentCategories = new List<BuiltInCategory>
			{
				(BuiltInCategory)(-2000920),
				BuiltInCategory.OST_StairsRailing,
				(BuiltInCategory)(-2000919),
				BuiltInCategory.OST_StairsRailing,
				(BuiltInCategory)(-2000123),
				BuiltInCategory.OST_CurtainWallPanels,
				BuiltInCategory.OST_Doors,
				BuiltInCategory.OST_Windows,
				BuiltInCategory.OST_Walls,
			};

			SystemDependentCategories = new List<BuiltInCategory>
			{
				BuiltInCategory.OST_Doors,
				BuiltInCategory.OST_Windows,
				BuiltInCategory.OST_Walls,
			};

			SystemCategories = new List<BuiltInCategory>
			{
				BuiltInCategory.OST_ElectricalCircuit,
				BuiltInCategory.OST_DuctSystem,
				BuiltInCategory.OST_PipingSystem,
			};

			ValidCategories = new List<BuiltInCategory>
			{
				(BuiltInCategory)(-2006202),
				(BuiltInCategory)(-2006203),
				(BuiltInCategory)(-2006204),
				(BuiltInCategory)(-2006205),
				(BuiltInCategory)(-2009003),
				(BuiltInCategory)(-2001055),
				(BuiltInCategory)(-2006130),
				(BuiltInCategory)(-2006134),
				(BuiltInCategory)(-2006138),
				(BuiltInCategory)(-2006133),
				(BuiltInCategory)(-2006135),
				(BuiltInCategory)(-2006136),
				(BuiltInCategory)(-2006241),
				(BuiltInCategory)(-2006245),
				(BuiltInCategory)(-2006246),
				(BuiltInCategory)(-2006248),
				(BuiltInCategory)(-2006137),
				(BuiltInCategory)(-2006131),
				(BuiltInCategory)(-2006132),
				(BuiltInCategory)(-2001263),
				BuiltInCategory.OST_CableTray,
				BuiltInCategory.OST_CableTrayFitting,
				BuiltInCategory.OST_Casework,
				BuiltInCategory.OST_Ceilings,
				BuiltInCategory.OST_Columns,
				BuiltInCategory.OST_CommunicationDevices,
				BuiltInCategory.OST_Conduit,
				BuiltInCategory.OST_ConduitFitting,
				(BuiltInCategory)(-2000181),
				(BuiltInCategory)(-2009060),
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
				(BuiltInCategory)(-2001392),
				BuiltInCategory.OST_ElectricalCircuit,
				BuiltInCategory.OST_ElectricalEquipment,
				BuiltInCategory.OST_ElectricalFixtures,
				(BuiltInCategory)(-2001026),
				BuiltInCategory.OST_Entourage,
				(BuiltInCategory)(-2006271),
				(BuiltInCategory)(-2009017),
				(BuiltInCategory)(-2009016),
				(BuiltInCategory)(-2009027),
				(BuiltInCategory)(-2008212),
				(BuiltInCategory)(-2008193),
				(BuiltInCategory)(-2008198),
				(BuiltInCategory)(-2008220),
				(BuiltInCategory)(-2008203),
				(BuiltInCategory)(-2008208),
				(BuiltInCategory)(-2008221),
				(BuiltInCategory)(-2001390),
				BuiltInCategory.OST_FireAlarmDevices,
				(BuiltInCategory)(-2001049),
				BuiltInCategory.OST_FlexDuctCurves,
				BuiltInCategory.OST_FlexPipeCurves,
				BuiltInCategory.OST_Floors,
				(BuiltInCategory)(-2001043),
				BuiltInCategory.OST_Furniture,
				BuiltInCategory.OST_FurnitureSystems,
				BuiltInCategory.OST_GenericModel,
				(BuiltInCategory)(-2001391),
				(BuiltInCategory)(-2001036),
				BuiltInCategory.OST_LightingDevices,
				BuiltInCategory.OST_LightingFixtures,
				(BuiltInCategory)(-2001008),
				(BuiltInCategory)(-2001021),
				(BuiltInCategory)(-2001023),
				(BuiltInCategory)(-2001009),
				(BuiltInCategory)(-2003413),
				(BuiltInCategory)(-2003403),
				(BuiltInCategory)(-2003415),
				(BuiltInCategory)(-2003412),
				(BuiltInCategory)(-2003416),
				(BuiltInCategory)(-2003411),
				BuiltInCategory.OST_MechanicalEquipment,
				(BuiltInCategory)(-2000985),
				(BuiltInCategory)(-2001046),
				BuiltInCategory.OST_NurseCallDevices,
				BuiltInCategory.OST_Parking,
				(BuiltInCategory)(-2000269),
				(BuiltInCategory)(-2009009),
				(BuiltInCategory)(-2006219),
				(BuiltInCategory)(-2006221),
				(BuiltInCategory)(-2006225),
				(BuiltInCategory)(-2006229),
				BuiltInCategory.OST_PipeAccessory,
				BuiltInCategory.OST_PipeCurves,
				BuiltInCategory.OST_PipeFitting,
				BuiltInCategory.OST_PipingSystem,
				BuiltInCategory.OST_PipeInsulations,
				(BuiltInCategory)(-2008160),
				(BuiltInCategory)(-2008161),
				BuiltInCategory.OST_Planting,
				BuiltInCategory.OST_PlumbingFixtures,
				(BuiltInCategory)(-2000947),
				(BuiltInCategory)(-2000948),
				(BuiltInCategory)(-2000949),
				(BuiltInCategory)(-2000946),
				BuiltInCategory.OST_Ramps,
				BuiltInCategory.OST_Rebar,
				(BuiltInCategory)(-2001220),
				(BuiltInCategory)(-2001393),
				BuiltInCategory.OST_Roofs,
				BuiltInCategory.OST_SecurityDevices,
				(BuiltInCategory)(-2001058),
				BuiltInCategory.OST_Site,
				BuiltInCategory.OST_SpecialityEquipment,
				BuiltInCategory.OST_Sprinklers,
				BuiltInCategory.OST_Stairs,
				(BuiltInCategory)(-2000920),
				BuiltInCategory.OST_StairsRailing,
				(BuiltInCategory)(-2000919),
				(BuiltInCategory)(-2009039),
				(BuiltInCategory)(-2009041),
				(BuiltInCategory)(-2009045),
				(BuiltInCategory)(-2009047),
				(BuiltInCategory)(-2009042),
				(BuiltInCategory)(-2009038),
				(BuiltInCategory)(-2009044),
				(BuiltInCategory)(-2009046),
				(BuiltInCategory)(-2009030),
				BuiltInCategory.OST_StructuralColumns,
				BuiltInCategory.OST_StructuralFoundation,
				BuiltInCategory.OST_StructuralFraming,
				(BuiltInCategory)(-2001327),
				BuiltInCategory.OST_StructuralStiffener,
				(BuiltInCategory)(-2006274),
				BuiltInCategory.OST_StructuralTruss,
				(BuiltInCategory)(-2008101),
				BuiltInCategory.OST_TelephoneDevices,
				(BuiltInCategory)(-2001039),
				BuiltInCategory.OST_Topography,
				(BuiltInCategory)(-2001052),
				(BuiltInCategory)(-2006263),
				(BuiltInCategory)(-2006265),
				(BuiltInCategory)(-2006261),
				BuiltInCategory.OST_Walls,
				BuiltInCategory.OST_Windows,
				(BuiltInCategory)(-2008039),
				(BuiltInCategory)(-2001010),
			};

			excludedCategoryIds = new List<ElementId>
			{
				new ElementId((BuiltInCategory)(-2000908)),
				new ElementId(BuiltInCategory.OST_Areas),
				new ElementId(BuiltInCategory.OST_RvtLinks),
				new ElementId((BuiltInCategory)(-2000996)),
				new ElementId(BuiltInCategory.OST_Materials),
				new ElementId(BuiltInCategory.OST_ProjectInformation),
				new ElementId((BuiltInCategory)(-2008107)),
				new ElementId(BuiltInCategory.OST_Sheets),
				new ElementId(BuiltInCategory.OST_CurtainWallPanels),
				new ElementId((BuiltInCategory)(-2000930)),
				new ElementId(BuiltInCategory.OST_DetailComponents),
				new ElementId((BuiltInCategory)(-2008063)),
				new ElementId((BuiltInCategory)(-2008070)),
				new ElementId(BuiltInCategory.OST_DuctInsulations),
				new ElementId(BuiltInCategory.OST_PipeInsulations),
				new ElementId((BuiltInCategory)(-2000911)),
				new ElementId((BuiltInCategory)(-2003417)),
				new ElementId((BuiltInCategory)(-2003414)),
				new ElementId(BuiltInCategory.OST_Rooms),
				new ElementId(BuiltInCategory.OST_MEPSpaces),
				new ElementId((BuiltInCategory)(-2008185)),
				new ElementId((BuiltInCategory)(-2003418)),
				new ElementId(BuiltInCategory.OST_Mass),
				new ElementId((BuiltInCategory)(-2000833)),
				new ElementId((BuiltInCategory)(-2009037)),
				new ElementId((BuiltInCategory)(-2001268)),
				new ElementId((BuiltInCategory)(-2001265)),
				new ElementId((BuiltInCategory)(-2009013)),
				new ElementId((BuiltInCategory)(-2001339)),
				new ElementId(BuiltInCategory.OST_Levels)
			};

			UnSupportedZoneCategories = new List<ElementId>
			{
				new ElementId(BuiltInCategory.OST_RvtLinks),
				new ElementId((BuiltInCategory)(-2000996)),
				new ElementId(BuiltInCategory.OST_Materials),
				new ElementId(BuiltInCategory.OST_ProjectInformation),
				new ElementId((BuiltInCategory)(-2008107)),
				new ElementId(BuiltInCategory.OST_Sheets),
				new ElementId((BuiltInCategory)(-2000930)),
				new ElementId(BuiltInCategory.OST_DetailComponents),
				new ElementId((BuiltInCategory)(-2008063)),
				new ElementId((BuiltInCategory)(-2008070)),
				new ElementId(BuiltInCategory.OST_DuctInsulations),
				new ElementId(BuiltInCategory.OST_PipeInsulations),
				new ElementId((BuiltInCategory)(-2003417)),
				new ElementId((BuiltInCategory)(-2003414)),
				new ElementId(BuiltInCategory.OST_Rooms),
				new ElementId(BuiltInCategory.OST_MEPSpaces),
				new ElementId((BuiltInCategory)(-2008185)),
				new ElementId((BuiltInCategory)(-2003418)),
				new ElementId((BuiltInCategory)(-2000833)),
				new ElementId((BuiltInCategory)(-2000938)),
				new ElementId((BuiltInCategory)(-2009037)),
				new ElementId((BuiltInCategory)(-2001268)),
				new ElementId((BuiltInCategory)(-2001265)),
				new ElementId((BuiltInCategory)(-2009013)),
				new ElementId((BuiltInCategory)(-2001339)),
				new ElementId(BuiltInCategory.OST_Levels),
				new ElementId((BuiltInCategory)(-2001276)),
				new ElementId((BuiltInCategory)(-2001271)),
				new ElementId((BuiltInCategory)(-2001276)),
				new ElementId((BuiltInCategory)(-2000045)),
				new ElementId((BuiltInCategory)(-2000321)),
				new ElementId((BuiltInCategory)(-2000173)),
				new ElementId((BuiltInCategory)(-2000320)),
				new ElementId((BuiltInCategory)(-2000079)),
				new ElementId((BuiltInCategory)(-2000977)),
				new ElementId(BuiltInCategory.OST_Lines),
				new ElementId((BuiltInCategory)(-2000045)),
				new ElementId(BuiltInCategory.OST_RoomSeparationLines),
				new ElementId(BuiltInCategory.OST_CurtainWallMullions)
			};

			ExcludedInDropDowns = new List<ElementId>
			{
				new ElementId(BuiltInCategory.OST_ElectricalCircuit),
				new ElementId(BuiltInCategory.OST_DuctSystem),
				new ElementId(BuiltInCategory.OST_PipingSystem),
				new ElementId((BuiltInCategory)(-2008101)),
				new ElementId((BuiltInCategory)(-2008063)),
				new ElementId((BuiltInCategory)(-2008070)),
				new ElementId(BuiltInCategory.OST_DuctInsulations),
				new ElementId(BuiltInCategory.OST_PipeInsulations)
			};
		}
	}
}
