// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    // The document's display units: lengths in millimetres.
    public class Units
    {
        internal Units() { }

        public FormatOptions GetFormatOptions(ForgeTypeId specTypeId) => new FormatOptions(UnitTypeId.Millimeters);
    }

    public class FormatOptions
    {
        private readonly ForgeTypeId _unit;

        public FormatOptions(ForgeTypeId unitTypeId) { _unit = unitTypeId; }

        public ForgeTypeId GetUnitTypeId() => _unit;
    }
}
