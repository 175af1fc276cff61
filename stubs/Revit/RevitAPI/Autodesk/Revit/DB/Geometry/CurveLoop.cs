// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> _curves = new List<Curve>();
        private const double Tolerance = 1e-6;

        public CurveLoop() { }

        public static CurveLoop Create(IList<Curve> curves)
        {
            var loop = new CurveLoop();
            foreach (Curve c in curves) loop.Append(c);
            return loop;
        }

        public static CurveLoop CreateViaCopy(CurveLoop original) => Create(original._curves);

        public static CurveLoop CreateViaTransform(CurveLoop loop, Transform transform) =>
            Create(loop._curves.Select(c => c.CreateTransformed(transform)).ToList());

        // Offsets a closed polygonal loop in its plane along (curve direction × normal): outwards for a loop that runs
        // counterclockwise about the normal.
        public static CurveLoop CreateViaOffset(CurveLoop original, double offsetDist, XYZ normal)
        {
            // Only each curve's start point is used, so an arc becomes a straight side; Revit
            // offsets arcs as arcs.
            List<XYZ> pts = original._curves.Select(c => c.GetEndPoint(0)).ToList();
            int n = pts.Count;
            var shifted = new List<Tuple<XYZ, XYZ>>();
            for (int i = 0; i < n; i++)
            {
                XYZ a = pts[i], b = pts[(i + 1) % n];
                XYZ side = (b - a).Normalize().CrossProduct(normal).Normalize() * offsetDist;
                shifted.Add(Tuple.Create(a + side, b + side));
            }
            var corners = new List<XYZ>();
            for (int i = 0; i < n; i++)
            {
                var prev = shifted[(i + n - 1) % n];
                var cur = shifted[i];
                corners.Add(Line.SegmentIntersection(prev.Item1, prev.Item2, cur.Item1, cur.Item2, true, true) ?? cur.Item1);
            }
            var curves = new List<Curve>();
            for (int i = 0; i < n; i++) curves.Add(Line.CreateBound(corners[i], corners[(i + 1) % n]));
            return Create(curves);
        }

        public void Append(Curve curve)
        {
            if (_curves.Count > 0 && !_curves[_curves.Count - 1].GetEndPoint(1).IsAlmostEqualTo(curve.GetEndPoint(0), Tolerance))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The curve is not contiguous with the previous curve of the loop.");
            _curves.Add(curve);
        }

        public bool IsOpen() => _curves.Count == 0 || !_curves[_curves.Count - 1].GetEndPoint(1).IsAlmostEqualTo(_curves[0].GetEndPoint(0), Tolerance);

        public void Transform(Transform transform)
        {
            for (int i = 0; i < _curves.Count; i++) _curves[i] = _curves[i].CreateTransformed(transform);
        }

        /// <summary>
        /// Any loop with a curve counts as planar in this stub, and GetPlane never throws; Revit
        /// checks planarity and throws from GetPlane when the loop is not planar.
        /// </summary>
        public bool HasPlane() => _curves.Count > 0;

        public Plane GetPlane()
        {
            XYZ origin = _curves[0].GetEndPoint(0);
            XYZ normal = Normal();
            return Plane.CreateByNormalAndOrigin(normal.IsZeroLength() ? XYZ.BasisZ : normal, origin);
        }

        // Newell's normal of the tessellated loop (its length is twice the enclosed area).
        private XYZ Normal()
        {
            List<XYZ> pts = _curves.SelectMany(c => c.Tessellate().Take(c.Tessellate().Count - 1)).ToList();
            double x = 0, y = 0, z = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                XYZ a = pts[i], b = pts[(i + 1) % pts.Count];
                x += (a.Y - b.Y) * (a.Z + b.Z);
                y += (a.Z - b.Z) * (a.X + b.X);
                z += (a.X - b.X) * (a.Y + b.Y);
            }
            return new XYZ(x, y, z);
        }

        internal double Area() => Normal().GetLength() / 2;

        public IEnumerator<Curve> GetEnumerator() => _curves.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _curves.GetEnumerator();
    }
}
