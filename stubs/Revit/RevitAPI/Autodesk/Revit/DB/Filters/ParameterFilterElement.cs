// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class FilterElement : Element
    {
        protected internal FilterElement() { }

        public static bool IsNameUnique(Document aDocument, string name) =>
            !aDocument.AllElements().OfType<FilterElement>().Any(f => f.Name == name);
    }

    // A view filter: the categories it applies to and the rules (an element filter) the elements must pass.
    public class ParameterFilterElement : FilterElement
    {
        internal List<ElementId> _categories = new List<ElementId>();
        internal ElementFilter _filter;

        internal ParameterFilterElement() { }

        public static ParameterFilterElement Create(Document document, string name, ICollection<ElementId> categories)
        {
            document.EnsureModifiable();
            if (!IsNameUnique(document, name)) throw new Autodesk.Revit.Exceptions.ArgumentException("The name is already in use.");
            var filter = document.AddElement(new ParameterFilterElement());
            filter.SetNameInternal(name);
            filter._categories = categories.ToList();
            return filter;
        }

        public ICollection<ElementId> GetCategories() => _categories.ToList();

        public ElementFilter GetElementFilter() => _filter;

        public bool SetElementFilter(ElementFilter elementFilter)
        {
            Document.EnsureModifiable();
            _filter = elementFilter;
            return true;
        }
    }

    public static class ParameterFilterUtilities
    {
        // The model categories can take filters.
        public static ICollection<ElementId> GetAllFilterableCategories() =>
            System.Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>()
                .Where(c => c != BuiltInCategory.INVALID && BuiltInCategoryInfo.TypeOf(c) == CategoryType.Model)
                .Select(c => new ElementId(c)).ToList();

        public static ICollection<ElementId> RemoveUnfilterableCategories(ICollection<ElementId> categories)
        {
            var filterable = new HashSet<ElementId>(GetAllFilterableCategories());
            return categories.Where(filterable.Contains).ToList();
        }

        // The parameters a filter can test on every one of the categories: those the model's elements of each category carry
        // (built-in ones from the model file, project and shared ones through their bindings).
        public static ICollection<ElementId> GetFilterableParametersInCommon(Document aDoc, ICollection<ElementId> categories)
        {
            HashSet<ElementId> common = null;
            foreach (ElementId category in categories)
            {
                var ids = new HashSet<ElementId>(aDoc.AllElements().Where(e => e.CategoryId == category && !(e is ElementType))
                    .SelectMany(e => e.AllParameters()).Select(p => p.Id));
                if (common == null) common = ids;
                else common.IntersectWith(ids);
            }
            return common?.ToList() ?? new List<ElementId>();
        }

        // The parameters of the list that some of the categories do not have: a project or shared parameter is applicable
        // to the categories its binding names; built-in parameters to every category.
        public static IList<ElementId> GetInapplicableParameters(Document document, ICollection<ElementId> categories, IList<ElementId> parameters)
        {
            var result = new List<ElementId>();
            foreach (ElementId parameterId in parameters)
            {
                if (parameterId.IntegerValue < 0) continue;
                var parameterElement = document.GetElement(parameterId) as ParameterElement;
                var binding = parameterElement == null ? null : document.ParameterBindings[parameterElement.GetDefinition()] as ElementBinding;
                var bound = binding?.Categories == null
                    ? new HashSet<ElementId>()
                    : new HashSet<ElementId>(binding.Categories.Cast<Category>().Select(c => c.Id));
                if (categories.Any(c => !bound.Contains(c))) result.Add(parameterId);
            }
            return result;
        }
    }
}
