// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public class ElementType : Element
    {
        protected internal ElementType() { }

        public string FamilyName { get; internal set; } = string.Empty;
    }

    public class FamilySymbol : ElementType
    {
        protected internal FamilySymbol() { }
    }

    public class WallType : ElementType
    {
        internal WallType() { }
    }
}
