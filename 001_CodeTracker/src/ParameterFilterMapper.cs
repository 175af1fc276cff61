/*
 * Rebuilds the logical filter of a ParameterFilterElement so that its rules point at parameters of
 * a target document. TryConvertFilter walks the top-level AND/OR filter, and
 * TryConvertNestedFilters recurses through nested logical filters. TryConvertRules maps each
 * rule's parameter: negative ids (built-in parameters) keep the rule as is, and shared parameters
 * are found in the target by GUID. TryCreateRule then rebuilds the rule against the new id. Any
 * parameter or rule that cannot be mapped makes the whole conversion return false.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

internal class ParameterFilterMapper
{
    private Document sourceDocument;
    private Document targetDocument;

    private Document SourceDocument { get => sourceDocument; set => sourceDocument = value; }
    private Document TargetDocument { get => targetDocument; set => targetDocument = value; }

    public ParameterFilterMapper(Document sourceDoc, Document targetDoc)
    {
        SourceDocument = sourceDoc;
        TargetDocument = targetDoc;
    }

    /// <summary>
    /// Returns true with a null result when the element has no filter. Returns false when its
    /// filter is a single non-logical filter.
    /// </summary>
    public bool TryConvertFilter(ParameterFilterElement filterElement, out ElementLogicalFilter logicalFilter)
    {
        logicalFilter = null;
        if (filterElement == null)
        {
            return false;
        }
        ElementFilter elementFilter = filterElement.GetElementFilter();
        ElementLogicalFilter sourceFilter = elementFilter as ElementLogicalFilter;
        if (sourceFilter == null)
        {
            return elementFilter == null;
        }
        IList<ElementFilter> sourceFilters = sourceFilter.GetFilters();
        List<ElementFilter> convertedFilters = new List<ElementFilter>();
        // Only parameter filters and logical filters are copied; any other child kind is left out
        // of the result without failing.
        for (int i = 0; i < sourceFilters.Count; i++)
        {
            if (sourceFilters[i] is ElementParameterFilter parameterFilter)
            {
                List<FilterRule> rules;
                if (!TryConvertRules(SourceDocument, parameterFilter, out rules))
                {
                    return false;
                }
                convertedFilters.Add(new ElementParameterFilter(rules));
            }
            else if (sourceFilters[i] is ElementLogicalFilter nestedFilter)
            {
                List<ElementFilter> nestedFilters;
                if (!TryConvertNestedFilters(SourceDocument, nestedFilter, out nestedFilters))
                {
                    return false;
                }
                ElementLogicalFilter convertedNested;
                // At this level a nested logical filter that is neither AND nor OR fails the whole
                // conversion.
                if (nestedFilter is LogicalAndFilter)
                {
                    convertedNested = new LogicalAndFilter(nestedFilters);
                }
                else if (nestedFilter is LogicalOrFilter)
                {
                    convertedNested = new LogicalOrFilter(nestedFilters);
                }
                else
                {
                    return false;
                }
                convertedFilters.Add(convertedNested);
            }
        }
        // The result keeps the source's kind. For example, A AND (B OR C) becomes a new
        // LogicalAndFilter of [A', LogicalOrFilter(B', C')].
        if (elementFilter is LogicalAndFilter)
        {
            logicalFilter = new LogicalAndFilter(convertedFilters);
        }
        else if (sourceFilter is LogicalOrFilter)
        {
            logicalFilter = new LogicalOrFilter(convertedFilters);
        }
        return true;
    }

    /// <summary>
    /// Recurses once per nesting level. Unlike the top level, a nested logical filter that is
    /// neither AND nor OR is skipped here rather than failing.
    /// </summary>
    private bool TryConvertNestedFilters(Document doc, ElementLogicalFilter logicalFilter, out List<ElementFilter> filters)
    {
        filters = new List<ElementFilter>();
        IList<ElementFilter> sourceFilters = logicalFilter.GetFilters();
        for (int i = 0; i < sourceFilters.Count; i++)
        {
            if (sourceFilters[i] is ElementParameterFilter parameterFilter)
            {
                List<FilterRule> rules;
                if (!TryConvertRules(doc, parameterFilter, out rules))
                {
                    return false;
                }
                filters.Add(new ElementParameterFilter(rules));
            }
            else if (sourceFilters[i] is ElementLogicalFilter nestedFilter)
            {
                List<ElementFilter> nestedFilters;
                if (!TryConvertNestedFilters(doc, nestedFilter, out nestedFilters))
                {
                    return false;
                }
                if (nestedFilter is LogicalAndFilter)
                {
                    filters.Add(new LogicalAndFilter(nestedFilters));
                }
                else if (nestedFilter is LogicalOrFilter)
                {
                    filters.Add(new LogicalOrFilter(nestedFilters));
                }
            }
        }
        return true;
    }

    /// <summary>
    /// doc is the source document, used to resolve each rule's parameter before it is mapped into
    /// TargetDocument.
    /// </summary>
    private bool TryConvertRules(Document doc, ElementParameterFilter parameterFilter, out List<FilterRule> rules)
    {
        rules = new List<FilterRule>();
        IList<FilterRule> sourceRules = parameterFilter.GetRules();
        if (sourceRules == null)
        {
            return false;
        }
        foreach (FilterRule rule in sourceRules)
        {
            ElementId parameterId = rule.GetRuleParameter();
            ParameterElement parameterElement = doc.GetElement(parameterId) as ParameterElement;
            // Negative ids are built-in parameters, which exist in every document, so the rule
            // object is reused unchanged.
            if (parameterId.IntegerValue < 0)
            {
                rules.Add(rule);
                continue;
            }
            // Non-shared parameters cannot be matched across documents, so they fail the
            // conversion.
            SharedParameterElement sharedParameter = parameterElement as SharedParameterElement;
            if (sharedParameter == null)
            {
                return false;
            }
            // A shared parameter keeps its GUID across documents, so the GUID finds the matching
            // element in the target.
            SharedParameterElement targetParameter = SharedParameterElement.Lookup(TargetDocument, sharedParameter.GuidValue);
            if (targetParameter == null)
            {
                return false;
            }
            List<FilterRule> convertedRules;
            if (!TryCreateRule(targetParameter.Id, rule, out convertedRules))
            {
                return false;
            }
            rules.AddRange(convertedRules);
        }
        return true;
    }

    /// <summary>
    /// Rebuilds double, string, integer and element-id rules with the new parameter id, copying the
    /// evaluator and value; double rules also keep their epsilon. Any other rule type returns
    /// false. The list only ever holds one rule.
    /// </summary>
    private bool TryCreateRule(ElementId parameterId, FilterRule rule, out List<FilterRule> rules)
    {
        rules = new List<FilterRule>();
        if (rule is FilterDoubleRule doubleRule)
        {
            ParameterValueProvider provider = new ParameterValueProvider(parameterId);
            rules.Add(new FilterDoubleRule(provider, doubleRule.GetEvaluator(), doubleRule.RuleValue, doubleRule.Epsilon));
        }
        else if (rule is FilterStringRule stringRule)
        {
            ParameterValueProvider provider = new ParameterValueProvider(parameterId);
            rules.Add(new FilterStringRule(provider, stringRule.GetEvaluator(), stringRule.RuleString));
        }
        else if (rule is FilterIntegerRule integerRule)
        {
            ParameterValueProvider provider = new ParameterValueProvider(parameterId);
            rules.Add(new FilterIntegerRule(provider, integerRule.GetEvaluator(), integerRule.RuleValue));
        }
        else if (rule is FilterElementIdRule elementIdRule)
        {
            ParameterValueProvider provider = new ParameterValueProvider(parameterId);
            rules.Add(new FilterElementIdRule(provider, elementIdRule.GetEvaluator(), elementIdRule.RuleValue));
        }
        else
        {
            return false;
        }
        return true;
    }
}
