// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.Architecture
{
    public class Stairs : Element
    {
        internal Stairs() { }
    }

    // A run or landing of stairs: the stairs are its host.
    public class StairsRun : Element
    {
        internal StairsRun() { }

        public Stairs GetStairs() => Document.GetElement(HostId) as Stairs;
    }

    public class StairsLanding : Element
    {
        internal StairsLanding() { }

        public Stairs GetStairs() => Document.GetElement(HostId) as Stairs;
    }
}
