/*
 * Preserves a shared text parameter's values across an operation that may clear them. CacheValues
 * records each valued parameter, with its string, on elements in the given categories to which the
 * parameter applies. ReInsertValues writes those strings back and empties the cache. CacheValues
 * must run first, because the dictionary stays null until it does. Non-text definitions get an
 * empty cache, so ReInsertValues then writes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace CommonUtils
{
    public class StringParameterValueCache
    {
        private readonly Document _document;
        private readonly Definition _parameterDefinition;
        private readonly CategorySet _categories;
        private readonly System.Guid _sharedParameterGuid;
        /// <summary>
        /// Keys are the Parameter objects fetched at cache time, and writes go back through those
        /// same objects.
        /// </summary>
        private Dictionary<Parameter, string> _cachedValues;

        public StringParameterValueCache(Document document, System.Guid sharedParameterGuid, Definition parameterDefinition, CategorySet categories)
        {
            _document = document;
            _parameterDefinition = parameterDefinition;
            _categories = categories;
            _sharedParameterGuid = sharedParameterGuid;
        }

        public void CacheValues()
        {
            if (_parameterDefinition.GetDataType() != SpecTypeId.String.Text)
            {
                _cachedValues = new Dictionary<Parameter, string>();
                return;
            }

            var filter = GetElementFilter();

            var cachedValues = new FilteredElementCollector(_document)
                    .WherePasses(filter)
                    .Select(GetExistingParameter)
                    .Where(parameter => parameter.HasValue)
                    .ToDictionary(parameter => parameter, parameter => parameter.AsString());

            _cachedValues = cachedValues;
        }

        /// <summary>
        /// Set results are ignored; clearing means a second call writes nothing.
        /// </summary>
        public void ReInsertValues()
        {
            foreach (var kvp in _cachedValues)
            {
                kvp.Key.Set(kvp.Value);
            }

            _cachedValues.Clear();
        }

        private ElementFilter GetElementFilter()
        {
            // The AND requires both membership in one of the categories and applicability of the
            // shared parameter named by the definition.
            ElementParameterFilter categoryFilter = new ElementParameterFilter(new FilterCategoryRule(_categories.Cast<Category>().Select(cat => cat.Id).ToList()));
            ElementParameterFilter parameterFilter = new ElementParameterFilter(new SharedParameterApplicableRule(_parameterDefinition.Name));

            return new LogicalAndFilter(categoryFilter, parameterFilter);
        }

        private Parameter GetExistingParameter(Element element)
        {
            // The lookup uses the GUID rather than the name, so same-named parameters are not
            // confused.
            return element.get_Parameter(_sharedParameterGuid);
        }
    }
}
