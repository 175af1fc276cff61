// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    // Revit's real numeric values.
    public enum BuiltInParameterGroup
    {
        INVALID = -1,
        PG_DATA = -5000211,
        PG_IDENTITY_DATA = -5000100,
        PG_TEXT = -5000127,
        PG_GENERAL = -5000126,
        PG_IFC = -5000213,
    }
}
