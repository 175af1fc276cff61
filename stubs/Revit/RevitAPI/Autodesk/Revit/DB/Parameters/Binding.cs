// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class Binding
    {
    }

    public abstract class ElementBinding : Binding
    {
        protected ElementBinding(CategorySet categories) { Categories = categories; }

        public CategorySet Categories { get; set; }
    }

    public class InstanceBinding : ElementBinding
    {
        public InstanceBinding(CategorySet categories) : base(categories) { }
    }

    public class TypeBinding : ElementBinding
    {
        public TypeBinding(CategorySet categories) : base(categories) { }
    }

    // The document's parameter bindings. A shared (external) definition inserted here becomes a SharedParameterElement
    // of the document, and the map keeps that element's internal definition as its key.
    public class BindingMap : System.Collections.IEnumerable
    {
        private readonly Document _document;
        internal readonly List<KeyValuePair<Definition, Binding>> Entries = new List<KeyValuePair<Definition, Binding>>();

        internal BindingMap(Document document) { _document = document; }

        private int IndexOf(Definition key)
        {
            if (key is ExternalDefinition ext)
                return Entries.FindIndex(e => ((InternalDefinition)e.Key).Guid == ext.GUID);
            var id = (InternalDefinition)key;
            return Entries.FindIndex(e => e.Key == key || (id.Guid.HasValue && ((InternalDefinition)e.Key).Guid == id.Guid)
                || (!id.Guid.HasValue && id.Id != ElementId.InvalidElementId && ((InternalDefinition)e.Key).Id == id.Id));
        }

        public bool Contains(Definition key) => IndexOf(key) >= 0;

        public Binding this[Definition key]
        {
            get
            {
                int i = IndexOf(key);
                return i < 0 ? null : Entries[i].Value;
            }
        }

        public bool Insert(Definition key, Binding item) => Insert(key, item, BuiltInParameterGroup.INVALID);

        public bool Insert(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
        {
            _document.EnsureModifiable();
            if (Contains(key)) return false;
            InternalDefinition definition = ToInternal(key);
            definition.ParameterGroup = parameterGroup;
            Entries.Add(new KeyValuePair<Definition, Binding>(definition, item));
            return true;
        }

        public bool ReInsert(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
        {
            _document.EnsureModifiable();
            int i = IndexOf(key);
            if (i < 0) return Insert(key, item, parameterGroup);
            Entries[i] = new KeyValuePair<Definition, Binding>(Entries[i].Key, item);
            return true;
        }

        public DefinitionBindingMapIterator ForwardIterator() => new DefinitionBindingMapIterator(Entries.ToList());

        public System.Collections.IEnumerator GetEnumerator() => Entries.Select(e => e.Value).GetEnumerator();

        private InternalDefinition ToInternal(Definition key)
        {
            if (key is InternalDefinition internalDefinition) return internalDefinition;
            var ext = (ExternalDefinition)key;
            SharedParameterElement element = SharedParameterElement.Lookup(_document, ext.GUID)
                ?? SharedParameterElement.Create(_document, ext);
            return element.GetDefinition();
        }
    }

    public class DefinitionBindingMapIterator
    {
        private readonly List<KeyValuePair<Definition, Binding>> _entries;
        private int _index = -1;

        internal DefinitionBindingMapIterator(List<KeyValuePair<Definition, Binding>> entries) { _entries = entries; }

        public bool MoveNext() => ++_index < _entries.Count;

        public Definition Key => _entries[_index].Key;

        public object Current => _entries[_index].Value;
    }
}
