// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.Architecture
{
    public class Room : SpatialElement
    {
        internal Room() { }
    }
}
