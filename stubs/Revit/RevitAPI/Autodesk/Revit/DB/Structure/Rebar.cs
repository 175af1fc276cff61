// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.Structure
{
    // Reinforcement and its host (the model file's host).
    public class Rebar : Element
    {
        internal Rebar() { }

        public ElementId GetHostId() => HostId;
    }

    public class RebarInSystem : Element
    {
        internal RebarInSystem() { }

        public ElementId GetHostId() => HostId;
    }

    public class AreaReinforcement : Element
    {
        internal AreaReinforcement() { }

        public ElementId GetHostId() => HostId;
    }

    public class FabricSheet : Element
    {
        internal FabricSheet() { }

        public new ElementId HostId => base.HostId;
    }
}
