// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.Structure
{
    /// <summary>
    /// This stub's RebarContainer adds no members to Element, unlike Revit's, which manages its
    /// rebar items.
    /// </summary>
    public class RebarContainer : Element
    {
        internal RebarContainer() { }
    }
}
