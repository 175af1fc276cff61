// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.DB
{
    // The in-memory model: elements by ElementId, its categories, parameter bindings and the transaction in force.
    public class Document
    {
        private readonly SortedDictionary<ElementId, Element> _elements = new SortedDictionary<ElementId, Element>();
        private readonly Dictionary<ElementId, Category> _categories = new Dictionary<ElementId, Category>();
        private int _nextId = 100000;
        internal Transaction OpenTransaction;
        internal readonly Stack<SubTransaction> OpenSubTransactions = new Stack<SubTransaction>();
        private readonly WorksetTable _worksets = new WorksetTable();
        internal string UniqueIdPrefix = Guid.NewGuid().ToString();

        internal Document(Application application)
        {
            Application = application;
            ParameterBindings = new BindingMap(this);
            Create = new Autodesk.Revit.Creation.Document(this);
            application?.Documents.Insert(this);
        }

        public Application Application { get; }

        public Autodesk.Revit.Creation.Document Create { get; }

        /// <summary>
        /// Settable in this stub, unlike Revit, where Document.Title is read-only.
        /// </summary>
        public string Title { get; set; } = string.Empty;

        public string PathName { get; internal set; } = string.Empty;

        private View _activeView;

        // The view the model file names first among its 3D views, else its first view.
        public View ActiveView
        {
            get => _activeView ?? (_activeView = new FilteredElementCollector(this).OfClass(typeof(View3D)).Cast<View>().FirstOrDefault()
                ?? new FilteredElementCollector(this).OfClass(typeof(View)).Cast<View>().FirstOrDefault());
        }

        public bool IsFamilyDocument { get; internal set; }

        public bool IsWorkshared { get; internal set; }

        public bool IsModifiable => OpenTransaction != null;

        public bool IsModified { get; internal set; }

        public BindingMap ParameterBindings { get; }

        public ProjectInfo ProjectInformation => _elements.Values.OfType<ProjectInfo>().FirstOrDefault();

        public Element GetElement(ElementId id)
        {
            if (id == null) return null;
            return _elements.TryGetValue(id, out var e) ? e : null;
        }

        public Element GetElement(string uniqueId) => _elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);

        public Element GetElement(Reference reference) => reference == null ? null : GetElement(reference.ElementId);

        public ICollection<ElementId> Delete(ElementId elementId)
        {
            EnsureModifiable();
            var deleted = new List<ElementId>();
            DeleteWithDependents(elementId, deleted);
            return deleted;
        }

        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            EnsureModifiable();
            var deleted = new List<ElementId>();
            foreach (ElementId id in elementIds.ToList())
                DeleteWithDependents(id, deleted);
            return deleted;
        }

        private void DeleteWithDependents(ElementId id, List<ElementId> deleted)
        {
            if (!_elements.TryGetValue(id, out var element)) return;
            _elements.Remove(id);
            element.Document = null;
            deleted.Add(id);
            foreach (Element dependent in _elements.Values.Where(e => e.HostId == id || e.TypeId == id).ToList())
                DeleteWithDependents(dependent.Id, deleted);
            // A deleted parameter takes its binding and its values with it.
            if (element is ParameterElement)
            {
                ParameterBindings.Entries.RemoveAll(b => (b.Key as InternalDefinition)?.Id == id);
                foreach (Element e in _elements.Values)
                    e.OwnParameters.RemoveAll(p => (p.Definition as InternalDefinition)?.Id == id);
            }
            IsModified = true;
        }

        public WorksetTable GetWorksetTable() => _worksets;

        /// <summary>
        /// Gives a new default Units on each call, whatever the document holds, where Revit returns
        /// the units set in the document.
        /// </summary>
        public Units GetUnits() => new Units();

        // The in-memory model has nothing to regenerate.
        public void Regenerate() { }

        // An element's workset is the number its Workset parameter holds.
        public WorksetId GetWorksetId(ElementId id)
        {
            Parameter p = GetElement(id)?.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM);
            return p == null ? WorksetId.InvalidWorksetId : new WorksetId(p.AsInteger());
        }

        public bool Save()
        {
            Autodesk.Revit.StandIn.ModelFile.Save(this, PathName);
            return true;
        }

        public void SaveAs(string filepath)
        {
            Autodesk.Revit.StandIn.ModelFile.Save(this, filepath);
        }

        // The stand-in's own model operations (no Revit member).
        internal IEnumerable<Element> AllElements() => _elements.Values;

        internal T AddElement<T>(T element, ElementId id = null) where T : Element
        {
            if (id == null || id == ElementId.InvalidElementId) id = new ElementId(_nextId);
            if (_elements.ContainsKey(id)) throw new Autodesk.Revit.Exceptions.ArgumentException("The element id " + id + " is in use.");
            element.Id = id;
            element.Document = this;
            _elements.Add(id, element);
            if (id.Value >= _nextId) _nextId = (int)id.Value + 1;
            IsModified = true;
            return element;
        }

        internal void EnsureModifiable()
        {
            if (!IsModifiable) throw new Autodesk.Revit.Exceptions.ModificationOutsideTransactionException();
            IsModified = true;
        }

        internal Category GetCategory(ElementId id)
        {
            if (id == null || id == ElementId.InvalidElementId) return null;
            if (!_categories.TryGetValue(id, out var category))
            {
                if (!Enum.IsDefined(typeof(BuiltInCategory), id.IntegerValue)) return null;
                category = new Category((BuiltInCategory)id.IntegerValue);
                _categories.Add(id, category);
            }
            return category;
        }

        // Gives an element the parameters that the document's bindings bind to its category.
        internal void ApplyBindings(Element element)
        {
            if (element.CategoryId == ElementId.InvalidElementId) return;
            bool isType = element is ElementType;
            foreach (var pair in ParameterBindings.Entries)
            {
                var binding = pair.Value as ElementBinding;
                if (binding == null || (binding is TypeBinding) != isType) continue;
                if (!binding.Categories.Cast<Category>().Any(c => c.Id == element.CategoryId)) continue;
                var definition = (InternalDefinition)pair.Key;
                if (element.OwnParameters.Any(p => p.Definition == definition
                    || (definition.Guid.HasValue && ((InternalDefinition)p.Definition).Guid == definition.Guid)
                    || (!definition.Guid.HasValue && p.Definition.Name == definition.Name))) continue;
                element.AddParameter(definition, SpecTypeId.StorageOf(definition.GetDataType()), null);
            }
        }
    }
}
