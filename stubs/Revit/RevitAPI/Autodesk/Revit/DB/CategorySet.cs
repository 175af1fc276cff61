// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CategorySet : IEnumerable
    {
        private readonly List<Category> _items = new List<Category>();

        public int Size => _items.Count;

        public bool IsEmpty => _items.Count == 0;

        public bool Insert(Category item)
        {
            if (Contains(item)) return false;
            _items.Add(item);
            return true;
        }

        public bool Erase(Category item) => _items.RemoveAll(c => c.Id == item.Id) > 0;

        public bool Contains(Category item) => _items.Any(c => c.Id == item.Id);

        public void Clear() => _items.Clear();

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class CategoryNameMap : IEnumerable
    {
        private readonly Dictionary<string, Category> _items = new Dictionary<string, Category>();

        public int Size => _items.Count;

        public bool IsEmpty => _items.Count == 0;

        public bool Contains(string key) => _items.ContainsKey(key);

        public Category get_Item(string key) => _items.TryGetValue(key, out var c) ? c : null;

        public IEnumerator GetEnumerator() => _items.Values.GetEnumerator();
    }
}
