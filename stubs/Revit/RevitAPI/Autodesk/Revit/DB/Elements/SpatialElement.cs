// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class SpatialElement : Element
    {
        protected internal SpatialElement() { }

        // The area the first boundary loop encloses less the others.
        public double Area => BoundaryLoops.Count == 0 ? 0.0 : BoundaryLoops[0].Area() - BoundaryLoops.Skip(1).Sum(l => l.Area());
    }
}
