using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonUtils
{
    public class SolidUtilities
    {
        public static Solid CreateCircularExtrusion(Document doc, Line pathForSweep, double radius)
        {
            // Create a plane normal to the line
            Plane basePlane = Plane.CreateByNormalAndOrigin(pathForSweep.Direction, pathForSweep.GetEndPoint(0));

            // Create two arcs to form a circle
            Curve arc1 = Arc.Create(basePlane, radius, 0, Math.PI);
            // The circle is split into halves from 0 to π and from π to 2π, so the loop is built
            // from two bounded curves that meet end to end.
            Curve arc2 = Arc.Create(basePlane, radius, Math.PI, 2 * Math.PI);

            // Ensure the start and end points of the arcs are connected properly
            Curve secondArc = (arc2.GetEndPoint(0).IsAlmostEqualTo(arc1.GetEndPoint(1))) ? arc2 : arc2.CreateReversed();

            // Create the profile for extrusion
            List<Curve> pathCurves = new List<Curve> { pathForSweep };
            var pathLoop = CurveLoop.Create(pathCurves);

            // Create the profile curves
            List<CurveLoop> profile = new List<CurveLoop>();
            List<Curve> profileCurves = new List<Curve> { arc1, secondArc };
            CurveLoop profileLoop = CurveLoop.Create(profileCurves);
            profile.Add(profileLoop);

            // Setting options for the solid
            SolidOptions solidOptions = GetSolidOptions(doc);

            // Create the extrusion
            return GeometryCreationUtilities.CreateExtrusionGeometry(profile, pathForSweep.Direction, pathForSweep.Length, solidOptions);
        }

        public static Solid CreateRectangularExtrusion(Document doc, Line pathForSweep, Solid sElem)
        {
            PlanarFace sFaceTemp = null;
            foreach (Face f in sElem.Faces)
            {
                // The base face is the planar face whose normal points against the path. Extruding
                // it along the negated direction pushes the profile out of that face by the path
                // length.
                if (f is PlanarFace pFaceTemp && pFaceTemp.FaceNormal.IsAlmostEqualTo(pathForSweep.Direction.Negate()))
                {
                    sFaceTemp = pFaceTemp;
                    break;
                }
            }
            // Callers must handle null when sElem has no planar face opposite the path direction.
            if (sFaceTemp == null)
            {
                // If no suitable base face is found, cannot proceed
                return null;
            }

            // Prepare the profile for extrusion
            IList<CurveLoop> profile = sFaceTemp.GetEdgesAsCurveLoops();

            // Setting options for the solid
            SolidOptions solidOptions = GetSolidOptions(doc);

            // Create the extrusion
            return GeometryCreationUtilities.CreateExtrusionGeometry(profile, pathForSweep.Direction.Negate(), pathForSweep.Length, solidOptions);
        }

        private static SolidOptions GetSolidOptions(Document doc)
        {
            Material material = GetOrCreateMaterial(doc, Color.InvalidColorValue.Grey(), "AIS_RefPoint", 90);
            // Get the ID of the first GraphicsStyle with the specified name
            GraphicsStyle graphicsStyle = new FilteredElementCollector(doc)
                .OfClass(typeof(GraphicsStyle))
                .Cast<GraphicsStyle>()
                .FirstOrDefault(gs => gs.Name.Equals("AIS_RefPoint"));

            // If no graphics style has that name, the solid gets no style.
            return new SolidOptions(material.Id, graphicsStyle?.Id ?? ElementId.InvalidElementId);
        }

        /// <summary>
        /// This creates or edits document elements, so it needs an open transaction.
        /// </summary>
        public static Material GetOrCreateMaterial(Document doc, Color color, string materialName, int transparency = 0)
        {
            Material material;

            // Collect the materials with the specified name
            IEnumerable<Material> materials = new FilteredElementCollector(doc)
                .OfClass(typeof(Material))
                .Cast<Material>()
                .Where(m => m.Name == materialName);

            // If the name is still free, create a new material
            bool isUnique = Material.IsNameUnique(doc, materialName);
            // An existing material keeps its own color. Only its shading flag and transparency are
            // overwritten.
            if (isUnique)
            {
                ElementId newMaterialId = Material.Create(doc, materialName);
                material = doc.GetElement(newMaterialId) as Material;
                material.Color = color;
                material.UseRenderAppearanceForShading = false;
                material.Transparency = transparency;
            }
            else
            {
                // Handle the case where the name isn't unique by finding the first matching material
                material = materials
                    .Where(m => m.Name == materialName) // Ensure the material has the same name
                    .FirstOrDefault();
                material.UseRenderAppearanceForShading = false;
                material.Transparency = transparency;
            }

            return material;
        }

        private Solid CreateBox(XYZ center, double dimension)
        {
            return CreateBox(center, dimension, dimension, dimension);
        }

        private Solid CreateBox(XYZ center, double width, double height, double length)
        {
            List<Curve> profileCurves = new List<Curve>();
            // The bottom square sits at center.Z minus length/2 and is extruded up by length. With
            // center at the origin and sizes 2, 4 and 6, the box spans X from -1 to 1, Y from -2
            // to 2 and Z from -3 to 3.
            XYZ p1 = center + new XYZ(-width / 2, -height / 2, -length / 2);
            XYZ p2 = center + new XYZ(-width / 2, height / 2, -length / 2);
            XYZ p3 = center + new XYZ(width / 2, height / 2, -length / 2);
            XYZ p4 = center + new XYZ(width / 2, -height / 2, -length / 2);

            profileCurves.Add(Line.CreateBound(p1, p2));
            profileCurves.Add(Line.CreateBound(p2, p3));
            profileCurves.Add(Line.CreateBound(p3, p4));
            profileCurves.Add(Line.CreateBound(p4, p1));

            CurveLoop loop = CurveLoop.Create(profileCurves);
            SolidOptions solidOptions = new SolidOptions(ElementId.InvalidElementId, ElementId.InvalidElementId);

            return GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, XYZ.BasisZ, length, solidOptions);
        }

        public static Solid CreateSphere(Document doc, XYZ centre, double radius)
        {
            // Create a frame at the given center to define the coordinate system for the sphere
            Frame frame = new Frame(centre, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

            // Create an arc that forms a semi-circle. This will be revolved to create the sphere
            Arc arc = Arc.Create(centre - radius * XYZ.BasisZ, centre + radius * XYZ.BasisZ, centre + radius * XYZ.BasisX);

            // The chord runs from the arc's top end back to its bottom end, so the loop stays
            // continuous. The chord lies on the frame's Z axis, and revolving this half-disc about
            // that axis gives the sphere.
            Line line = Line.CreateBound(
                arc.GetEndPoint(1), // point at the end 
                arc.GetEndPoint(0)); // point at the start

            // Append needs each curve to start where the previous one ended, so the arc must come
            // before the chord.
            CurveLoop curveLoop = new CurveLoop();
            curveLoop.Append(arc);
            curveLoop.Append(line);

            // List of curve loops is required; for a simple solid, only one curve loop is needed
            List<CurveLoop> loops = new List<CurveLoop>(1)
            {
                curveLoop,
            };

            // Specify the solid options for  creation
            var solidOptions = GetSolidOptions(doc);

            // Create the sphere by revolving the arc around the specified axis
            return GeometryCreationUtilities.CreateRevolvedGeometry(
                frame,
                loops,
                0, // start angle
                2 * Math.PI, // end angle; full circle
                solidOptions);
        }

        private static Solid UniteSolidPair(Solid a, Solid b)
        {
            return BooleanOperationsUtils.ExecuteBooleanOperation(a, b, BooleanOperationsType.Union);
        }
        private static void UniteSolidPairInPlace(ref Solid a, Solid b)
        {
            BooleanOperationsUtils.ExecuteBooleanOperationModifyingOriginalSolid(a, b, BooleanOperationsType.Union);
        }

        public static Solid UniteSolids(List<Solid> solidsToMerge)
        {
            // A single solid is returned as the same instance, not united with anything. The list
            // must hold at least one solid, because an empty list fails at the index below.
            if (solidsToMerge.Count == 1)
            {
                return solidsToMerge[0];
            }
            // The first pair uses the copying union so the caller's first solid is left intact.
            // Only that new result is then modified in place by the later unions.
            Solid union = UniteSolidPair(solidsToMerge[0], solidsToMerge[1]);
            for (int i = 2; i < solidsToMerge.Count; i++)
            {
                UniteSolidPairInPlace(ref union, solidsToMerge[i]);
            }
            return union;
        }
    }
}
