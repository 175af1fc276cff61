// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        protected ElementFilter() { }

        protected ElementFilter(bool inverted) { Inverted = inverted; }

        public bool Inverted { get; }

        public bool PassesFilter(Element element) => PassesElement(element);

        internal bool PassesElement(Element element) => element != null && Passes(element) != Inverted;

        protected abstract bool Passes(Element element);
    }

    public abstract class ElementQuickFilter : ElementFilter
    {
        protected ElementQuickFilter() { }
        protected ElementQuickFilter(bool inverted) : base(inverted) { }
    }

    public abstract class ElementSlowFilter : ElementFilter
    {
        protected ElementSlowFilter(bool inverted) : base(inverted) { }
    }

    public class ElementCategoryFilter : ElementQuickFilter
    {
        private readonly ElementId _categoryId;

        public ElementCategoryFilter(BuiltInCategory category) : this(category, false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted) : this(new ElementId(category), inverted) { }
        public ElementCategoryFilter(ElementId categoryId) : this(categoryId, false) { }
        public ElementCategoryFilter(ElementId categoryId, bool inverted) : base(inverted) { _categoryId = categoryId; }

        protected override bool Passes(Element element) => element.CategoryId == _categoryId;
    }

    public class ElementMulticategoryFilter : ElementQuickFilter
    {
        private readonly HashSet<ElementId> _categoryIds;

        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories) : this(categories, false) { }
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories, bool inverted) : base(inverted)
        {
            _categoryIds = new HashSet<ElementId>(categories.Select(c => new ElementId(c)));
        }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds) : this(categoryIds, false) { }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds, bool inverted) : base(inverted)
        {
            _categoryIds = new HashSet<ElementId>(categoryIds);
        }

        protected override bool Passes(Element element) => _categoryIds.Contains(element.CategoryId);
    }

    public class ElementClassFilter : ElementQuickFilter
    {
        private readonly Type _type;

        public ElementClassFilter(Type type) : this(type, false) { }
        public ElementClassFilter(Type type, bool inverted) : base(inverted) { _type = type; }

        protected override bool Passes(Element element) => _type.IsInstanceOfType(element);
    }

    public class ElementMulticlassFilter : ElementQuickFilter
    {
        private readonly IList<Type> _types;

        public ElementMulticlassFilter(IList<Type> typeList) : this(typeList, false) { }
        /// <summary>
        /// The caller's list is kept as is, so later changes to it change this filter; Revit copies
        /// the types when it builds the filter.
        /// </summary>
        public ElementMulticlassFilter(IList<Type> typeList, bool inverted) : base(inverted) { _types = typeList; }

        protected override bool Passes(Element element) => _types.Any(t => t.IsInstanceOfType(element));
    }

    public class ElementIsElementTypeFilter : ElementQuickFilter
    {
        public ElementIsElementTypeFilter() { }
        public ElementIsElementTypeFilter(bool inverted) : base(inverted) { }

        protected override bool Passes(Element element) => element is ElementType;
    }

    public class ExclusionFilter : ElementQuickFilter
    {
        private readonly HashSet<ElementId> _ids;

        public ExclusionFilter(ICollection<ElementId> idsToExclude) { _ids = new HashSet<ElementId>(idsToExclude); }

        public ICollection<ElementId> GetIdsToExclude() => _ids.ToList();

        protected override bool Passes(Element element) => !_ids.Contains(element.Id);
    }

    public abstract class ElementLogicalFilter : ElementFilter
    {
        protected readonly List<ElementFilter> Filters;

        protected ElementLogicalFilter(IList<ElementFilter> filters) { Filters = filters.ToList(); }

        public IList<ElementFilter> GetFilters() => Filters.ToList();
    }

    public class LogicalAndFilter : ElementLogicalFilter
    {
        public LogicalAndFilter(IList<ElementFilter> filters) : base(filters) { }
        public LogicalAndFilter(ElementFilter filter1, ElementFilter filter2) : base(new List<ElementFilter> { filter1, filter2 }) { }

        protected override bool Passes(Element element) => Filters.All(f => f.PassesElement(element));
    }

    public class LogicalOrFilter : ElementLogicalFilter
    {
        public LogicalOrFilter(IList<ElementFilter> filters) : base(filters) { }
        public LogicalOrFilter(ElementFilter filter1, ElementFilter filter2) : base(new List<ElementFilter> { filter1, filter2 }) { }

        protected override bool Passes(Element element) => Filters.Any(f => f.PassesElement(element));
    }

    public class BoundingBoxIntersectsFilter : ElementQuickFilter
    {
        private readonly Outline _outline;
        private readonly double _tolerance;

        public BoundingBoxIntersectsFilter(Outline outline) : this(outline, 0.0, false) { }
        public BoundingBoxIntersectsFilter(Outline outline, double tolerance) : this(outline, tolerance, false) { }
        public BoundingBoxIntersectsFilter(Outline outline, double tolerance, bool inverted) : base(inverted)
        {
            _outline = outline;
            _tolerance = tolerance;
        }

        protected override bool Passes(Element element)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            return box != null && _outline.Intersects(new Outline(box.Min, box.Max), _tolerance);
        }
    }

    public class BoundingBoxIsInsideFilter : ElementQuickFilter
    {
        private readonly Outline _outline;
        private readonly double _tolerance;

        public BoundingBoxIsInsideFilter(Outline outline) : this(outline, 0.0, false) { }
        public BoundingBoxIsInsideFilter(Outline outline, double tolerance) : this(outline, tolerance, false) { }
        public BoundingBoxIsInsideFilter(Outline outline, double tolerance, bool inverted) : base(inverted)
        {
            _outline = outline;
            _tolerance = tolerance;
        }

        protected override bool Passes(Element element)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            return box != null && _outline.Contains(box.Min, _tolerance) && _outline.Contains(box.Max, _tolerance);
        }
    }

    public class ElementParameterFilter : ElementSlowFilter
    {
        private readonly List<FilterRule> _rules;

        public ElementParameterFilter(FilterRule rule) : this(rule, false) { }
        public ElementParameterFilter(FilterRule rule, bool inverted) : base(inverted) { _rules = new List<FilterRule> { rule }; }
        public ElementParameterFilter(IList<FilterRule> rules) : this(rules, false) { }
        public ElementParameterFilter(IList<FilterRule> rules, bool inverted) : base(inverted) { _rules = rules.ToList(); }

        public IList<FilterRule> GetRules() => _rules.ToList();

        protected override bool Passes(Element element) => _rules.All(r => r.ElementPasses(element));
    }
}
