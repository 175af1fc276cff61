// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public class Reference
    {
        public Reference(Element element)
        {
            ElementId = element.Id;
        }

        internal Reference(ElementId id) { ElementId = id; }

        public ElementId ElementId { get; }

        public ElementId LinkedElementId => ElementId.InvalidElementId;

        public XYZ GlobalPoint { get; internal set; }
    }
}
