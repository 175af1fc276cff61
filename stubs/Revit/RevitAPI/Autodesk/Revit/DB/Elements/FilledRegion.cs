// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilledRegion : Element
    {
        internal FilledRegion() { }

        public IList<CurveLoop> GetBoundaries() => BoundaryLoops.Select(l => CurveLoop.CreateViaCopy(l)).ToList();
    }
}
