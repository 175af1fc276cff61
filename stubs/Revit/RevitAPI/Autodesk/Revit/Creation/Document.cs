// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class Document
    {
        private readonly Autodesk.Revit.DB.Document _document;

        internal Document(Autodesk.Revit.DB.Document document) { _document = document; }

        public ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            _document.EnsureModifiable();
            var curve = _document.AddElement(new ModelLine());
            curve.CategoryId = new ElementId(BuiltInCategory.OST_Lines);
            curve.Location = new LocationCurve(geometryCurve);
            // Accepts a null sketch plane, which Revit rejects with an exception.
            curve.SketchPlaneId = sketchPlane?.Id ?? ElementId.InvalidElementId;
            return curve;
        }
    }
}
