// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public abstract class CurveElement : Element
    {
        public ElementId SketchPlaneId { get; internal set; } = ElementId.InvalidElementId;

        public SketchPlane SketchPlane => Document.GetElement(SketchPlaneId) as SketchPlane;
    }

    public class ModelCurve : CurveElement
    {
        internal ModelCurve() { }
    }

    public class ModelLine : ModelCurve
    {
        internal ModelLine() { }
    }

    public class SketchPlane : Element
    {
        internal SketchPlane() { }

        internal Plane PlaneValue;

        public Plane GetPlane() => PlaneValue;

        public static SketchPlane Create(Document document, Plane plane)
        {
            document.EnsureModifiable();
            var sketchPlane = document.AddElement(new SketchPlane());
            sketchPlane.PlaneValue = plane;
            return sketchPlane;
        }
    }
}
