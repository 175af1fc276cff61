// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class GeometryCreationUtilities
    {
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist) =>
            CreateExtrusionGeometry(profileLoops, extrusionDir, extrusionDist, null);

        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist, SolidOptions solidOptions)
        {
            if (profileLoops.Count == 0 || profileLoops.Any(l => l.IsOpen()))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The profile loops must be closed.");
            var solid = new Solid();
            solid.Prisms.Add(new Solid.Prism { Loops = profileLoops.Select(l => CurveLoop.CreateViaCopy(l)).ToList(), Direction = extrusionDir.Normalize() * extrusionDist });
            return solid;
        }

        // A revolved solid is kept as the prism of its bounding box about the axis (enough for the callers' boxes and unions).
        public static Solid CreateRevolvedGeometry(Frame coordinateFrame, IList<CurveLoop> profileLoops, double startAngle, double endAngle, SolidOptions solidOptions)
        {
            double r = 0, zMin = double.MaxValue, zMax = double.MinValue;
            foreach (XYZ p in profileLoops.SelectMany(l => l.SelectMany(c => c.Tessellate())))
            {
                XYZ v = p - coordinateFrame.Origin;
                double z = v.DotProduct(coordinateFrame.BasisZ);
                r = Math.Max(r, (v - coordinateFrame.BasisZ * z).GetLength());
                zMin = Math.Min(zMin, z);
                zMax = Math.Max(zMax, z);
            }
            Transform t = Transform.Identity;
            t.Origin = coordinateFrame.Origin;
            t.BasisX = coordinateFrame.BasisX;
            t.BasisY = coordinateFrame.BasisY;
            t.BasisZ = coordinateFrame.BasisZ;
            return Solid.CreateBox(new BoundingBoxXYZ { Min = new XYZ(-r, -r, zMin), Max = new XYZ(r, r, zMax), Transform = t });
        }
    }

    public class SolidOptions
    {
        /// <summary>
        /// Both ids are dropped in this stub; Revit gives the new solid's faces that material and
        /// graphics style.
        /// </summary>
        public SolidOptions(ElementId materialId, ElementId graphicsStyleId) { }
    }

    public static class BooleanOperationsUtils
    {
        public static Solid ExecuteBooleanOperation(Solid solid0, Solid solid1, BooleanOperationsType booleanType)
        {
            if (booleanType != BooleanOperationsType.Union) throw new NotSupportedException("The stand-in unites solids only.");
            // The union only lists both solids' prisms side by side, without merging where they
            // overlap; Revit computes one merged solid.
            var result = new Solid();
            result.Prisms.AddRange(solid0.Prisms);
            result.Prisms.AddRange(solid1.Prisms);
            return result;
        }

        public static void ExecuteBooleanOperationModifyingOriginalSolid(Solid solid0, Solid solid1, BooleanOperationsType booleanType)
        {
            if (booleanType != BooleanOperationsType.Union) throw new NotSupportedException("The stand-in unites solids only.");
            solid0.Prisms.AddRange(solid1.Prisms);
        }
    }

    public enum BooleanOperationsType
    {
        Union = 0,
        Difference = 1,
        Intersect = 2,
    }
}
