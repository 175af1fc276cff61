// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    // A curtain panel: its host is the curtain wall or, for a nested panel, the host panel.
    public class Panel : FamilyInstance
    {
        internal Panel() { }

        public ElementType PanelType => Document.GetElement(GetTypeId()) as ElementType;

        public ElementId FindHostPanel() => Document.GetElement(HostId) is Panel ? HostId : ElementId.InvalidElementId;
    }

    public class PanelType : HostObjAttributes
    {
        internal PanelType() { }
    }

    public class Family : Element
    {
        internal Family() { }

        public bool IsInPlace { get; internal set; }
    }
}
