// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class DirectShape : Element
    {
        internal DirectShape() { }

        public string ApplicationId { get; set; } = string.Empty;

        public string ApplicationDataId { get; set; } = string.Empty;

        public static DirectShape CreateElement(Document document, ElementId categoryId)
        {
            document.EnsureModifiable();
            var shape = document.AddElement(new DirectShape());
            shape.CategoryId = categoryId;
            return shape;
        }

        public void SetShape(IList<GeometryObject> shape)
        {
            Document.EnsureModifiable();
            Box = shape.OfType<Solid>().Select(s => s.GetBoundingBox()).FirstOrDefault();
        }

        /// <summary>
        /// Only checks for an open transaction and drops the geometry, where Revit adds it to the
        /// shape.
        /// </summary>
        public void AppendShape(IList<GeometryObject> shape)
        {
            Document.EnsureModifiable();
        }
    }
}
