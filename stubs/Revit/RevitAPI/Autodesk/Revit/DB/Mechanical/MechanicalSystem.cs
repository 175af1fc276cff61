// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.Mechanical
{
    public class MechanicalSystem : MEPSystem
    {
        internal MechanicalSystem() { }
    }

    public class Space : SpatialElement
    {
        internal Space() { }
    }
}
