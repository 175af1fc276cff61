/*
 * Adds check geometry to the model and removes it again, marking each created element with one
 * name. CreateModelLine and CreateDirectShape draw a loop as curves or as an extruded prism, and
 * CleanUpDebug finds the marked elements and deletes them. All edits go through Modify, which
 * works inside or outside an open transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace CommonUtils
{
    /// <summary>
    /// Draws check geometry (zone outlines and prisms) into the model; CleanUpDebug removes it again.
    /// </summary>
    public static class RVTDebugUtils
    {
        /// <summary>
        /// Marks shapes by ApplicationId, and sketch planes and Modify's own transactions by name;
        /// CleanUpDebug searches by it.
        /// </summary>
        private const string DebugName = "RVTDebugUtils";

        public static void CreateModelLine(Document doc, CurveLoop loop)
        {
            Modify(doc, () =>
            {
                // A loop without a plane falls back to a horizontal plane through the start of its
                // first curve.
                var plane = loop.HasPlane() ? loop.GetPlane() : Plane.CreateByNormalAndOrigin(XYZ.BasisZ, loop.First().GetEndPoint(0));
                var sketchPlane = SketchPlane.Create(doc, plane);
                sketchPlane.Name = DebugName;
                foreach (var curve in loop)
                {
                    doc.Create.NewModelCurve(curve, sketchPlane);
                }
            });
        }

        /// <summary>
        /// When shape is null a new tagged element is created; otherwise the prism is appended, so
        /// repeated calls with one variable gather many prisms into one element.
        /// </summary>
        public static void CreateDirectShape(Document doc, CurveLoop bottom, double height, ElementId categoryId, string name, string applicationDataId, ref DirectShape shape)
        {
            var solid = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { bottom }, XYZ.BasisZ, height);
            // Copied to a local because a lambda cannot capture a ref parameter, and written back
            // once Modify returns.
            var current = shape;
            Modify(doc, () =>
            {
                if (current == null)
                {
                    current = DirectShape.CreateElement(doc, categoryId);
                    current.ApplicationId = DebugName;
                    current.ApplicationDataId = applicationDataId;
                    current.SetShape(new List<GeometryObject> { solid });
                    current.Name = name;
                }
                else
                {
                    current.AppendShape(new List<GeometryObject> { solid });
                }
            });
            shape = current;
        }

        public static void CleanUpDebug(Document doc)
        {
            // Shapes marked by ApplicationId, curves whose sketch plane carries the mark, and the
            // marked planes themselves.
            var ids = new FilteredElementCollector(doc).OfClass(typeof(DirectShape)).Cast<DirectShape>()
                .Where(s => s.ApplicationId == DebugName).Select(s => s.Id)
                .Concat(new FilteredElementCollector(doc).OfClass(typeof(CurveElement)).Cast<CurveElement>()
                    .Where(c => c.SketchPlane != null && c.SketchPlane.Name == DebugName).Select(c => c.Id))
                .Concat(new FilteredElementCollector(doc).OfClass(typeof(SketchPlane))
                    .Where(p => p.Name == DebugName).Select(p => p.Id))
                .ToList();
            if (ids.Count == 0)
            {
                return;
            }

            Modify(doc, () => doc.Delete(ids));
        }

        // Runs the change in the transaction that is open, else in one of its own.
        private static void Modify(Document doc, Action change)
        {
            if (doc.IsModifiable)
            {
                change();
                return;
            }

            using (var trans = new Transaction(doc, DebugName))
            {
                trans.Start();
                change();
                trans.Commit();
            }
        }
    }
}
