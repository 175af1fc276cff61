// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    // An element of the in-memory model: its parameters (built-in, shared by GUID, project ones by name), the extensible
    // storage entities on it, and the plain geometry the model file gives it (bounding box, location, boundary loops).
    public class Element
    {
        internal readonly List<Parameter> OwnParameters = new List<Parameter>();
        internal readonly Dictionary<Guid, Entity> Entities = new Dictionary<Guid, Entity>();
        internal ElementId CategoryId = ElementId.InvalidElementId;
        internal ElementId TypeId = ElementId.InvalidElementId;
        internal ElementId HostId = ElementId.InvalidElementId;
        internal BoundingBoxXYZ Box;
        internal readonly List<CurveLoop> BoundaryLoops = new List<CurveLoop>();
        // The height of the prism that the boundary loops make (0: no solid).
        internal double Height;
        // The ids of the Material elements the element is made of.
        internal readonly List<ElementId> MaterialIds = new List<ElementId>();
        private string _name = string.Empty;
        // Worksharing: the user who owns the element, and how it stands against the central model.
        internal string Owner = string.Empty;
        internal ModelUpdatesStatus UpdatesStatus = ModelUpdatesStatus.CurrentWithCentral;

        protected Element() { }

        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;

        public Document Document { get; internal set; }

        public string UniqueId => Document == null ? string.Empty : Document.UniqueIdPrefix + "-" + Id.Value.ToString("x8");

        public bool IsValidObject => Document != null && Document.GetElement(Id) == this;

        public virtual string Name
        {
            get => _name;
            set
            {
                Document?.EnsureModifiable();
                _name = value ?? string.Empty;
            }
        }

        internal void SetNameInternal(string name) => _name = name ?? string.Empty;

        public Category Category => Document?.GetCategory(CategoryId);

        public ElementId LevelId { get; internal set; } = ElementId.InvalidElementId;

        // The design option the element belongs to; null for the main model.
        public DesignOption DesignOption { get; internal set; }

        public virtual Location Location { get; internal set; }

        public ElementId GetTypeId() => TypeId;

        // Parameters: the element's own ones, then those its document's bindings give it.
        internal IEnumerable<Parameter> AllParameters()
        {
            Document?.ApplyBindings(this);
            return OwnParameters;
        }

        public IList<Parameter> GetOrderedParameters() => AllParameters().ToList();

        public Parameter LookupParameter(string name) => AllParameters().FirstOrDefault(p => p.Definition.Name == name);

        public Parameter get_Parameter(BuiltInParameter parameterId) =>
            AllParameters().FirstOrDefault(p => ((InternalDefinition)p.Definition).BuiltInParameter == parameterId);

        public Parameter get_Parameter(Guid guid) =>
            AllParameters().FirstOrDefault(p => ((InternalDefinition)p.Definition).Guid == guid);

        public Parameter get_Parameter(Definition definition)
        {
            if (definition is ExternalDefinition ext) return get_Parameter(ext.GUID);
            var id = (InternalDefinition)definition;
            if (id.BuiltInParameter != BuiltInParameter.INVALID) return get_Parameter(id.BuiltInParameter);
            if (id.Guid.HasValue) return get_Parameter(id.Guid.Value);
            return AllParameters().FirstOrDefault(p => p.Definition == definition
                || (((InternalDefinition)p.Definition).Id == id.Id && id.Id != ElementId.InvalidElementId));
        }

        // Adds a parameter to the element (the model file and the bindings use it).
        internal Parameter AddParameter(InternalDefinition definition, StorageType storageType, object value)
        {
            var p = new Parameter(this, definition, storageType) { Value = value };
            OwnParameters.Add(p);
            return p;
        }

        public BoundingBoxXYZ get_BoundingBox(View view)
        {
            // An element given by its boundary loops and height (a room) is boxed by the prism they make.
            if (Box == null && Height > 0 && BoundaryLoops.Count > 0)
                return GeometryCreationUtilities.CreateExtrusionGeometry(BoundaryLoops, XYZ.BasisZ, Height).GetBoundingBox();
            if (Box == null) return null;
            return new BoundingBoxXYZ { Min = Box.Min, Max = Box.Max, Transform = Box.Transform };
        }

        public GeometryElement get_Geometry(Options options)
        {
            var objects = new List<GeometryObject>();
            if (CategoryId == new ElementId(BuiltInCategory.OST_VolumeOfInterest) && Box != null)
                objects.AddRange(BoxEdges(Box));
            else if (Height > 0 && BoundaryLoops.Count > 0)
                objects.Add(GeometryCreationUtilities.CreateExtrusionGeometry(BoundaryLoops, XYZ.BasisZ, Height));
            else if (Box != null)
                objects.Add(Solid.CreateBox(Box));
            return objects.Count == 0 ? null : new GeometryElement(objects);
        }

        // A scope box shows as the twelve edges of its box.
        private static IEnumerable<GeometryObject> BoxEdges(BoundingBoxXYZ box)
        {
            XYZ P(int i) => box.Transform.OfPoint(new XYZ((i & 1) == 0 ? box.Min.X : box.Max.X, (i & 2) == 0 ? box.Min.Y : box.Max.Y, (i & 4) == 0 ? box.Min.Z : box.Max.Z));
            for (int i = 0; i < 8; i++)
                for (int bit = 1; bit < 8; bit <<= 1)
                    if ((i & bit) == 0) yield return Line.CreateBound(P(i), P(i | bit));
        }

        public Entity GetEntity(Schema schema)
        {
            return Entities.TryGetValue(schema.GUID, out var entity) ? new Entity(entity) : new Entity();
        }

        public void SetEntity(Entity entity)
        {
            Document.EnsureModifiable();
            Entities[entity.Schema.GUID] = new Entity(entity);
        }

        public bool DeleteEntity(Schema schema)
        {
            Document.EnsureModifiable();
            return Entities.Remove(schema.GUID);
        }

        public virtual ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials) => returnPaintMaterials ? new List<ElementId>() : new List<ElementId>(MaterialIds);

        public virtual IList<ElementId> GetDependentElements(ElementFilter filter)
        {
            return Document.AllElements().Where(e => e.HostId == Id && (filter == null || filter.PassesElement(e))).Select(e => e.Id).ToList();
        }
    }
}
