using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.IO;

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

        /// <summary>The system rules.</summary>
        public List<Rule> GetSystemRuleSet(Document doc, List<BuiltInCategory> categories)
        {
            return GetRuleSet(SourceType.TFMSystem);
        }

        /// <summary>The component rules.</summary>
        public List<Rule> GetComponentRuleSet(Document doc, List<BuiltInCategory> categories)
        {
            return GetRuleSet(SourceType.TFMComponentType);
        }

        /// <summary>The component rules.</summary>
        public List<Rule> GetComponentRuleSet(Document doc, List<ElementId> elements)
        {
            return GetRuleSet(SourceType.TFMComponentType);
        }

        /// <summary>
        /// Reads the file on every call; nothing is cached.
        /// </summary>
        private static List<Rule> GetRuleSet(SourceType sourceType)
        {
            string path = CodeTrackerUtils.GetDefaultRulesetPath(sourceType);
            // A missing ruleset file is not an error; callers get a new empty list.
            if (!File.Exists(path))
            {
                return new List<Rule>();
            }
            // A file that exists but fails to deserialize or yields null is an error, and the
            // message is prefixed with the path so the failing ruleset can be identified.
            if (!CodeTrackerUtils.Deserialize<List<Rule>>(path, out string error, out List<Rule> rules) || rules == null)
            {
                throw new InvalidDataException(path + ": " + error);
            }
            return rules;
        }
    }
}
