// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ElementSet : IEnumerable
    {
        private readonly List<Element> _items = new List<Element>();

        public bool Insert(Element item)
        {
            if (_items.Contains(item)) return false;
            _items.Add(item);
            return true;
        }

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
