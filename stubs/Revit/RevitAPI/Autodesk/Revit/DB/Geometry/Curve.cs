// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject
    {
    }

    public abstract class Curve : GeometryObject
    {
        public bool IsBound { get; protected set; } = true;

        public abstract double Length { get; }

        public abstract XYZ GetEndPoint(int index);

        // The point at the normalized parameter t (0 at the start, 1 at the end).
        protected abstract XYZ PointAt(double t);

        /// <summary>
        /// A raw parameter is taken as a distance along the curve; in Revit each curve keeps its
        /// own raw parameters, on an arc an angle in radians.
        /// </summary>
        public XYZ Evaluate(double parameter, bool normalized) => PointAt(normalized ? parameter : parameter / Length);

        public abstract Curve CreateReversed();

        public abstract Curve CreateTransformed(Transform transform);

        public virtual IList<XYZ> Tessellate() => new List<XYZ> { GetEndPoint(0), GetEndPoint(1) };

        // Moves the curve by offsetDist to its right, the reference vector taken as up (tangent × referenceVector); the
        // stand-in offsets lines.
        public Curve CreateOffset(double offsetDist, XYZ referenceVector)
        {
            if (!(this is Line line)) throw new NotSupportedException("The stand-in offsets lines only.");
            XYZ right = line.Direction.CrossProduct(referenceVector);
            if (right.IsZeroLength()) throw new Autodesk.Revit.Exceptions.InvalidOperationException("Failed to create the offset.");
            return CreateTransformed(Transform.CreateTranslation(right.Normalize() * offsetDist));
        }

        /// <summary>
        /// Points come from crossing the tessellated polylines, and the result is only Overlap or
        /// Disjoint; Revit intersects exactly and can report coinciding curves as Equal, Subset or
        /// Superset.
        /// </summary>
        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray resultArray)
        {
            resultArray = new IntersectionResultArray();
            IList<XYZ> a = Tessellate(), b = curve.Tessellate();
            for (int i = 0; i + 1 < a.Count; i++)
                for (int j = 0; j + 1 < b.Count; j++)
                {
                    XYZ p = Line.SegmentIntersection(a[i], a[i + 1], b[j], b[j + 1], !IsBound, !curve.IsBound);
                    if (p != null) resultArray.Append(new IntersectionResult { XYZPoint = p });
                }
            return resultArray.Size > 0 ? SetComparisonResult.Overlap : SetComparisonResult.Disjoint;
        }
    }

    public enum SetComparisonResult
    {
        LeftEmpty = 2,
        RightEmpty = 4,
        BothEmpty = 6,
        Subset = 8,
        Superset = 16,
        Equal = 24,
        Disjoint = 32,
        Overlap = 64,
    }

    public class IntersectionResult
    {
        public XYZ XYZPoint { get; internal set; }
    }

    public class IntersectionResultArray : System.Collections.IEnumerable
    {
        private readonly List<IntersectionResult> _items = new List<IntersectionResult>();

        public int Size => _items.Count;
        public IntersectionResult this[int index] => _items[index];
        public void Append(IntersectionResult item) => _items.Add(item);
        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
