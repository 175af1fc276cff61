// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ParameterElement : Element
    {
        internal InternalDefinition Definition;

        internal ParameterElement() { }

        public override string Name
        {
            get => Definition?.Name ?? base.Name;
            set => base.Name = value;
        }

        public InternalDefinition GetDefinition() => Definition;

        // A project parameter of the document (one by name, no GUID).
        internal static ParameterElement CreateProjectParameter(Document document, string name, ForgeTypeId spec, ElementId id = null)
        {
            var element = document.AddElement(new ParameterElement(), id);
            element.Definition = new InternalDefinition { Name = name, Spec = spec, Id = element.Id };
            element.SetNameInternal(name);
            return element;
        }
    }

    public class SharedParameterElement : ParameterElement
    {
        internal SharedParameterElement() { }

        public Guid GuidValue => Definition.Guid.Value;

        public static SharedParameterElement Lookup(Document document, Guid guid) =>
            document.AllElements().OfType<SharedParameterElement>().FirstOrDefault(e => e.GuidValue == guid);

        public static SharedParameterElement Create(Document document, ExternalDefinition sharedParameterDefinition) =>
            Create(document, sharedParameterDefinition.Name, sharedParameterDefinition.GUID, sharedParameterDefinition.GetDataType());

        internal static SharedParameterElement Create(Document document, string name, Guid guid, ForgeTypeId spec, ElementId id = null)
        {
            if (Lookup(document, guid) != null)
                throw new Autodesk.Revit.Exceptions.ArgumentException("The document has a shared parameter with this GUID already.");
            var element = document.AddElement(new SharedParameterElement(), id);
            element.Definition = new InternalDefinition { Name = name, Spec = spec, Id = element.Id, Guid = guid };
            element.SetNameInternal(name);
            return element;
        }
    }
}
