using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CodeTracker
{
    /// <summary>
    /// One rule of a ruleset: when the text of an element matches the values, the element gets the Classification.
    /// The text is the value of the parameter named by Source, else of the code property named by Property,
    /// else the family and type name.
    /// Operator: OR = any value matches, AND = all values match, NOT = no value matches, RGX = the values are regular expressions.
    /// </summary>
    public class Rule
    {
        /// <summary>The code the rule gives.</summary>
        public string Classification { get; set; }

        /// <summary>The code property of the element whose value is tested (when no Source is set).</summary>
        public PropertyId? Property { get; set; }

        public Operator Operator { get; set; }

        public CompareType CompareType { get; set; } = CompareType.Contains;

        /// <summary>The texts compared with the element's text.</summary>
        public List<string> Values { get; set; } = new List<string>();

        /// <summary>The parameter whose value is tested.</summary>
        public ParameterData Source { get; set; }

        /// <summary>The classification of the first rule that matches the element.</summary>
        public static bool Evaluate(List<Rule> rules, CodeStructure item, out string classification)
        {
            classification = string.Empty;
            if (rules == null || item?.Element == null)
            {
                return false;
            }
            foreach (Rule rule in rules)
            {
                string text;
                if (rule.Source == null || rule.Source.NotSet)
                {
                    text = rule.GetPropertyText(item);
                }
                else if (!CodeTrackerUtils.GetParameterDataValue(item, rule.Source, out text))
                {
                    continue;
                }
                if (rule.Matches(text))
                {
                    classification = rule.Classification;
                    return true;
                }
            }
            return false;
        }

        /// <summary>The classification of the first rule that matches the text (e.g. a material name).</summary>
        public static bool Evaluate(List<Rule> rules, string text, out string classification)
        {
            classification = string.Empty;
            if (rules == null)
            {
                return false;
            }
            foreach (Rule rule in rules)
            {
                if (rule.Matches(text))
                {
                    classification = rule.Classification;
                    return true;
                }
            }
            return false;
        }

        private string GetPropertyText(CodeStructure item)
        {
            switch (Property)
            {
                case PropertyId.RefPriSysClass: return item.RefPriSysClass;
                case PropertyId.RefPriSysNo1: return item.RefPriSysNo1;
                case PropertyId.RefPriSysNo2: return item.RefPriSysNo2;
                case PropertyId.RefPriSysComp: return item.RefPriSysComp;
                case PropertyId.RefCompOccNo: return item.RefCompOccNo;
                case PropertyId.RefCompClass: return item.RefCompClass;
                case PropertyId.RefCompTypeNo1: return item.RefCompTypeNo1;
                case PropertyId.RefCompTypeNo2: return item.RefCompTypeNo2;
                default: return item.FamilyAndType;
            }
        }

        private bool Matches(string text)
        {
            if (string.IsNullOrEmpty(text) || Values.Count == 0)
            {
                return false;
            }
            switch (Operator)
            {
                case Operator.AND:
                    return Values.All(v => Compare(text, v));
                case Operator.NOT:
                    return !Values.Any(v => Compare(text, v));
                case Operator.RGX:
                    return Values.Any(v => Regex.IsMatch(text, v, RegexOptions.IgnoreCase));
                default:
                    return Values.Any(v => Compare(text, v));
            }
        }

        private bool Compare(string text, string value)
        {
            text = text.ToUpper();
            value = (value ?? string.Empty).ToUpper();
            switch (CompareType)
            {
                case CompareType.Equals:
                    return text == value;
                case CompareType.IsNotEqual:
                    return text != value;
                case CompareType.BeginsWith:
                    return text.StartsWith(value, StringComparison.Ordinal);
                case CompareType.EndsWith:
                    return text.EndsWith(value, StringComparison.Ordinal);
                case CompareType.None:
                    return false;
                default:
                    return text.Contains(value);
            }
        }
    }
}
