// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.Architecture
{
    // A railing and its host (stairs, ramp, floor: the model file's host).
    public class Railing : Element
    {
        internal Railing() { }

        public bool HasHost => base.HostId != ElementId.InvalidElementId;

        public new ElementId HostId => base.HostId;
    }

    // A top rail or hand rail: the railing it belongs to is its host.
    public class ContinuousRail : Element
    {
        protected internal ContinuousRail() { }

        public ElementId HostRailingId => HostId;
    }

    public class TopRail : ContinuousRail
    {
        internal TopRail() { }
    }

    public class HandRail : ContinuousRail
    {
        internal HandRail() { }
    }
}
