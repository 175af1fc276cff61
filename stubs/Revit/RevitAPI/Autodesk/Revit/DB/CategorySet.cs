// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CategorySet : IEnumerable
    {
        private readonly List<Category> _items = new List<Category>();

        public bool Insert(Category item)
        {
            if (Contains(item)) return false;
            _items.Add(item);
            return true;
        }

        public bool Contains(Category item) => _items.Any(c => c.Id == item.Id);

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
