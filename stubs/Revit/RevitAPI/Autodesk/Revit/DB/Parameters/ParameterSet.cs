// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ParameterSet : IEnumerable<Parameter>
    {
        private readonly List<Parameter> _items;

        public ParameterSet() { _items = new List<Parameter>(); }

        internal ParameterSet(IEnumerable<Parameter> items) { _items = items.ToList(); }

        public int Size => _items.Count;

        public bool IsEmpty => _items.Count == 0;

        public bool Contains(Parameter item) => _items.Contains(item);

        public IEnumerator<Parameter> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }
}
