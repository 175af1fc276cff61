/*
 * Groups loose curves into CurveLoops by chaining each curve's end to the start of another. Curves
 * whose ends miss by up to 1 mm are reversed or snapped to fit. CreateCurveloops calls
 * CreateCurveLoop again and again, each time passing on the curves that the previous loop did not
 * use. The two CheckNext overloads do the matching, and Modify rebuilds a snapped curve.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CommonUtils
{
    public partial class CurveLoopUtil
    {
        /// <summary>
        /// Internal units are feet, so this is 1 mm expressed in feet, used as the looser snapping
        /// tolerance.
        /// </summary>
        private readonly double TOLERANCE = UnitUtils.ConvertToInternalUnits(1, UnitTypeId.Millimeters);

        public IList<CurveLoop> CreateCurveloops(Document doc, List<Curve> curves, bool closedOnly)
        {

            IList<CurveLoop> loops = new List<CurveLoop>();
            var remaining = curves;
            var current = curves;
            var i = 0;
            // The loop ends when every curve is used, when a chain cannot form a valid CurveLoop,
            // or when the counter passes its cap. Open chains still use up their curves even when
            // closedOnly discards them.
            while (remaining.Count > 0)
            {
                if (i > 100)
                {
                    break;
                }
                i++;
                var curveLoop = CreateCurveLoop(doc, current, out remaining);
                if (curveLoop == null)
                {
                    break;
                }
                current = remaining;
                if (closedOnly && curveLoop.IsOpen())
                {
                    continue;
                }

                loops.Add(curveLoop);
                i++;
            }
            return loops;
        }

        public CurveLoop CreateCurveLoop(Document doc, List<Curve> unsortedCurves, out List<Curve> remaning)
        {
            remaning = new List<Curve>();
            CurveLoop result;
            IList<Curve> loopCurves = new List<Curve>();
            var historyIndexes = new List<int>();
            var i = 0;
            // The chain always starts from the first curve in its given direction, and each later
            // curve is appended at the current end point.
            var endPoint = unsortedCurves[i].GetEndPoint(1);
            loopCurves.Add(unsortedCurves[i]);
            historyIndexes.Add(i);
            var hasNext = true;
            var j = 0;
            while (hasNext)
            {
                // This cap bounds the chaining loop; a chain also stops when no unused curve
                // touches the current end.
                if (j > 1000)
                {
                    break;
                }
                hasNext = CheckNext(unsortedCurves, i, historyIndexes, endPoint, out var curve, out var nextIndex);
                if (!hasNext)
                {
                    break;
                }

                i = nextIndex;
                endPoint = curve.GetEndPoint(1);
                loopCurves.Add(curve);
                historyIndexes.Add(nextIndex);
                j++;
            }

            try
            {
                // CurveLoop.Create throws on curves that are not contiguous, and null is then
                // returned with remaning left empty, which stops CreateCurveloops.
                result = CurveLoop.Create(loopCurves);
            }
            catch
            {
                return null;
            }

            // Curves whose indexes were not used in this chain are handed back for later loops,
            // kept in their original order.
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
            // The checks run from strictest to loosest: exact start, exact end (reversed), start
            // within 1 mm (snapped), then end within 1 mm (reversed and snapped). The first match
            // wins.
            if (Utils.IsZero(point.DistanceTo(nextCurve.GetEndPoint(0))))
            {
                return true;
            }

            if (Utils.IsZero(point.DistanceTo(nextCurve.GetEndPoint(1))))
            {
                nextCurve = nextCurve.CreateReversed();
                return true;
            }

            if (Utils.IsZero(point.DistanceTo(nextCurve.GetEndPoint(0)), TOLERANCE))
            {
                nextCurve = Modify(nextCurve, point);
                return true;
            }

            if (Utils.IsZero(point.DistanceTo(nextCurve.GetEndPoint(1)), TOLERANCE))
            {
                nextCurve = Modify(nextCurve.CreateReversed(), point);
                return true;
            }

            return false;
        }
        private static Curve Modify(Curve curve, XYZ point)
        {
            // The start is moved to point and the end is kept, so the chain becomes exactly
            // continuous.
            var start = point;
            var end = curve.GetEndPoint(1);
            var line = Line.CreateBound(start, end);
            if (curve is Line)
            {
                curve = line;
            }
            else
            {
                // A non-line is rebuilt as an arc through the new start, the old end and a third
                // point. That point sits off the chord's midpoint by the signed distance of the
                // original midpoint from the plane through end whose normal is
                // Utils.RotateVectorClockwise of the chord direction.
                var curveMiddle = curve.Evaluate(0.5, true);
                var normal = Utils.RotateVectorClockwise(line.Direction);
                var offset = Plane.CreateByNormalAndOrigin(normal, end).SignedDistanceTo(curveMiddle);
                var thirdPoint = line.Evaluate(0.5, true);
                thirdPoint = thirdPoint.Add(normal.Normalize() * offset);
                curve = Arc.Create(start, end, thirdPoint);
            }

            return curve;
        }
    }
}
