using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CommonUtils
{
    public partial class CurveLoopUtil
    {
        private readonly double TOLERANCE = UnitUtils.ConvertToInternalUnits(1, UnitTypeId.Millimeters);

        public IList<CurveLoop> CreateCurveloops(Document doc, List<Curve> curves, bool closedOnly)
        {

            IList<CurveLoop> list = new List<CurveLoop>();
            var list2 = curves;
            var current = curves;
            var i = 0;
            while (list2.Count > 0)
            {
                if (i > 100)
                {
                    break;
                }
                i++;
                var curveLoop = CreateCurveLoop(doc, current, out list2);
                if (curveLoop == null)
                {
                    break;
                }
                current = list2;
                if (closedOnly && curveLoop.IsOpen())
                {
                    continue;
                }

                list.Add(curveLoop);
                i++;
            }
            return list;
        }

        public CurveLoop CreateCurveLoop(Document doc, List<Curve> unsortedCurves, out List<Curve> remaning)
        {
            remaning = new List<Curve>();
            CurveLoop result;
            IList<Curve> list = new List<Curve>();
            var historyIndexes = new List<int>();
            var i = 0;
            var endPoint = unsortedCurves[i].GetEndPoint(1);
            list.Add(unsortedCurves[i]);
            historyIndexes.Add(i);
            var result2 = true;
            var j = 0;
            while (result2)
            {
                if (j > 1000)
                {
                    break;
                }
                result2 = CheckNext(unsortedCurves, i, historyIndexes, endPoint, out var curve, out var num);
                if (!result2)
                {
                    break;
                }

                i = num;
                endPoint = curve.GetEndPoint(1);
                list.Add(curve);
                historyIndexes.Add(num);
                j++;
            }

            try
            {
                result = CurveLoop.Create(list);
            }
            catch
            {
                return null;
            }

            for (var k = 0; k < unsortedCurves.Count; k++)
            {

                if (historyIndexes.Contains(k))
                {
                    continue;
                }

                remaning.Add(unsortedCurves[k]);
            }
            return result;
        }

        /// <summary>
        /// Finds the first unused curve that continues at the end point (reversed or snapped to it as needed).
        /// </summary>
        private bool CheckNext(List<Curve> curves, int currentIndex, List<int> usedIndexes, XYZ endPoint, out Curve next, out int nextIndex)
        {
            for (var k = 0; k < curves.Count; k++)
            {
                if (k == currentIndex || usedIndexes.Contains(k))
                {
                    continue;
                }

                var curve = curves[k];
                if (CheckNext(endPoint, ref curve))
                {
                    next = curve;
                    nextIndex = k;
                    return true;
                }
            }

            next = null;
            nextIndex = -1;
            return false;
        }

        private bool CheckNext(XYZ point, ref Curve nextCurve)
        {
            var flag = Utils.IsZero(point.DistanceTo(nextCurve.GetEndPoint(0)));
            if (flag)
            {
                return true;
            }

            var flag2 = Utils.IsZero(point.DistanceTo(nextCurve.GetEndPoint(1)));
            if (flag2)
            {
                nextCurve = nextCurve.CreateReversed();
                return true;
            }

            var flag3 = Utils.IsZero(point.DistanceTo(nextCurve.GetEndPoint(0)), TOLERANCE);
            if (flag3)
            {
                nextCurve = Modify(nextCurve, point);
                return true;
            }

            var flag4 = Utils.IsZero(point.DistanceTo(nextCurve.GetEndPoint(1)), TOLERANCE);
            if (flag4)
            {
                nextCurve = Modify(nextCurve.CreateReversed(), point);
                return true;
            }

            return false;
        }
        private static Curve Modify(Curve curve, XYZ point)
        {
            var start = point;
            var end = curve.GetEndPoint(1);
            var line = Line.CreateBound(start, end);
            if (curve is Line)
            {
                curve = line;
            }
            else
            {
                var xyz = curve.Evaluate(0.5, true);
                var item = Utils.RotateVectorClockwise(line.Direction);
                var item2 = Plane.CreateByNormalAndOrigin(item, end).SignedDistanceTo(xyz);
                var xyz2 = line.Evaluate(0.5, true);
                xyz2 = xyz2.Add(item.Normalize() * item2);
                var thirdPoint = xyz2;
                curve = Arc.Create(start, end, thirdPoint);
            }

            return curve;
        }
    }
}
