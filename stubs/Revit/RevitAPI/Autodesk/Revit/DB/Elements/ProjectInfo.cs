// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public class ProjectInfo : Element
    {
        internal ProjectInfo() { }
    }
}
