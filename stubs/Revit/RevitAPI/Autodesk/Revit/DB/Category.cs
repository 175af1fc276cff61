// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.DB
{
    public class Category
    {
        internal Category(BuiltInCategory builtInCategory)
        {
            BuiltInCategory = builtInCategory;
            Id = new ElementId(builtInCategory);
        }

        public ElementId Id { get; }

        public BuiltInCategory BuiltInCategory { get; }

        public string Name => LabelUtils.GetLabelFor(BuiltInCategory);

        public CategoryType CategoryType => BuiltInCategoryInfo.TypeOf(BuiltInCategory);

        /// <summary>
        /// In Revit this is a property of each category; the stub derives it from the category type
        /// alone.
        /// </summary>
        public bool AllowsBoundParameters => CategoryType == CategoryType.Model;

        public static Category GetCategory(Document document, ElementId categoryId) => document.GetCategory(categoryId);

        public static Category GetCategory(Document document, BuiltInCategory categoryId) => document.GetCategory(new ElementId(categoryId));
    }

    public enum CategoryType
    {
        Invalid = 0,
        Model = 1,
        Annotation = 2,
        Internal = 3,
        AnalyticalModel = 4,
    }
}
