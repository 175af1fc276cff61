// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    // A sketch: its profile is the element's boundary loops.
    public class Sketch : Element
    {
        internal Sketch() { }

        public CurveArrArray Profile => new CurveArrArray(BoundaryLoops.Select(l => new CurveArray(l.ToList())));
    }

    public class CurveArray : IEnumerable
    {
        private readonly List<Curve> _curves;

        internal CurveArray(IEnumerable<Curve> curves) { _curves = curves.ToList(); }

        public int Size => _curves.Count;

        public Curve this[int index] => _curves[index];

        public IEnumerator GetEnumerator() => _curves.GetEnumerator();
    }

    public class CurveArrArray : IEnumerable
    {
        private readonly List<CurveArray> _arrays;

        /// <summary>
        /// Unlike Revit's CurveArrArray, which also has Size and an indexer, this one can only be
        /// enumerated.
        /// </summary>
        internal CurveArrArray(IEnumerable<CurveArray> arrays) { _arrays = arrays.ToList(); }

        public IEnumerator GetEnumerator() => _arrays.GetEnumerator();
    }
}
