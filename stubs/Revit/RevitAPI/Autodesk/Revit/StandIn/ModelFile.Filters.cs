// Stands in for Autodesk Revit's model files (.rvt): view filters in the plain XML model. See README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.StandIn
{
    public static partial class ModelFile
    {
        // <Element class="ParameterFilterElement"> holds <Category> (read with the element) and <Rule parameter evaluator value>; the rules together
        // make one ElementParameterFilter inside a LogicalAndFilter, as a filter made in Revit's dialog does.
        private static void ReadFilter(XElement x, ParameterFilterElement filter)
        {
            var rules = x.Elements("Rule").Select(ReadRule).ToList();
            if (rules.Count > 0)
                filter._filter = new LogicalAndFilter(new List<ElementFilter> { new ElementParameterFilter(rules) });
        }

        private static FilterRule ReadRule(XElement r)
        {
            string text = (string)r.Attribute("parameter");
            ElementId parameter = long.TryParse(text, out long n) ? new ElementId(n) : new ElementId((BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), text));
            string evaluator = (string)r.Attribute("evaluator");
            switch (evaluator)
            {
                case "HasValue": return new HasValueFilterRule(parameter);
                case "HasNoValue": return new HasNoValueFilterRule(parameter);
            }
            Type type = typeof(FilterStringRuleEvaluator).Assembly.GetType("Autodesk.Revit.DB.FilterString" + evaluator, true);
            return new FilterStringRule(new ParameterValueProvider(parameter), (FilterStringRuleEvaluator)Activator.CreateInstance(type), (string)r.Attribute("value"));
        }

        private static void WriteFilter(XElement x, ParameterFilterElement filter)
        {
            IEnumerable<ElementFilter> parts = filter._filter is ElementLogicalFilter logical ? logical.GetFilters() : new List<ElementFilter> { filter._filter };
            foreach (ElementParameterFilter part in parts.OfType<ElementParameterFilter>())
                foreach (FilterRule rule in part.GetRules())
                {
                    ElementId id = rule.GetRuleParameter();
                    var r = new XElement("Rule", new XAttribute("parameter", id.IntegerValue < 0 ? ((BuiltInParameter)id.IntegerValue).ToString() : id.ToString()));
                    switch (rule)
                    {
                        case HasValueFilterRule _:
                            r.Add(new XAttribute("evaluator", "HasValue"));
                            break;
                        case HasNoValueFilterRule _:
                            r.Add(new XAttribute("evaluator", "HasNoValue"));
                            break;
                        case FilterStringRule s:
                            r.Add(new XAttribute("evaluator", s.GetEvaluator().GetType().Name.Substring("FilterString".Length)), new XAttribute("value", s.RuleString));
                            break;
                        default:
                            // Rules other than HasValue, HasNoValue and string rules, such as
                            // numeric ones, are not written here, so they are lost when the model
                            // is saved and read again. Revit keeps such rules in a filter.
                            continue;
                    }
                    x.Add(r);
                }
        }
    }
}
