// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class FilterRule
    {
        internal abstract bool ElementPasses(Element element);

        // The parameter the rule tests (invalid for rules on no parameter).
        public virtual ElementId GetRuleParameter() => ElementId.InvalidElementId;
    }

    public class ParameterValueProvider
    {
        public ParameterValueProvider(ElementId parameter) { Parameter = parameter; }

        public ElementId Parameter { get; set; }

        internal Parameter Find(Element element) => element.AllParameters().FirstOrDefault(p => p.Id == Parameter);
    }

    public abstract class FilterValueRule : FilterRule
    {
        protected FilterValueRule(ParameterValueProvider valueProvider) { ValueProvider = valueProvider; }

        internal ParameterValueProvider ValueProvider { get; }

        public override ElementId GetRuleParameter() => ValueProvider.Parameter;
    }

    public class FilterStringRule : FilterValueRule
    {
        private readonly FilterStringRuleEvaluator _evaluator;

        public FilterStringRule(ParameterValueProvider valueProvider, FilterStringRuleEvaluator evaluator, string ruleString)
            : base(valueProvider)
        {
            _evaluator = evaluator;
            RuleString = ruleString;
        }

        public string RuleString { get; set; }

        public FilterStringRuleEvaluator GetEvaluator() => _evaluator;

        internal override bool ElementPasses(Element element)
        {
            Parameter p = ValueProvider.Find(element);
            if (p == null || p.StorageType != StorageType.String) return false;
            return _evaluator.Evaluate(p.AsString() ?? string.Empty, RuleString ?? string.Empty);
        }
    }

    public class FilterIntegerRule : FilterValueRule
    {
        private readonly FilterNumericRuleEvaluator _evaluator;

        public FilterIntegerRule(ParameterValueProvider valueProvider, FilterNumericRuleEvaluator evaluator, int ruleValue)
            : base(valueProvider)
        {
            _evaluator = evaluator;
            RuleValue = ruleValue;
        }

        public int RuleValue { get; set; }

        public FilterNumericRuleEvaluator GetEvaluator() => _evaluator;

        internal override bool ElementPasses(Element element)
        {
            Parameter p = ValueProvider.Find(element);
            if (p == null || !p.HasValue || p.StorageType != StorageType.Integer) return false;
            return _evaluator.Evaluate(p.AsInteger().CompareTo(RuleValue));
        }
    }

    public class FilterDoubleRule : FilterValueRule
    {
        private readonly FilterNumericRuleEvaluator _evaluator;

        public FilterDoubleRule(ParameterValueProvider valueProvider, FilterNumericRuleEvaluator evaluator, double ruleValue, double epsilon)
            : base(valueProvider)
        {
            _evaluator = evaluator;
            RuleValue = ruleValue;
            Epsilon = epsilon;
        }

        public double RuleValue { get; set; }

        public double Epsilon { get; set; }

        public FilterNumericRuleEvaluator GetEvaluator() => _evaluator;

        internal override bool ElementPasses(Element element)
        {
            Parameter p = ValueProvider.Find(element);
            if (p == null || !p.HasValue || p.StorageType != StorageType.Double) return false;
            double d = p.AsDouble() - RuleValue;
            return _evaluator.Evaluate(Math.Abs(d) <= Epsilon ? 0 : Math.Sign(d));
        }
    }

    public class FilterElementIdRule : FilterValueRule
    {
        private readonly FilterNumericRuleEvaluator _evaluator;

        public FilterElementIdRule(ParameterValueProvider valueProvider, FilterNumericRuleEvaluator evaluator, ElementId ruleValue)
            : base(valueProvider)
        {
            _evaluator = evaluator;
            RuleValue = ruleValue;
        }

        public ElementId RuleValue { get; set; }

        public FilterNumericRuleEvaluator GetEvaluator() => _evaluator;

        internal override bool ElementPasses(Element element)
        {
            Parameter p = ValueProvider.Find(element);
            if (p == null || !p.HasValue || p.StorageType != StorageType.ElementId) return false;
            return _evaluator.Evaluate(p.AsElementId().CompareTo(RuleValue));
        }
    }

    public class HasValueFilterRule : FilterRule
    {
        private readonly ParameterValueProvider _provider;

        public HasValueFilterRule(ElementId parameter) { _provider = new ParameterValueProvider(parameter); }

        public override ElementId GetRuleParameter() => _provider.Parameter;

        internal override bool ElementPasses(Element element)
        {
            Parameter p = _provider.Find(element);
            return p != null && p.HasValue && !(p.StorageType == StorageType.String && p.AsString() == string.Empty);
        }
    }

    public class HasNoValueFilterRule : FilterRule
    {
        private readonly HasValueFilterRule _hasValue;

        public HasNoValueFilterRule(ElementId parameter) { _hasValue = new HasValueFilterRule(parameter); }

        public override ElementId GetRuleParameter() => _hasValue.GetRuleParameter();

        internal override bool ElementPasses(Element element) => !_hasValue.ElementPasses(element);
    }

    public class FilterCategoryRule : FilterRule
    {
        private readonly HashSet<ElementId> _categories;

        public FilterCategoryRule(ICollection<ElementId> categories) { _categories = new HashSet<ElementId>(categories); }

        internal override bool ElementPasses(Element element) => _categories.Contains(element.CategoryId);
    }

    public class SharedParameterApplicableRule : FilterRule
    {
        public SharedParameterApplicableRule(string parameterName) { ParameterName = parameterName; }

        public string ParameterName { get; set; }

        internal override bool ElementPasses(Element element) => element.AllParameters().Any(p => p.IsShared && p.Definition.Name == ParameterName);
    }

    public abstract class FilterStringRuleEvaluator
    {
        internal abstract bool Evaluate(string value, string rule);
    }

    public class FilterStringEquals : FilterStringRuleEvaluator
    {
        internal override bool Evaluate(string value, string rule) => string.Equals(value, rule, StringComparison.OrdinalIgnoreCase);
    }

    public class FilterStringBeginsWith : FilterStringRuleEvaluator
    {
        internal override bool Evaluate(string value, string rule) => value.StartsWith(rule, StringComparison.OrdinalIgnoreCase);
    }

    public class FilterStringContains : FilterStringRuleEvaluator
    {
        internal override bool Evaluate(string value, string rule) => value.IndexOf(rule, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    // Numeric evaluators judge the sign of (value compared with the rule's value).
    public abstract class FilterNumericRuleEvaluator
    {
        internal abstract bool Evaluate(int comparison);
    }

    public class FilterNumericEquals : FilterNumericRuleEvaluator
    {
        internal override bool Evaluate(int comparison) => comparison == 0;
    }
}
