// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public class AreaScheme : Element
    {
        internal AreaScheme() { }
    }

    // An area: the model file gives its area scheme as its host.
    public class Area : SpatialElement
    {
        internal Area() { }

        public AreaScheme AreaScheme => Document.GetElement(HostId) as AreaScheme;
    }

    // A plan view: an area plan's area scheme is its host in the model file.
    public class ViewPlan : View
    {
        internal ViewPlan() { ViewType = ViewType.FloorPlan; }

        public AreaScheme AreaScheme => Document.GetElement(HostId) as AreaScheme;
    }
}
