// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    // The volume of a room, area or space: the prism its boundary loops make with its height.
    public class SpatialElementGeometryCalculator
    {
        public SpatialElementGeometryCalculator(Document aDoc, SpatialElementBoundaryOptions options) { }

        public SpatialElementGeometryResults CalculateSpatialElementGeometry(SpatialElement spatialElement)
        {
            if (spatialElement.Height <= 0 || spatialElement.BoundaryLoops.Count == 0)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The spatial element is not enclosed.");
            return new SpatialElementGeometryResults(GeometryCreationUtilities.CreateExtrusionGeometry(spatialElement.BoundaryLoops, XYZ.BasisZ, spatialElement.Height));
        }
    }

    public class SpatialElementGeometryResults
    {
        private readonly Solid _solid;

        internal SpatialElementGeometryResults(Solid solid) { _solid = solid; }

        public Solid GetGeometry() => _solid;
    }
}
