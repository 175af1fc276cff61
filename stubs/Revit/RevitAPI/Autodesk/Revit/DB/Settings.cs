// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Settings
    {
        internal Settings(Document document)
        {
            Categories = new Categories(document);
        }

        public Categories Categories { get; }
    }

    public class Categories : IEnumerable
    {
        private readonly Document _document;

        internal Categories(Document document) { _document = document; }

        public int Size => _document.KnownCategories().Count();

        public bool IsEmpty => Size == 0;

        public Category get_Item(BuiltInCategory category) => _document.GetCategory(new ElementId(category));

        public Category get_Item(string name) => _document.KnownCategories().FirstOrDefault(c => c.Name == name);

        public bool Contains(string name) => get_Item(name) != null;

        public IEnumerator GetEnumerator() => _document.KnownCategories().GetEnumerator();
    }
}
