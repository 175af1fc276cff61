// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> _objects;

        internal GeometryElement(List<GeometryObject> objects) { _objects = objects; }

        public IEnumerator<GeometryObject> GetEnumerator() => _objects.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _objects.GetEnumerator();
    }

    public class Options
    {
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Undefined;
        public View View { get; set; }
        public bool IncludeNonVisibleObjects { get; set; }
        public bool ComputeReferences { get; set; }
    }

    public enum ViewDetailLevel
    {
        Undefined = 0,
        Coarse = 1,
        Medium = 2,
        Fine = 3,
    }
}
