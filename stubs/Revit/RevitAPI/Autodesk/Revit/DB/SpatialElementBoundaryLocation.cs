// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public enum SpatialElementBoundaryLocation
    {
        Finish = 0,
        Center = 1,
        CoreBoundary = 2,
        CoreCenter = 3,
    }
}
