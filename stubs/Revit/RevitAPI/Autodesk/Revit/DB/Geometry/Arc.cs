// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Arc : Curve
    {
        private double _start, _end;

        private Arc() { }

        public XYZ Center { get; private set; }
        public double Radius { get; private set; }
        public XYZ XDirection { get; private set; }
        public XYZ YDirection { get; private set; }

        /// <summary>
        /// Nothing is checked here; Revit rejects a radius that is not positive and an end angle
        /// that is not greater than the start angle.
        /// </summary>
        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle) =>
            new Arc { Center = plane.Origin, Radius = radius, XDirection = plane.XVec, YDirection = plane.YVec, _start = startAngle, _end = endAngle };

        // The arc from end0 to end1 through pointOnArc.
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            XYZ a = end0, b = pointOnArc, c = end1;
            XYZ ab = b - a, ac = c - a;
            XYZ n = ab.CrossProduct(ac);
            double n2 = n.DotProduct(n);
            if (n2 < 1e-18) throw new Autodesk.Revit.Exceptions.ArgumentsInconsistentException("The points are collinear.");
            XYZ center = a + (n.CrossProduct(ab) * ac.DotProduct(ac) + ac.CrossProduct(n) * ab.DotProduct(ab)) / (2 * n2);
            XYZ x = (a - center).Normalize();
            XYZ normal = n.Normalize();
            XYZ y = normal.CrossProduct(x);
            double Angle(XYZ p) { XYZ v = p - center; double t = Math.Atan2(v.DotProduct(y), v.DotProduct(x)); return t < 0 ? t + 2 * Math.PI : t; }
            return new Arc { Center = center, Radius = a.DistanceTo(center), XDirection = x, YDirection = y, _start = 0, _end = Angle(c) };
        }

        public override double Length => Radius * Math.Abs(_end - _start);

        private XYZ At(double angle) => Center + XDirection * (Radius * Math.Cos(angle)) + YDirection * (Radius * Math.Sin(angle));

        public override XYZ GetEndPoint(int index) => At(index == 0 ? _start : _end);

        protected override XYZ PointAt(double t) => At(_start + (_end - _start) * t);

        public override Curve CreateReversed() =>
            new Arc { Center = Center, Radius = Radius, XDirection = XDirection, YDirection = YDirection, _start = _end, _end = _start };

        public override Curve CreateTransformed(Transform transform) =>
            new Arc { Center = transform.OfPoint(Center), Radius = Radius, XDirection = transform.OfVector(XDirection), YDirection = transform.OfVector(YDirection), _start = _start, _end = _end };

        public override IList<XYZ> Tessellate()
        {
            var points = new List<XYZ>();
            int n = Math.Max(2, (int)Math.Ceiling(Math.Abs(_end - _start) / (Math.PI / 18)));
            for (int i = 0; i <= n; i++) points.Add(PointAt((double)i / n));
            return points;
        }
    }
}
