// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB
{
    public static class LabelUtils
    {
        // Revit's labels where they differ from the member's name.
        private static readonly Dictionary<BuiltInCategory, string> CategoryLabels = new Dictionary<BuiltInCategory, string>
        {
            { BuiltInCategory.OST_Rebar, "Structural Rebar" },
            { BuiltInCategory.OST_AreaRein, "Structural Area Reinforcement" },
            { BuiltInCategory.OST_PathRein, "Structural Path Reinforcement" },
            { BuiltInCategory.OST_FabricAreas, "Structural Fabric Areas" },
            { BuiltInCategory.OST_FabricReinforcement, "Structural Fabric Reinforcement" },
            { BuiltInCategory.OST_Coupler, "Structural Rebar Couplers" },
            { BuiltInCategory.OST_StructConnections, "Structural Connections" },
            { BuiltInCategory.OST_FabricationContainment, "MEP Fabrication Containment" },
            { BuiltInCategory.OST_FabricationPipework, "MEP Fabrication Pipework" },
            { BuiltInCategory.OST_FabricationHangers, "MEP Fabrication Hangers" },
            { BuiltInCategory.OST_FabricationDuctwork, "MEP Fabrication Ductwork" },
            { BuiltInCategory.OST_AnalyticSpaces, "Analytical Spaces" },
            { BuiltInCategory.OST_PlaceHolderPipes, "Pipe Placeholders" },
            { BuiltInCategory.OST_PlaceHolderDucts, "Duct Placeholders" },
            { BuiltInCategory.OST_ConduitRun, "Conduit Runs" },
            { BuiltInCategory.OST_Conduit, "Conduits" },
            { BuiltInCategory.OST_CableTray, "Cable Trays" },
            { BuiltInCategory.OST_ConduitFitting, "Conduit Fittings" },
            { BuiltInCategory.OST_CableTrayFitting, "Cable Tray Fittings" },
            { BuiltInCategory.OST_PipeAccessory, "Pipe Accessories" },
            { BuiltInCategory.OST_FlexPipeCurves, "Flex Pipes" },
            { BuiltInCategory.OST_PipeFitting, "Pipe Fittings" },
            { BuiltInCategory.OST_PipeCurves, "Pipes" },
            { BuiltInCategory.OST_PipingSystem, "Piping Systems" },
            { BuiltInCategory.OST_Wire, "Wires" },
            { BuiltInCategory.OST_ElectricalCircuit, "Electrical Circuits" },
            { BuiltInCategory.OST_FlexDuctCurves, "Flex Ducts" },
            { BuiltInCategory.OST_DuctAccessory, "Duct Accessories" },
            { BuiltInCategory.OST_DuctSystem, "Duct Systems" },
            { BuiltInCategory.OST_DuctTerminal, "Air Terminals" },
            { BuiltInCategory.OST_DuctFitting, "Duct Fittings" },
            { BuiltInCategory.OST_DuctCurves, "Ducts" },
            { BuiltInCategory.OST_BridgeBearings, "Bearings" },
            { BuiltInCategory.OST_BridgePiers, "Piers" },
            { BuiltInCategory.OST_BridgeAbutments, "Abutments" },
            { BuiltInCategory.OST_VolumeOfInterest, "Scope Boxes" },
            { BuiltInCategory.OST_MEPSpaces, "Spaces" },
            { BuiltInCategory.OST_DetailComponents, "Detail Items" },
            { BuiltInCategory.OST_RvtLinks, "RVT Links" },
            { BuiltInCategory.OST_SpecialityEquipment, "Specialty Equipment" },
            { BuiltInCategory.OST_StructuralTruss, "Structural Trusses" },
            { BuiltInCategory.OST_StructuralFramingSystem, "Structural Beam Systems" },
            { BuiltInCategory.OST_StructuralFoundation, "Structural Foundations" },
            { BuiltInCategory.OST_StructuralStiffener, "Structural Stiffeners" },
            { BuiltInCategory.OST_TemporaryStructure, "Temporary Structures" },
            { BuiltInCategory.OST_MEPAnalyticalWaterLoop, "Water Loops" },
            { BuiltInCategory.OST_MEPAnalyticalAirLoop, "Air Systems" },
            { BuiltInCategory.OST_ShaftOpening, "Shaft Openings" },
            { BuiltInCategory.OST_MechanicalEquipmentSet, "Mechanical Equipment Sets" },
            { BuiltInCategory.OST_StairsPaths, "Stair Paths" },
            { BuiltInCategory.OST_CurtaSystem, "Curtain Systems" },
            { BuiltInCategory.OST_CurtainWallPanels, "Curtain Panels" },
            { BuiltInCategory.OST_GenericModel, "Generic Models" },
            { BuiltInCategory.OST_StairsRailing, "Railings" },
            { BuiltInCategory.OST_IOSModelGroups, "Model Groups" },
        };

        // Else the label is made from the member's name: OST_StructuralColumns → "Structural Columns".
        public static string GetLabelFor(BuiltInCategory builtInCategory)
        {
            // Revit gives its own localized labels; the fallback below builds English text from
            // the member's name, which can differ from Revit's label for a category missing from
            // the table.
            if (CategoryLabels.TryGetValue(builtInCategory, out string label)) return label;
            string name = builtInCategory.ToString();
            if (name.StartsWith("OST_")) name = name.Substring(4);
            return Regex.Replace(name.Replace('_', ' '), "(?<=[a-z])(?=[A-Z])", " ");
        }

        // ALL_MODEL_INSTANCE_COMMENTS → "All Model Instance Comments".
        public static string GetLabelFor(BuiltInParameter builtInParameter)
        {
            // Revit gives the parameter's label as shown to users, such as "Comments" for
            // ALL_MODEL_INSTANCE_COMMENTS, so the words made here from the member's name often
            // differ from it.
            string[] words = builtInParameter.ToString().ToLowerInvariant().Split('_');
            for (int i = 0; i < words.Length; i++)
                if (words[i].Length > 0) words[i] = char.ToUpperInvariant(words[i][0]) + words[i].Substring(1);
            return string.Join(" ", words);
        }
    }

    internal static class BuiltInCategoryInfo
    {
        /// <summary>
        /// Only names ending in Tags, levels and sheets count as annotation here; Revit also has
        /// analytical and internal category types and other annotation categories, such as
        /// dimensions.
        /// </summary>
        internal static CategoryType TypeOf(BuiltInCategory category)
        {
            string name = category.ToString();
            if (name.EndsWith("Tags") || category == BuiltInCategory.OST_Levels || category == BuiltInCategory.OST_Sheets)
                return CategoryType.Annotation;
            return CategoryType.Model;
        }
    }
}
