// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    // A schedule view: the category it lists (invalid: a multi-category schedule) and its definition.
    public class ViewSchedule : View
    {
        internal ViewSchedule()
        {
            ViewType = ViewType.Schedule;
            Definition = new ScheduleDefinition(this);
        }

        public ScheduleDefinition Definition { get; }

        // Model categories can be scheduled.
        public static bool IsValidCategoryForSchedule(ElementId categoryId) =>
            categoryId == ElementId.InvalidElementId
            || System.Enum.IsDefined(typeof(BuiltInCategory), categoryId.IntegerValue)
               && BuiltInCategoryInfo.TypeOf((BuiltInCategory)categoryId.IntegerValue) == CategoryType.Model;

        // An area schedule lists the areas of one area scheme.
        public static ViewSchedule CreateSchedule(Document document, ElementId categoryId, ElementId areaSchemeId)
        {
            ViewSchedule schedule = CreateSchedule(document, categoryId);
            schedule.HostId = areaSchemeId;
            return schedule;
        }

        public static ViewSchedule CreateSchedule(Document document, ElementId categoryId)
        {
            document.EnsureModifiable();
            var schedule = document.AddElement(new ViewSchedule());
            schedule.CategoryId = new ElementId(BuiltInCategory.OST_Schedules);
            schedule.Definition.CategoryId = categoryId;
            schedule.SetNameInternal("Schedule " + schedule.Id);
            return schedule;
        }

        // The model file keeps the definition as <Schedule category itemized><Field type parameter/><Sort field/></Schedule>.
        internal XElement ToXml()
        {
            var d = Definition;
            var x = new XElement("Schedule", new XAttribute("category", d.CategoryId), new XAttribute("itemized", d.IsItemized));
            foreach (ScheduleField f in d.Fields)
                x.Add(new XElement("Field", new XAttribute("type", f.FieldType), new XAttribute("parameter", f.ParameterId)));
            foreach (ScheduleSortGroupField s in d.SortGroupFields)
                x.Add(new XElement("Sort", new XAttribute("field", s.FieldId.IntegerValue)));
            return x;
        }

        internal void FromXml(XElement x)
        {
            var d = Definition;
            d.CategoryId = new ElementId((int)x.Attribute("category"));
            d.IsItemized = (bool)x.Attribute("itemized");
            foreach (XElement f in x.Elements("Field"))
                d.Fields.Add(new ScheduleField(new ScheduleFieldId(d.Fields.Count),
                    (ScheduleFieldType)System.Enum.Parse(typeof(ScheduleFieldType), (string)f.Attribute("type")), new ElementId((int)f.Attribute("parameter"))));
            foreach (XElement s in x.Elements("Sort"))
                d.SortGroupFields.Add(new ScheduleSortGroupField(new ScheduleFieldId((int)s.Attribute("field"))));
        }
    }

    public class ScheduleDefinition
    {
        private readonly ViewSchedule _schedule;
        internal readonly List<ScheduleField> Fields = new List<ScheduleField>();
        internal readonly List<ScheduleSortGroupField> SortGroupFields = new List<ScheduleSortGroupField>();

        internal ScheduleDefinition(ViewSchedule schedule) { _schedule = schedule; }

        public ElementId CategoryId { get; internal set; } = ElementId.InvalidElementId;

        public bool IsItemized { get; set; } = true;

        // The document's shared and project parameters bound to the schedule's category (every one for a multi-category
        // schedule): all of them instance fields, as Revit offers shared parameters.
        public IList<SchedulableField> GetSchedulableFields()
        {
            // Only the bound project and shared parameters are listed here, where Revit's list
            // also holds the category's built-in parameters and the Count field.
            var fields = new List<SchedulableField>();
            Document document = _schedule.Document;
            DefinitionBindingMapIterator it = document.ParameterBindings.ForwardIterator();
            while (it.MoveNext())
            {
                var binding = it.Current as ElementBinding;
                var definition = it.Key as InternalDefinition;
                if (definition == null || binding == null) continue;
                if (CategoryId != ElementId.InvalidElementId
                    && (binding.Categories == null || !binding.Categories.Cast<Category>().Any(c => c.Id == CategoryId))) continue;
                fields.Add(new SchedulableField(ScheduleFieldType.Instance, definition.Id));
            }
            return fields;
        }

        public ScheduleField AddField(ScheduleFieldType fieldType) => AddField(new SchedulableField(fieldType, ElementId.InvalidElementId));

        public ScheduleField AddField(ScheduleFieldType fieldType, ElementId parameterId) => AddField(new SchedulableField(fieldType, parameterId));

        // Built-in parameters and the count are taken as given; a project or shared parameter must be one of the schedulable fields.
        public ScheduleField AddField(SchedulableField schedulableField)
        {
            _schedule.Document.EnsureModifiable();
            if (schedulableField.FieldType != ScheduleFieldType.Count && schedulableField.ParameterId.IntegerValue >= 0
                && !GetSchedulableFields().Any(f => f.FieldType == schedulableField.FieldType && f.ParameterId == schedulableField.ParameterId))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The field is not schedulable.");
            var field = new ScheduleField(new ScheduleFieldId(Fields.Count), schedulableField.FieldType, schedulableField.ParameterId);
            Fields.Add(field);
            return field;
        }

        public void AddSortGroupField(ScheduleSortGroupField sortGroupField)
        {
            _schedule.Document.EnsureModifiable();
            // The field id is added without a check, where Revit throws when it names no field of
            // this definition.
            SortGroupFields.Add(sortGroupField);
        }
    }

    public class SchedulableField
    {
        public SchedulableField(ScheduleFieldType fieldType, ElementId parameterId)
        {
            FieldType = fieldType;
            ParameterId = parameterId;
        }

        public ScheduleFieldType FieldType { get; set; }

        public ElementId ParameterId { get; set; }
    }

    public class ScheduleField
    {
        internal ScheduleField(ScheduleFieldId fieldId, ScheduleFieldType fieldType, ElementId parameterId)
        {
            FieldId = fieldId;
            FieldType = fieldType;
            ParameterId = parameterId;
        }

        public ScheduleFieldId FieldId { get; }

        public ScheduleFieldType FieldType { get; }

        public ElementId ParameterId { get; }
    }

    public class ScheduleFieldId
    {
        public ScheduleFieldId(int id) { IntegerValue = id; }

        public int IntegerValue { get; }
    }

    public class ScheduleSortGroupField
    {
        public ScheduleSortGroupField(ScheduleFieldId fieldId) { FieldId = fieldId; }

        public ScheduleFieldId FieldId { get; set; }
    }
}
