// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.DB
{
    public class ElementIntersectsElementFilter : ElementSlowFilter
    {
        public ElementIntersectsElementFilter(Element element, bool inverted) : base(inverted) { }

        protected override bool Passes(Element element) =>
            throw new NotSupportedException("The stand-in does not intersect element solids.");
    }
}
