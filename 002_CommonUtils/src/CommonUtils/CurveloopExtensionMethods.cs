using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace CommonUtils
{
    public static class CurveloopExtensionMethods
    {
        /// <summary>
        /// The loop's vertices: each curve's tessellation without its end point (the next curve starts there).
        /// </summary>
        public static IEnumerable<XYZ> ToPoints(this CurveLoop loop)
        {
            var points = new List<XYZ>();
            foreach (var curve in loop)
            {
                var tessellation = curve.Tessellate();
                points.AddRange(tessellation.Take(tessellation.Count - 1));
            }

            return points;
        }

        public static List<UV> ToUVPoints(this CurveLoop loop)
        {
            return loop.ToPoints().Select(p => new UV(p.X, p.Y)).ToList();
        }

        /// <summary>
        /// The middle of the loop's extent.
        /// </summary>
        public static XYZ Center(this CurveLoop loop)
        {
            var points = loop.ToPoints().ToList();
            var min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z));
            var max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z));
            return (min + max) / 2;
        }
    }
}
