// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Holds only a few of Revit's specs. Revit's own SpecTypeId defines many more, such as
    /// currency and other discipline-specific specs.
    /// </summary>
    public static class SpecTypeId
    {
        public static ForgeTypeId Length => new ForgeTypeId("autodesk.spec.aec:length-2.0.0");
        public static ForgeTypeId Angle => new ForgeTypeId("autodesk.spec.aec:angle-2.0.0");
        public static ForgeTypeId Slope => new ForgeTypeId("autodesk.spec.aec:slope-2.0.0");
        public static ForgeTypeId Area => new ForgeTypeId("autodesk.spec.aec:area-2.0.0");
        public static ForgeTypeId Volume => new ForgeTypeId("autodesk.spec.aec:volume-2.0.0");
        public static ForgeTypeId Number => new ForgeTypeId("autodesk.spec:spec.double-2.0.0");

        public static class String
        {
            public static ForgeTypeId Text => new ForgeTypeId("autodesk.spec:spec.string-2.0.0");
        }

        public static class Int
        {
            public static ForgeTypeId Integer => new ForgeTypeId("autodesk.spec:spec.int64-2.0.0");
        }

        public static class Boolean
        {
            public static ForgeTypeId YesNo => new ForgeTypeId("autodesk.spec:spec.bool-1.0.0");
        }

        // The DATATYPE names of the shared-parameter file, and the storage each spec keeps its value in.
        private static readonly Dictionary<string, ForgeTypeId> FileTypes = new Dictionary<string, ForgeTypeId>
        {
            { "TEXT", String.Text }, { "INTEGER", Int.Integer }, { "YESNO", Boolean.YesNo }, { "LENGTH", Length },
            { "ANGLE", Angle }, { "SLOPE", Slope }, { "AREA", Area }, { "VOLUME", Volume }, { "NUMBER", Number },
        };

        internal static string ToFileType(ForgeTypeId spec)
        {
            return FileTypes.FirstOrDefault(p => p.Value == spec).Key ?? "TEXT";
        }

        internal static ForgeTypeId FromFileType(string name)
        {
            return FileTypes.TryGetValue(name, out var spec) ? spec : String.Text;
        }

        internal static StorageType StorageOf(ForgeTypeId spec)
        {
            if (spec == null || spec.Empty()) return StorageType.None;
            if (spec == String.Text) return StorageType.String;
            if (spec == Int.Integer || spec == Boolean.YesNo) return StorageType.Integer;
            if (spec.TypeId.StartsWith("autodesk.spec:spec.reference")) return StorageType.ElementId;
            return StorageType.Double;
        }
    }
}
