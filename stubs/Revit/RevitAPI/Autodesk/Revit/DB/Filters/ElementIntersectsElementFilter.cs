// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.DB
{
    public class ElementIntersectsElementFilter : ElementSlowFilter
    {
        private readonly Element _element;

        public ElementIntersectsElementFilter(Element element) : this(element, false) { }
        public ElementIntersectsElementFilter(Element element, bool inverted) : base(inverted) { _element = element; }

        public ElementId GetElement() => _element.Id;

        protected override bool Passes(Element element) =>
            throw new NotSupportedException("The stand-in does not intersect element solids.");
    }
}
