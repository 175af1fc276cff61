// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.DB
{
    public class Line : Curve
    {
        private XYZ _start, _end;

        private Line() { }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            if (endpoint1.DistanceTo(endpoint2) < 1.0 / 12 / 256 / 100)
                throw new Autodesk.Revit.Exceptions.ArgumentsInconsistentException("Curve length is too small for Revit's tolerance.");
            return new Line { _start = endpoint1, _end = endpoint2 };
        }

        // An unbound line keeps a unit segment from its origin along its direction.
        public static Line CreateUnbound(XYZ origin, XYZ direction) =>
            new Line { _start = origin, _end = origin + direction.Normalize(), IsBound = false };

        public XYZ Direction => (_end - _start).Normalize();

        public override double Length => IsBound ? _start.DistanceTo(_end) : double.PositiveInfinity;

        public override XYZ GetEndPoint(int index)
        {
            if (!IsBound) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The curve is unbound.");
            return index == 0 ? _start : _end;
        }

        protected override XYZ PointAt(double t) => _start + (_end - _start) * t;

        public override Curve CreateReversed() => new Line { _start = _end, _end = _start, IsBound = IsBound };

        public override Curve CreateTransformed(Transform transform) =>
            new Line { _start = transform.OfPoint(_start), _end = transform.OfPoint(_end), IsBound = IsBound };

        // Where the segments ab and cd meet (an unbound one is taken as infinite), or null.
        internal static XYZ SegmentIntersection(XYZ a, XYZ b, XYZ c, XYZ d, bool abInfinite, bool cdInfinite)
        {
            XYZ r = b - a, s = d - c;
            XYZ rxs = r.CrossProduct(s);
            double denom = rxs.DotProduct(rxs);
            if (denom < 1e-18) return null;
            XYZ qp = c - a;
            double t = qp.CrossProduct(s).DotProduct(rxs) / denom;
            double u = qp.CrossProduct(r).DotProduct(rxs) / denom;
            const double eps = 1e-9;
            if (!abInfinite && (t < -eps || t > 1 + eps)) return null;
            if (!cdInfinite && (u < -eps || u > 1 + eps)) return null;
            XYZ p1 = a + r * t, p2 = c + s * u;
            return p1.DistanceTo(p2) < 1e-6 ? p1 : null;
        }
    }
}
