// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    // The family instances of one family type.
    public class FamilyInstanceFilter : ElementQuickFilter
    {
        private readonly ElementId _symbolId;

        public FamilyInstanceFilter(Document document, ElementId familySymbolId) { _symbolId = familySymbolId; }

        protected override bool Passes(Element element) => element is FamilyInstance && element.GetTypeId() == _symbolId;
    }
}
