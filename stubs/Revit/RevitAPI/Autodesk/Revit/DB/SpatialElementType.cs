// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public enum SpatialElementType
    {
        Room = 1,
        Area = 2,
        Space = 3,
    }
}
