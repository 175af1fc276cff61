/*
 * Finds Revit elements whose given parameter equals a string. GetElementIdsByStringValue calls
 * GetElementsByStringValue, which builds its rule through CreateStringEqualsFilter and may narrow
 * the collector with an exclusion filter.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace CommonUtils
{
    public static class ParameterFilterUtil
    {
        public static ElementParameterFilter CreateStringEqualsFilter(ElementId idParameter, string value)
        {
            ParameterValueProvider pvp = new ParameterValueProvider(idParameter);

            FilterStringRuleEvaluator evaluator = new FilterStringEquals();
            FilterRule rule = new FilterStringRule(pvp, evaluator, value);

            return new ElementParameterFilter(rule);
        }

        // Using FilteredElementCollector, apply a parameter filter

        public static IList<Element> GetElementsByStringValue(Document doc, ElementId idParameter, string value, ExclusionFilter toExclude)
        {

             ElementParameterFilter filter = CreateStringEqualsFilter(idParameter, value);

           // Element types are skipped, so only element instances in the document can match.
           FilteredElementCollector fc = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(filter);

            if (toExclude != null)
            {
                // WherePasses narrows this same collector, so its return value need not be kept; a
                // null toExclude leaves the result unchanged.
                fc.WherePasses(toExclude);
            }

            return fc.ToElements();
        }

        public static List<Autodesk.Revit.DB.ElementId> GetElementIdsByStringValue(Document doc, ElementId idParameter, string value, ExclusionFilter toExclude)
        {

           return GetElementsByStringValue(doc, idParameter, value, toExclude).Select(a => a.Id).ToList();

        }
    }
}
