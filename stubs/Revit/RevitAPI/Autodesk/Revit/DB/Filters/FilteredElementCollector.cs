// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    // Collects the document's elements (in id order) that pass every filter applied.
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document _document;
        private readonly List<ElementFilter> _filters = new List<ElementFilter>();
        private readonly ICollection<ElementId> _ids;

        public FilteredElementCollector(Document document)
        {
            _document = document;
        }

        public FilteredElementCollector(Document document, ElementId viewId) : this(document)
        {
            // Every element of the model is visible in every view of the stand-in; the view itself is not collected.
            _filters.Add(new ExclusionFilter(new List<ElementId> { viewId }));
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds) : this(document)
        {
            _ids = elementIds;
        }

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            _filters.Add(filter);
            return this;
        }

        public FilteredElementCollector OfClass(Type type) => WherePasses(new ElementClassFilter(type));

        public FilteredElementCollector OfCategory(BuiltInCategory category) => WherePasses(new ElementCategoryFilter(category));

        public FilteredElementCollector OfCategoryId(ElementId categoryId) => WherePasses(new ElementCategoryFilter(categoryId));

        public FilteredElementCollector WhereElementIsElementType() => WherePasses(new ElementIsElementTypeFilter());

        public FilteredElementCollector WhereElementIsNotElementType() => WherePasses(new ElementIsElementTypeFilter(true));

        private IEnumerable<Element> Elements()
        {
            if (_filters.Count == 0 && _ids == null)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The collector does not have a filter applied. Extraction or iteration of elements is not permitted without a filter.");
            IEnumerable<Element> source = _ids == null ? _document.AllElements().ToList() : _ids.Select(_document.GetElement).Where(e => e != null).ToList();
            return source.Where(e => _filters.All(f => f.PassesElement(e)));
        }

        public IList<Element> ToElements() => Elements().ToList();

        public ICollection<ElementId> ToElementIds() => Elements().Select(e => e.Id).ToList();

        public Element FirstElement() => Elements().FirstOrDefault();

        public FilteredElementIterator GetElementIterator() => new FilteredElementIterator(Elements().ToList());

        public IEnumerator<Element> GetEnumerator() => Elements().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FilteredElementIterator : IEnumerator<Element>
    {
        private readonly List<Element> _items;
        private int _index = -1;

        internal FilteredElementIterator(List<Element> items) { _items = items; }

        public Element Current => _items[_index];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++_index < _items.Count;
        public void Reset() => _index = -1;
        public void Dispose() { }
    }
}
