using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CodeTracker
{
    /// <summary>
    /// The rulesets for systems and components: XML files (a list of Rule) in the default ruleset folder
    /// (My Documents\AppFolder\RevitBuildVersion, file names from the settings TFMRulesetPath and STCRulesetPath).
    /// </summary>
    public class RuleSetStorageEx
    {
        public RuleSetStorageEx(Document doc)
        {
            Document = doc;
        }

        public Document Document { get; }

        /// <summary>The system rules that apply to the categories.</summary>
        public List<Rule> GetSystemRuleSet(Document doc, List<BuiltInCategory> categories)
        {
            return GetRuleSet(SourceType.TFMSystem, categories.Select(c => (int)c));
        }

        /// <summary>The component rules that apply to the categories.</summary>
        public List<Rule> GetComponentRuleSet(Document doc, List<BuiltInCategory> categories)
        {
            return GetRuleSet(SourceType.TFMComponentType, categories.Select(c => (int)c));
        }

        /// <summary>The component rules that apply to the categories of the elements.</summary>
        public List<Rule> GetComponentRuleSet(Document doc, List<ElementId> elements)
        {
            var categories = elements.Select(id => doc.GetElement(id)?.Category)
                .Where(c => c != null).Select(c => c.Id.IntegerValue).Distinct();
            return GetRuleSet(SourceType.TFMComponentType, categories);
        }

        private static List<Rule> GetRuleSet(SourceType sourceType, IEnumerable<int> categories)
        {
            string path = CodeTrackerUtils.GetDefaultRulesetPath(sourceType);
            if (!File.Exists(path))
            {
                return new List<Rule>();
            }
            if (!CodeTrackerUtils.Deserialize<List<Rule>>(path, out string _, out List<Rule> rules) || rules == null)
            {
                return new List<Rule>();
            }
            var wanted = categories.ToList();
            return rules.Where(r => r.Categories.Count == 0 || r.Categories.Any(wanted.Contains)).ToList();
        }
    }
}
