// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Linq;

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

        /// <summary>
        /// Only a family whose name equals FamilyName is found, so this gives null when no family
        /// in the document has that name. Revit instead gives the family the symbol belongs to.
        /// </summary>
        public Family Family => Document.AllElements().OfType<Family>().FirstOrDefault(f => f.Name == FamilyName);
    }

    public class WallType : HostObjAttributes
    {
        internal WallType() { }

        public WallKind Kind { get; internal set; } = WallKind.Basic;

        public WallFunction Function => (WallFunction)(get_Parameter(BuiltInParameter.FUNCTION_PARAM)?.AsInteger() ?? 0);

        public double Width => get_Parameter(BuiltInParameter.WALL_ATTR_WIDTH_PARAM)?.AsDouble() ?? 0.0;
    }
}
