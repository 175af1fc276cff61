// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Architecture
{
    // A toposurface; one hosted on another toposurface is a sub-region. Its boundary is the element's boundary loops.
    public class TopographySurface : Element
    {
        internal TopographySurface() { }

        public bool IsSiteSubRegion => HostId != ElementId.InvalidElementId;

        public SiteSubRegion AsSiteSubRegion() => IsSiteSubRegion ? new SiteSubRegion(this) : null;
    }

    public class SiteSubRegion
    {
        private readonly TopographySurface _surface;

        internal SiteSubRegion(TopographySurface surface) { _surface = surface; }

        public IList<CurveLoop> GetBoundary() => _surface.BoundaryLoops.ToList();
    }

    public class BuildingPad : CeilingAndFloor
    {
        internal BuildingPad() { }

        public IList<CurveLoop> GetBoundary() => BoundaryLoops.ToList();
    }
}
