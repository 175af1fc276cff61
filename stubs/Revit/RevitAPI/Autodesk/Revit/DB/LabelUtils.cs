// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB
{
    public static class LabelUtils
    {
        // The label is made from the member's name: OST_StructuralColumns → "Structural Columns".
        public static string GetLabelFor(BuiltInCategory builtInCategory)
        {
            string name = builtInCategory.ToString();
            if (name.StartsWith("OST_")) name = name.Substring(4);
            return Regex.Replace(name.Replace('_', ' '), "(?<=[a-z])(?=[A-Z])", " ");
        }

        // ALL_MODEL_INSTANCE_COMMENTS → "All Model Instance Comments".
        public static string GetLabelFor(BuiltInParameter builtInParameter)
        {
            string[] words = builtInParameter.ToString().ToLowerInvariant().Split('_');
            for (int i = 0; i < words.Length; i++)
                if (words[i].Length > 0) words[i] = char.ToUpperInvariant(words[i][0]) + words[i].Substring(1);
            return string.Join(" ", words);
        }
    }

    internal static class BuiltInCategoryInfo
    {
        internal static CategoryType TypeOf(BuiltInCategory category)
        {
            string name = category.ToString();
            if (name.EndsWith("Tags") || category == BuiltInCategory.OST_Levels || category == BuiltInCategory.OST_Sheets)
                return CategoryType.Annotation;
            return CategoryType.Model;
        }
    }
}
