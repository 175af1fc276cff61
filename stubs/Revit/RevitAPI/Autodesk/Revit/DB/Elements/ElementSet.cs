// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ElementSet : IEnumerable
    {
        private readonly List<Element> _items = new List<Element>();

        public int Size => _items.Count;

        public bool IsEmpty => _items.Count == 0;

        public bool Insert(Element item)
        {
            if (_items.Contains(item)) return false;
            _items.Add(item);
            return true;
        }

        public bool Erase(Element item) => _items.Remove(item);

        public bool Contains(Element item) => _items.Contains(item);

        public void Clear() => _items.Clear();

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
