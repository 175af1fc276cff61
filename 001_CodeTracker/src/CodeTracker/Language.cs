using System.Collections.Generic;

namespace CodeTracker
{
    /// <summary>
    /// Labels and messages of the commands, read from the embedded data file Resources/Language.txt (one line per id: id TAB text).
    /// </summary>
    public static class Language
    {
        private static Dictionary<int, string> labels;

        private static string Lookup(int id)
        {
            if (labels == null)
            {
                labels = ResourceStrings.ReadTable("CodeTracker.Resources.Language.txt");
            }
            return labels.TryGetValue(id, out string text) ? text : string.Empty;
        }

        public static string GetFunctionLabel(int id) => Lookup(id);

        public static string GetGeneralLabel(int id) => Lookup(id);

        public static string GetTransactionLabel(int id) => Lookup(id);

        public static string GetCommonMessage(int id) => Lookup(id);
    }
}
