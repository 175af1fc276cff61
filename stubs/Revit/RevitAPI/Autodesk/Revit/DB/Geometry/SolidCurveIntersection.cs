// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum SolidCurveIntersectionMode
    {
        CurveSegmentsInside = 0,
        CurveSegmentsOutside = 1,
    }

    public class SolidCurveIntersectionOptions
    {
        public SolidCurveIntersectionMode ResultType { get; set; } = SolidCurveIntersectionMode.CurveSegmentsInside;
    }

    public class SolidCurveIntersection : IEnumerable<Curve>
    {
        private readonly List<Curve> _segments;

        internal SolidCurveIntersection(List<Curve> segments) { _segments = segments; }

        public IEnumerator<Curve> GetEnumerator() => _segments.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _segments.GetEnumerator();
    }
}
