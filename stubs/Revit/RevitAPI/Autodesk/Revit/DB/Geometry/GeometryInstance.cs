// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.DB
{
    // The stand-in's elements carry their geometry themselves: it makes no family instance geometry.
    public class GeometryInstance : GeometryObject
    {
        private GeometryInstance() { }

        public Transform Transform { get; } = Transform.Identity;

        public GeometryElement GetSymbolGeometry(Transform transform) =>
            throw new NotSupportedException("The stand-in has no family symbol geometry.");
    }
}
