// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public class DesignOption : Element
    {
        internal DesignOption() { }

        public bool IsPrimary { get; internal set; }
    }
}
