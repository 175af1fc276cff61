/*
 * Reads a scope box's model-line edges and turns them into an oriented BoundingBoxXYZ, an extruded
 * Solid or a base footprint loop, and also handles filled-region boundaries and world-aligned
 * bounds. The scope-box methods share one pattern: GetLinesFromElement collects the edges, and the
 * lower end of the first vertical edge becomes the reference corner. Edges that leave that corner
 * give the local axes, and horizontal edges at its height give the footprint. Each of these
 * methods needs at least one vertical edge, because indexing verticals[0] throws on an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace CommonUtils
{
    public static class BoundingBoxUtil
    {
        private static XYZ BasePoint(Line a)
        {
            // Direction runs from end 0 to end 1, so a positive Z means end 0 is lower; this
            // returns the lower end of a sloped or vertical line, or end 1 when Z is exactly 0.
            return a.GetEndPoint((a.Direction.Z > 0d) ? 0 : 1);
        }

        private static bool IsLineVertical(Line a)
        {
            // A zero cross product with +Z accepts lines pointing either up or down.
            return a.Direction.CrossProduct(XYZ.BasisZ).IsAlmostEqualTo(XYZ.Zero);
        }

        private static bool CheckULocalConsistentWithUGlobal(XYZ a)
        {
            // Unlike the vertical test, only vectors pointing toward +Z pass.
            return a.Normalize().IsAlmostEqualTo(XYZ.BasisZ);
        }

        private static List<Line> GetLinesFromElement(Element a)
        {
            // Only top-level Line objects are kept; solids, instances and other curve types in the
            // geometry are skipped.
            var ge = a.get_Geometry(new Options());
            var list = new List<Line>();
            foreach (GeometryObject geometryObject in ge)
            {
                if (!(geometryObject is Line)) continue;
                list.Add(geometryObject as Line);
            }
            return list;
        }

        private static XYZ GetOtherEndpoint(Curve a, XYZ b)
        {
            var endPoint = a.GetEndPoint(0);
            var endPoint2 = a.GetEndPoint(1);
            // Returns the end opposite b, or null when b matches neither end, so callers can use
            // it to find curves that touch a given corner.
            if (endPoint2.IsAlmostEqualTo(b))
            {
                return endPoint;
            }
            if (endPoint.IsAlmostEqualTo(b))
            {
                return endPoint2;
            }
            return null;
        }

        public static BoundingBoxXYZ GetBoundingBoxXYZ(XYZ origin, XYZ v_x, XYZ v_y, XYZ v_z)
        {
            var transform = Transform.Identity;
            transform.Origin = origin;
            // The axes are normalized and their lengths go into Max, so the box spans exactly the
            // three given edge vectors from origin; for example, vectors (3,0,0), (0,4,0) and
            // (0,0,5) give Max (3,4,5).
            transform.BasisX = v_x.Normalize();
            transform.BasisY = v_y.Normalize();
            transform.BasisZ = v_z.Normalize();
            return new BoundingBoxXYZ
            {
                Transform = transform,
                Min = XYZ.Zero,
                Max = new XYZ(v_x.GetLength(), v_y.GetLength(), v_z.GetLength())
            };
        }

        public static BoundingBoxXYZ GetScopeBoxBoundingBoxXYZ(Element scopeBox)
        {

            var linesFromElement = GetLinesFromElement(scopeBox);
            var verticals = linesFromElement.Where(a => Utils.IsVertical(a)).ToList();
            var firstPoint = BasePoint(verticals[0]);
            // This query is lazy and runs again on each Where below, giving the vectors from the
            // base corner along every edge that meets it.
            var edges = from a in linesFromElement
                         select GetOtherEndpoint(a, firstPoint) into a
                         where a != null
                         select a - firstPoint;

            var upEdges = edges.Where(b => CheckULocalConsistentWithUGlobal(b)).ToList();
            var localZ = upEdges[0];
            // The two remaining corner edges lie in the plan and become the candidate X and Y
            // axes.
            var planEdges = edges.Where(a => !a.IsAlmostEqualTo(localZ)).ToList();
            var localX = planEdges[0];
            var localY = planEdges[1];
            // The axes are swapped when needed so the transform is right-handed; for example,
            // X=(0,2,0) and Y=(3,0,0) cross to (0,0,-6), which points down, so Y and X are
            // exchanged to give (0,0,6).
            return localX.CrossProduct(localY).Normalize().IsAlmostEqualTo(localZ.Normalize())
                ? GetBoundingBoxXYZ(firstPoint, localX, localY, localZ)
                : GetBoundingBoxXYZ(firstPoint, localY, localX, localZ);
        }

        public static Solid GetScopeBoxSolid(Element scopeBox, out CurveLoop footprint)
        {

            footprint = null;
            var linesFromElement = GetLinesFromElement(scopeBox);
            var verticals = linesFromElement.Where(a => Utils.IsVertical(a)).ToList();
            var horizontals = linesFromElement.Where(a => Utils.IsHorizontal(a)).ToList();
            var firstPoint = BasePoint(verticals[0]);
            double height = verticals[0].Length;
            // Only horizontal edges whose start height matches the base corner form the bottom
            // face. The curves must be sorted contiguously first, or CurveLoop.Create throws.
            List<Curve> curves = (from a in horizontals
                                  where Utils.IsEqual(a.GetEndPoint(0).Z, firstPoint.Z)
                                  select a).Cast<Curve>().ToList();
            Utils.SortCurvesContiguous(curves);
            footprint = CurveLoop.Create(curves);
            var loops = new List<CurveLoop>
            {
                footprint
            };
            // The bottom face is extruded straight up by the length of the first vertical edge.
            return GeometryCreationUtilities.CreateExtrusionGeometry(loops, XYZ.BasisZ, height);
        }

        public static bool GetValidFilledRegionBoundary(FilledRegion filledRegion, out CurveLoop footprint)
        {

            footprint = null;
            var boundaries = filledRegion.GetBoundaries();
            // Regions with holes or several separate parts are rejected, so the output is always a
            // single loop.
            if (boundaries.Count > 1)
            {
                return false;
            }
            footprint = boundaries.First();
            return true;
        }

        public static bool GetScopeBoxFootprint(Element scopeBox, out CurveLoop footprint)
        {

            footprint = null;
            var linesFromElement = GetLinesFromElement(scopeBox);
            var verticals = linesFromElement.Where(a => Utils.IsVertical(a)).ToList();
            var horizontals = linesFromElement.Where(a => Utils.IsHorizontal(a)).ToList();
            var firstPoint = BasePoint(verticals[0]);
            List<Curve> curves = (from a in horizontals
                                  where Utils.IsEqual(a.GetEndPoint(0).Z, firstPoint.Z)
                                  select a).Cast<Curve>().ToList();
            Utils.SortCurvesContiguous(curves);
            // This method reports failure as false where GetScopeBoxSolid lets the exception from
            // CurveLoop.Create propagate.
            try
            {
                footprint = CurveLoop.Create(curves);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void Test(Element scopeBox, View3D view3d)
        {

            var scopeBoxBoundingBoxXYZ = GetScopeBoxBoundingBoxXYZ(scopeBox);
            // SetSectionBox changes the document, so it has to run inside a started transaction.
            using (var transaction = new Transaction(scopeBox.Document, "Demo test"))
            {
                transaction.Start();
                view3d.SetSectionBox(scopeBoxBoundingBoxXYZ);
                transaction.Commit();

            }
        }

        public static BoundingBoxXYZ BoundingBoxInModelCoordinate(BoundingBoxXYZ bbox)
        {

            if (bbox is null) return null;
            double[] xs = new double[] { bbox.Min.X, bbox.Max.X };
            double[] ys = new double[] { bbox.Min.Y, bbox.Max.Y };
            double[] zs = new double[] { bbox.Min.Z, bbox.Max.Z };

            double x_max = double.MinValue;
            double x_min = double.MaxValue;

            double y_max = double.MinValue;
            double y_min = double.MaxValue;

            double z_max = double.MinValue;
            double z_min = double.MaxValue;
            // All eight corners are transformed and their extremes kept, so a rotated box grows to
            // the world-aligned box that encloses it. For example, local Min (0,0,0) and Max
            // (2,1,1) rotated 90° about Z give X from -1 to 0 and Y from 0 to 2.
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    for (int k = 0; k < 2; k++)
                    {
                        XYZ p = bbox.Transform.OfPoint(new XYZ(xs[i], ys[j], zs[k]));
                        x_min = Math.Min(x_min, p.X);
                        y_min = Math.Min(y_min, p.Y);
                        z_min = Math.Min(z_min, p.Z);

                        x_max = Math.Max(x_max, p.X);
                        y_max = Math.Max(y_max, p.Y);
                        z_max = Math.Max(z_max, p.Z);
                    }
                }
            }

            // No Transform is set, so the result stays in model coordinates.
            return new BoundingBoxXYZ
            {
                Max = new XYZ(x_max, y_max, z_max),
                Min = new XYZ(x_min, y_min, z_min),
            };
        }
    }
}
