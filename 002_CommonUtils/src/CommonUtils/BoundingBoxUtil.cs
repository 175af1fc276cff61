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
            return a.GetEndPoint((a.Direction.Z > 0d) ? 0 : 1);
        }

        private static object IsLineVertical(Line a)
        {
            return a.Direction.CrossProduct(XYZ.BasisZ).IsAlmostEqualTo(XYZ.Zero);
        }

        private static bool CheckULocalConsistentWithUGlobal(XYZ a)
        {
            return a.Normalize().IsAlmostEqualTo(XYZ.BasisZ);
        }

        private static List<Line> GetLinesFromElement(Element a)
        {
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
            transform.BasisX = v_x.Normalize();
            transform.BasisY = v_y.Normalize();
            transform.BasisZ = v_z.Normalize();
            var result = new BoundingBoxXYZ
            {
                Transform = transform,
                Min = XYZ.Zero,
                Max = new XYZ(v_x.GetLength(), v_y.GetLength(), v_z.GetLength())
            };
            return result;
        }

        public static BoundingBoxXYZ GetScopeBoxBoundingBoxXYZ(Element scopeBox)
        {

            var linesFromElement = GetLinesFromElement(scopeBox);
            var list = linesFromElement.Where((Line a) => Utils.IsVertical(a)).ToList();
            var firstPoint = BasePoint(list[0]);
            var first = from a in linesFromElement
                        select GetOtherEndpoint(a, firstPoint) into a
                        where a != null
                        select a - firstPoint;

            var list2 = first.Where(b => CheckULocalConsistentWithUGlobal(b)).ToList();
            var xyz = list2[0];
            var useLocalY = first.Where(a => !a.IsAlmostEqualTo(xyz)).ToList();
            var xyz2 = useLocalY[0];
            var xyz3 = useLocalY[1];
            return xyz2.CrossProduct(xyz3).Normalize().IsAlmostEqualTo(xyz.Normalize())
                ? GetBoundingBoxXYZ(firstPoint, xyz2, xyz3, xyz)
                : GetBoundingBoxXYZ(firstPoint, xyz3, xyz2, xyz);
        }

        public static Solid GetScopeBoxSolid(Element scopeBox, out CurveLoop footprint)
        {

            footprint = null;
            var linesFromElement = GetLinesFromElement(scopeBox);
            var list = linesFromElement.Where((Line a) => Utils.IsVertical(a)).ToList();
            var list2 = linesFromElement.Where((Line a) => Utils.IsHorizontal(a)).ToList();
            var firstPoint = BasePoint(list[0]);
            double num = list[0].Length;
            List<Curve> curves = (from a in list2
                                  where Utils.IsEqual(a.GetEndPoint(0).Z, firstPoint.Z)
                                  select a).Cast<Curve>().ToList();
            Utils.SortCurvesContiguous(curves);
            footprint = CurveLoop.Create(curves);
            var list3 = new List<CurveLoop>
            {
                footprint
            };
            return GeometryCreationUtilities.CreateExtrusionGeometry(list3, XYZ.BasisZ, num);
        }

        public static bool GetValidFilledRegionBoundary(FilledRegion filledRegion, out CurveLoop footprint)
        {

            footprint = null;
            var boundaries = filledRegion.GetBoundaries();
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
            var list = linesFromElement.Where((Line a) => Utils.IsVertical(a)).ToList();
            var list2 = linesFromElement.Where((Line a) => Utils.IsHorizontal(a)).ToList();
            var firstPoint = BasePoint(list[0]);
            List<Curve> curves = (from a in list2
                                  where Utils.IsEqual(a.GetEndPoint(0).Z, firstPoint.Z)
                                  select a).Cast<Curve>().ToList();
            Utils.SortCurvesContiguous(curves);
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
            using (var transaction = new Transaction(scopeBox.Document, "Demo test"))
            {
                transaction.Start();
                view3d.SetSectionBox(scopeBoxBoundingBoxXYZ);
                transaction.Commit();

            }
        }

        public static BoundingBoxXYZ BoundingBoxInModelCoordinate(BoundingBoxXYZ bbox)
        {

            foreach (var bbx in new[] { bbox })
            {
                if (bbx is null) return null;
            }
            double[] xs = new double[] { bbox.Min.X, bbox.Max.X };
            double[] ys = new double[] { bbox.Min.Y, bbox.Max.Y };
            double[] zs = new double[] { bbox.Min.Z, bbox.Max.Z };

            double x_max = double.MinValue;
            double x_min = double.MaxValue;

            double y_max = double.MinValue;
            double y_min = double.MaxValue;

            double z_max = double.MinValue;
            double z_min = double.MaxValue;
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

            return new BoundingBoxXYZ
            {
                Max = new XYZ(x_max, y_max, z_max),
                Min = new XYZ(x_min, y_min, z_min),
            };
        }
    }
}
