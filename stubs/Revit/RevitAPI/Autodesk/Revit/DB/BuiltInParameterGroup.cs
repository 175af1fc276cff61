// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    // Revit's real numeric values.
    public enum BuiltInParameterGroup
    {
        /// <summary>
        /// Revit's enum has many more groups than these few.
        /// </summary>
        INVALID = -1,
        PG_IDENTITY_DATA = -5000100,
        PG_GEOMETRY = -5000101,
        PG_CONSTRUCTION = -5000103,
        PG_GRAPHICS = -5000104,
        PG_MATERIALS = -5000105,
        PG_ELECTRICAL_ENGINEERING = -5000110,
        PG_PLUMBING = -5000111,
        PG_STRUCTURAL = -5000112,
        PG_MECHANICAL = -5000113,
        PG_PHASING = -5000114,
        PG_CONSTRAINTS = -5000119,
        PG_TEXT = -5000123,
        PG_ELECTRICAL = -5000130,
        PG_IFC = -5000131,
        PG_GENERAL = -5000173,
        PG_DATA = -5000175,
    }
}
