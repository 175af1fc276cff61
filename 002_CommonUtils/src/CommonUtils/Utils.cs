/*
 * Small numeric and geometric helpers for Revit code. They cover tolerance comparisons, line
 * orientation, plan rotation, distance to a plane, ordering curves into a chain, and gathering
 * solids and their bottom faces from element geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace CommonUtils
{
    public static class Utils
    {
        /// <summary>
        /// Absolute tolerance for IsZero and IsEqual. The comparison is strict, so 1e-9 itself does
        /// not count as zero.
        /// </summary>
        private const double _eps = 1.0e-9;

        // The distance within which two curve ends count as joined.
        private const double _joinTolerance = 1.0 / 12 / 16;

        public static bool IsZero(double a)
        {
            return IsZero(a, _eps);
        }

        public static bool IsZero(double a, double tolerance)
        {
            return Math.Abs(a) < tolerance;
        }

        public static bool IsEqual(double a, double b)
        {
            return IsZero(b - a);
        }

        public static bool IsVertical(Line line)
        {
            return IsZero(line.Direction.X) && IsZero(line.Direction.Y);
        }

        public static bool IsHorizontal(Line line)
        {
            return IsZero(line.Direction.Z);
        }

        /// <summary>
        /// 90 degrees clockwise in plan.
        /// </summary>
        public static XYZ RotateVectorClockwise(XYZ v)
        {
            // Swaps X and Y and negates the new Y, so (1,0,0) becomes (0,-1,0); Z is kept.
            return new XYZ(v.Y, -v.X, v.Z);
        }

        public static double SignedDistanceTo(this Plane plane, XYZ p)
        {
            return plane.Normal.DotProduct(p - plane.Origin);
        }

        /// <summary>
        /// Orders the curves so that each one starts where the one before ends, reversing curves as needed.
        /// </summary>
        public static void SortCurvesContiguous(IList<Curve> curves)
        {
            // Works in place. Each pass fixes curve i+1 by searching the remaining curves for one
            // touching curve i's end, so curve 0 keeps its place and direction.
            var n = curves.Count;
            for (var i = 0; i < n - 1; ++i)
            {
                var endPoint = curves[i].GetEndPoint(1);
                var found = false;
                for (var j = i + 1; j < n; ++j)
                {
                    // Ends nearer than 1/192 unit (a sixteenth of an inch in Revit's internal
                    // feet) count as joined.
                    if (curves[j].GetEndPoint(0).DistanceTo(endPoint) < _joinTolerance)
                    {
                        found = true;
                    }
                    else if (curves[j].GetEndPoint(1).DistanceTo(endPoint) < _joinTolerance)
                    {
                        // A curve met at its end is reversed so that it starts at the joint.
                        curves[j] = curves[j].CreateReversed();
                        found = true;
                    }

                    if (found)
                    {
                        if (i + 1 != j)
                        {
                            var tmp = curves[i + 1];
                            curves[i + 1] = curves[j];
                            curves[j] = tmp;
                        }

                        break;
                    }
                }

                // Each curve but the last needs a successor, so a gap anywhere throws. Whether the
                // last curve returns to the first is not checked.
                if (!found)
                {
                    throw new Exception("SortCurvesContiguous: non-contiguous input curves");
                }
            }
        }

        public static BoundingBoxXYZ BoundingBoxInModelCoordinate(BoundingBoxXYZ bbox)
        {
            return BoundingBoxUtil.BoundingBoxInModelCoordinate(bbox);
        }

        /// <summary>
        /// The line through the origin along the direction, to intersect curves with.
        /// </summary>
        public static Line CreateIntersectLine(XYZ origin, XYZ direction)
        {
            return Line.CreateUnbound(origin, direction);
        }

        public static List<Solid> GetElementSolids(GeometryElement geometry)
        {
            if (geometry == null)
            {
                // Only a null top-level geometry returns null; nested calls always receive a list.
                return null;
            }

            var solids = new List<Solid>();
            foreach (var geometryObject in geometry)
            {
                // Solids of zero volume are skipped, and nested geometry elements are searched
                // recursively.
                if (geometryObject is Solid solid && solid.Volume > 0)
                {
                    solids.Add(solid);
                }
                else if (geometryObject is GeometryElement nested)
                {
                    solids.AddRange(GetElementSolids(nested));
                }
            }

            return solids;
        }

        /// <summary>
        /// The lowest planar face of the solid that looks straight down.
        /// </summary>
        public static PlanarFace GetBottomFace(Solid solid)
        {
            // A face is kept when its normal matches straight down within Revit's default
            // tolerance. The one with the lowest origin wins, and null comes back when no face
            // qualifies.
            return solid.Faces.OfType<PlanarFace>()
                .Where(f => f.FaceNormal.IsAlmostEqualTo(-XYZ.BasisZ))
                .OrderBy(f => f.Origin.Z)
                .FirstOrDefault();
        }
    }
}
