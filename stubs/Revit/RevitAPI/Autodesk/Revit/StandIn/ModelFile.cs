// Stands in for Autodesk Revit's model files (.rvt): the stand-in reads and writes its model as plain XML. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.StandIn
{
    // The model file: <Model> with <Schema>, <Element> and <Binding> children (README.md describes the format).
    public static partial class ModelFile
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static Document NewDocument(Application application = null)
        {
            var document = new Document(application ?? new Application());
            var info = document.AddElement(new ProjectInfo());
            info.CategoryId = new ElementId(BuiltInCategory.OST_ProjectInformation);
            info.SetNameInternal("Project Information");
            return document;
        }

        public static Document Open(string path, Application application = null)
        {
            Document document = Read(XDocument.Load(path).Root, application);
            document.PathName = Path.GetFullPath(path);
            if (string.IsNullOrEmpty(document.Title)) document.Title = Path.GetFileName(path);
            document.IsModified = false;
            return document;
        }

        public static Document Parse(string xml, Application application = null)
        {
            Document document = Read(XDocument.Parse(xml).Root, application);
            document.IsModified = false;
            return document;
        }

        public static void Save(Document document, string path)
        {
            ToXml(document).Save(path);
            document.PathName = Path.GetFullPath(path);
            document.IsModified = false;
        }

        // ---- reading

        private static Document Read(XElement root, Application application)
        {
            var document = new Document(application ?? new Application())
            {
                Title = (string)root.Attribute("title") ?? string.Empty,
                IsWorkshared = (bool?)root.Attribute("workshared") ?? false,
                IsFamilyDocument = (bool?)root.Attribute("family") ?? false,
            };
            // The model's elements keep their UniqueIds from file to file (a copy of the model has the same ones).
            if (root.Attribute("episode") != null) document.UniqueIdPrefix = (string)root.Attribute("episode");
            foreach (XElement s in root.Elements("Schema")) ReadSchema(s);

            // Elements first (parameter definitions among them), then what refers to them.
            var pending = new List<Tuple<XElement, Element>>();
            foreach (XElement x in root.Elements("Element"))
                pending.Add(Tuple.Create(x, CreateElement(document, x)));
            foreach (var p in pending) ReadElementContent(document, p.Item1, p.Item2);
            foreach (XElement b in root.Elements("Binding")) ReadBinding(document, b);

            if (document.ProjectInformation == null)
            {
                var info = document.AddElement(new ProjectInfo());
                info.CategoryId = new ElementId(BuiltInCategory.OST_ProjectInformation);
                info.SetNameInternal("Project Information");
            }
            return document;
        }

        private static void ReadSchema(XElement x)
        {
            var guid = new Guid((string)x.Attribute("guid"));
            if (Schema.Lookup(guid) != null) return;
            var builder = new SchemaBuilder(guid);
            builder.SetSchemaName((string)x.Attribute("name"));
            foreach (XElement f in x.Elements("Field"))
            {
                string name = (string)f.Attribute("name");
                Type value = TypeOf((string)f.Attribute("type"));
                switch ((string)f.Attribute("container") ?? "Simple")
                {
                    case "Map":
                        builder.AddMapField(name, TypeOf((string)f.Attribute("key")), value);
                        break;
                    case "Array":
                        builder.AddArrayField(name, value);
                        break;
                    default:
                        builder.AddSimpleField(name, value);
                        break;
                }
            }
            builder.Finish();
        }

        private static Element CreateElement(Document document, XElement x)
        {
            string className = (string)x.Attribute("class") ?? "Element";
            Type type = typeof(Element).Assembly.GetTypes()
                .FirstOrDefault(t => t.Name == className && typeof(Element).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null) throw new InvalidDataException("Unknown element class " + className + ".");
            var element = (Element)Activator.CreateInstance(type, true);
            document.AddElement(element, Id(x.Attribute("id")));
            element.SetNameInternal((string)x.Attribute("name"));
            element.CategoryId = CategoryId((string)x.Attribute("category"));
            element.TypeId = Id(x.Attribute("type")) ?? ElementId.InvalidElementId;
            element.LevelId = Id(x.Attribute("level")) ?? ElementId.InvalidElementId;
            element.HostId = Id(x.Attribute("host")) ?? ElementId.InvalidElementId;
            element.Owner = (string)x.Attribute("owner") ?? string.Empty;
            if (x.Attribute("updates") != null)
                element.UpdatesStatus = (ModelUpdatesStatus)Enum.Parse(typeof(ModelUpdatesStatus), (string)x.Attribute("updates"));
            if (x.Attribute("materials") != null)
                element.MaterialIds.AddRange(((string)x.Attribute("materials")).Split(',').Select(s => new ElementId(long.Parse(s.Trim(), Inv))));

            switch (element)
            {
                case SharedParameterElement sp:
                    sp.Definition = new InternalDefinition { Name = element.Name, Spec = Spec(x), Id = element.Id, Guid = new Guid((string)x.Attribute("guid")) };
                    break;
                case ParameterElement pe:
                    pe.Definition = new InternalDefinition { Name = element.Name, Spec = Spec(x), Id = element.Id };
                    break;
                case ElementType et:
                    et.FamilyName = (string)x.Attribute("family") ?? string.Empty;
                    break;
                case Level level:
                    level.Elevation = (double?)x.Attribute("elevation") ?? 0.0;
                    break;
                case Material material:
                    material.Transparency = (int?)x.Attribute("transparency") ?? 0;
                    break;
                case Autodesk.Revit.DB.Electrical.ElectricalSystem circuit when x.Attribute("systemtype") != null:
                    circuit.SystemType = (Autodesk.Revit.DB.Electrical.ElectricalSystemType)Enum.Parse(typeof(Autodesk.Revit.DB.Electrical.ElectricalSystemType), (string)x.Attribute("systemtype"));
                    break;
                case ParameterFilterElement filter:
                    filter._categories = x.Elements("Category").Select(c => CategoryId(c.Value)).ToList();
                    break;
                case View view when x.Attribute("viewtype") != null:
                    view.ViewType = (ViewType)Enum.Parse(typeof(ViewType), (string)x.Attribute("viewtype"));
                    break;
                case RevitLinkInstance link:
                    link.LinkPath = (string)x.Attribute("link");
                    link.LinkTransform = ReadLinkTransform(x);
                    break;
                case CurveElement curve:
                    curve.SketchPlaneId = Id(x.Attribute("sketchplane")) ?? ElementId.InvalidElementId;
                    break;
            }
            return element;
        }

        private static void ReadElementContent(Document document, XElement x, Element element)
        {
            foreach (XElement p in x.Elements("Parameter")) ReadParameter(document, p, element);

            XElement box = x.Element("BoundingBox");
            if (box != null) element.Box = new BoundingBoxXYZ { Min = Point((string)box.Attribute("min")), Max = Point((string)box.Attribute("max")) };

            XElement location = x.Element("Location");
            if (location != null)
            {
                if (location.Attribute("point") != null)
                    element.Location = new LocationPoint(Point((string)location.Attribute("point")), (double?)location.Attribute("rotation") ?? 0.0);
                else
                    element.Location = new LocationCurve(ReadCurve(location.Elements().First()));
            }

            if (element is ViewSchedule schedule && x.Element("Schedule") != null) schedule.FromXml(x.Element("Schedule"));
            if (element is MEPSystem system) system.Members.AddRange(x.Elements("Member").Select(m => Id(m.Attribute("id"))));

            if (element is ParameterFilterElement filter) ReadFilter(x, filter);

            XElement boundary = x.Element("Boundary");
            if (boundary != null)
            {
                element.Height = (double?)boundary.Attribute("height") ?? 0.0;
                foreach (XElement loop in boundary.Elements("Loop"))
                    element.BoundaryLoops.Add(CurveLoop.Create(loop.Elements().Select(ReadCurve).ToList()));
            }

            foreach (XElement e in x.Elements("Entity"))
            {
                Schema schema = Schema.Lookup(new Guid((string)e.Attribute("schema")));
                if (schema == null) throw new InvalidDataException("The model file lacks the schema " + (string)e.Attribute("schema") + ".");
                var entity = new Entity(schema);
                foreach (XElement f in e.Elements("Field"))
                {
                    Field field = schema.GetField((string)f.Attribute("name"));
                    switch (field.ContainerType)
                    {
                        case ContainerType.Map:
                            var map = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(field.KeyType, field.ValueType));
                            foreach (XElement entry in f.Elements("Entry"))
                                map.Add(Value(field.KeyType, (string)entry.Attribute("key")), Value(field.ValueType, entry.Value));
                            entity.Values[field.FieldName] = map;
                            break;
                        case ContainerType.Array:
                            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(field.ValueType));
                            foreach (XElement item in f.Elements("Item")) list.Add(Value(field.ValueType, item.Value));
                            entity.Values[field.FieldName] = list;
                            break;
                        default:
                            entity.Values[field.FieldName] = Value(field.ValueType, f.Value);
                            break;
                    }
                }
                element.Entities[schema.GUID] = entity;
            }
        }

        private static void ReadParameter(Document document, XElement p, Element element)
        {
            var storage = (StorageType)Enum.Parse(typeof(StorageType), (string)p.Attribute("storage") ?? "String");
            string name = (string)p.Attribute("name");
            InternalDefinition definition;
            if (p.Attribute("bip") != null)
            {
                var bip = (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), (string)p.Attribute("bip"));
                definition = new InternalDefinition { Name = name ?? LabelUtils.GetLabelFor(bip), BuiltInParameter = bip, Spec = Spec(p, storage) };
            }
            else if (p.Attribute("guid") != null)
            {
                var guid = new Guid((string)p.Attribute("guid"));
                SharedParameterElement sp = SharedParameterElement.Lookup(document, guid)
                    ?? SharedParameterElement.Create(document, name, guid, Spec(p, storage));
                definition = sp.GetDefinition();
            }
            else
            {
                ParameterElement pe = document.AllElements().OfType<ParameterElement>()
                    .FirstOrDefault(e => !(e is SharedParameterElement) && e.Name == name)
                    ?? ParameterElement.CreateProjectParameter(document, name, Spec(p, storage));
                definition = pe.GetDefinition();
            }
            object value = null;
            if (!p.IsEmpty || storage == StorageType.String && (bool?)p.Attribute("hasvalue") != false)
                value = ParameterValue(storage, p.Value);
            element.AddParameter(definition, storage, value).IsReadOnly = (bool?)p.Attribute("readonly") ?? false;
        }

        private static void ReadBinding(Document document, XElement b)
        {
            var parameter = (ParameterElement)document.GetElement(Id(b.Attribute("parameter")));
            CategorySet categories = new CategorySet();
            foreach (XElement c in b.Elements("Category"))
                categories.Insert(document.GetCategory(CategoryId(c.Value)));
            ElementBinding binding = (string)b.Attribute("kind") == "Type" ? (ElementBinding)new TypeBinding(categories) : new InstanceBinding(categories);
            InternalDefinition definition = parameter.GetDefinition();
            definition.ParameterGroup = b.Attribute("group") == null ? BuiltInParameterGroup.INVALID
                : (BuiltInParameterGroup)Enum.Parse(typeof(BuiltInParameterGroup), (string)b.Attribute("group"));
            document.ParameterBindings.Entries.Add(new KeyValuePair<Definition, Binding>(definition, binding));
        }

        private static Curve ReadCurve(XElement c)
        {
            XYZ start = Point((string)c.Attribute("start")), end = Point((string)c.Attribute("end"));
            if (c.Name == "Arc") return Arc.Create(start, end, Point((string)c.Attribute("mid")));
            return Line.CreateBound(start, end);
        }

        // ---- writing

        public static XDocument ToXml(Document document)
        {
            var root = new XElement("Model", new XAttribute("title", document.Title));
            if (document.IsWorkshared) root.Add(new XAttribute("workshared", true));
            if (document.IsFamilyDocument) root.Add(new XAttribute("family", true));
            root.Add(new XAttribute("episode", document.UniqueIdPrefix));

            foreach (Guid guid in document.AllElements().SelectMany(e => e.Entities.Keys).Distinct())
            {
                Schema schema = Schema.Lookup(guid);
                var s = new XElement("Schema", new XAttribute("guid", guid), new XAttribute("name", schema.SchemaName));
                foreach (Field f in schema.ListFields())
                {
                    var fx = new XElement("Field", new XAttribute("name", f.FieldName), new XAttribute("container", f.ContainerType), new XAttribute("type", TypeName(f.ValueType)));
                    if (f.KeyType != null) fx.Add(new XAttribute("key", TypeName(f.KeyType)));
                    s.Add(fx);
                }
                root.Add(s);
            }

            foreach (Element e in document.AllElements()) root.Add(WriteElement(e));

            foreach (var entry in document.ParameterBindings.Entries)
            {
                var definition = (InternalDefinition)entry.Key;
                var binding = (ElementBinding)entry.Value;
                var b = new XElement("Binding", new XAttribute("parameter", definition.Id), new XAttribute("kind", binding is TypeBinding ? "Type" : "Instance"));
                if (definition.ParameterGroup != BuiltInParameterGroup.INVALID) b.Add(new XAttribute("group", definition.ParameterGroup));
                foreach (Category c in binding.Categories) b.Add(new XElement("Category", c.BuiltInCategory));
                root.Add(b);
            }
            return new XDocument(root);
        }

        private static XElement WriteElement(Element e)
        {
            var x = new XElement("Element", new XAttribute("id", e.Id), new XAttribute("class", e.GetType().Name));
            if (e.CategoryId != ElementId.InvalidElementId)
                x.Add(new XAttribute("category", Enum.IsDefined(typeof(BuiltInCategory), e.CategoryId.IntegerValue) ? ((BuiltInCategory)e.CategoryId.IntegerValue).ToString() : e.CategoryId.ToString()));
            x.Add(new XAttribute("name", e.Name));
            if (e.TypeId != ElementId.InvalidElementId) x.Add(new XAttribute("type", e.TypeId));
            if (e.LevelId != ElementId.InvalidElementId) x.Add(new XAttribute("level", e.LevelId));
            if (e.HostId != ElementId.InvalidElementId) x.Add(new XAttribute("host", e.HostId));
            if (e.Owner.Length > 0) x.Add(new XAttribute("owner", e.Owner));
            if (e.UpdatesStatus != ModelUpdatesStatus.CurrentWithCentral) x.Add(new XAttribute("updates", e.UpdatesStatus));
            if (e.MaterialIds.Count > 0) x.Add(new XAttribute("materials", string.Join(",", e.MaterialIds)));
            switch (e)
            {
                case SharedParameterElement sp:
                    x.Add(new XAttribute("guid", sp.GuidValue), new XAttribute("spec", sp.GetDefinition().GetDataType().TypeId));
                    break;
                case ParameterElement pe:
                    x.Add(new XAttribute("spec", pe.GetDefinition().GetDataType().TypeId));
                    break;
                case ElementType et when et.FamilyName.Length > 0:
                    x.Add(new XAttribute("family", et.FamilyName));
                    break;
                case Level level:
                    x.Add(new XAttribute("elevation", level.Elevation));
                    break;
                case Material material:
                    x.Add(new XAttribute("transparency", material.Transparency));
                    break;
                case Autodesk.Revit.DB.Electrical.ElectricalSystem circuit:
                    x.Add(new XAttribute("systemtype", circuit.SystemType));
                    break;
                case View view:
                    x.Add(new XAttribute("viewtype", view.ViewType));
                    break;
                case ParameterFilterElement filter:
                    x.Add(filter.GetCategories().Select(c => new XElement("Category", (BuiltInCategory)c.IntegerValue)));
                    WriteFilter(x, filter);
                    break;
                case RevitLinkInstance link when link.LinkPath != null:
                    x.Add(new XAttribute("link", link.LinkPath));
                    WriteLinkTransform(x, link.LinkTransform);
                    break;
                case CurveElement curve when curve.SketchPlaneId != ElementId.InvalidElementId:
                    x.Add(new XAttribute("sketchplane", curve.SketchPlaneId));
                    break;
            }

            foreach (Parameter p in e.OwnParameters)
            {
                var d = (InternalDefinition)p.Definition;
                var px = new XElement("Parameter");
                if (d.BuiltInParameter != BuiltInParameter.INVALID) px.Add(new XAttribute("bip", d.BuiltInParameter));
                else if (d.Guid.HasValue) px.Add(new XAttribute("guid", d.Guid.Value));
                px.Add(new XAttribute("name", d.Name), new XAttribute("storage", p.StorageType));
                if (d.BuiltInParameter != BuiltInParameter.INVALID) px.Add(new XAttribute("spec", d.GetDataType().TypeId));
                if (p.IsReadOnly) px.Add(new XAttribute("readonly", true));
                if (p.Value == null) px.Add(new XAttribute("hasvalue", false));
                else px.Value = Text(p.Value);
                x.Add(px);
            }

            if (e.Box != null) x.Add(new XElement("BoundingBox", new XAttribute("min", Text(e.Box.Min)), new XAttribute("max", Text(e.Box.Max))));
            if (e.Location is LocationPoint lp)
                x.Add(new XElement("Location", new XAttribute("point", Text(lp.Point)), new XAttribute("rotation", lp.Rotation)));
            else if (e.Location is LocationCurve lc)
                x.Add(new XElement("Location", WriteCurve(lc.Curve)));
            if (e is ViewSchedule schedule) x.Add(schedule.ToXml());
            if (e is MEPSystem system) x.Add(system.Members.Select(m => new XElement("Member", new XAttribute("id", m))));
            if (e.BoundaryLoops.Count > 0)
                x.Add(new XElement("Boundary", new XAttribute("height", e.Height), e.BoundaryLoops.Select(l => new XElement("Loop", l.Select(WriteCurve)))));

            foreach (var pair in e.Entities)
            {
                var ex = new XElement("Entity", new XAttribute("schema", pair.Key));
                foreach (var v in pair.Value.Values)
                {
                    var fx = new XElement("Field", new XAttribute("name", v.Key));
                    if (v.Value is IDictionary map)
                        foreach (DictionaryEntry entry in map) fx.Add(new XElement("Entry", new XAttribute("key", Text(entry.Key)), Text(entry.Value)));
                    else if (v.Value is IList list && !(v.Value is string))
                        foreach (object item in list) fx.Add(new XElement("Item", Text(item)));
                    else
                        fx.Value = Text(v.Value);
                    ex.Add(fx);
                }
                x.Add(ex);
            }
            return x;
        }

        /// <summary>
        /// Only arcs keep their shape. Any other curve, such as Revit's ellipses and splines, is
        /// written as a line between its two ends, and ReadCurve reads back only lines and arcs.
        /// </summary>
        private static XElement WriteCurve(Curve c)
        {
            if (c is Arc arc)
                return new XElement("Arc", new XAttribute("start", Text(c.GetEndPoint(0))), new XAttribute("end", Text(c.GetEndPoint(1))), new XAttribute("mid", Text(arc.Evaluate(0.5, true))));
            return new XElement("Line", new XAttribute("start", Text(c.GetEndPoint(0))), new XAttribute("end", Text(c.GetEndPoint(1))));
        }

        // ---- values

        private static ElementId Id(XAttribute a) => a == null ? null : new ElementId(long.Parse(a.Value, Inv));

        private static ElementId CategoryId(string text)
        {
            if (string.IsNullOrEmpty(text)) return ElementId.InvalidElementId;
            if (long.TryParse(text, NumberStyles.Integer, Inv, out long n)) return new ElementId(n);
            return new ElementId((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), text));
        }

        private static ForgeTypeId Spec(XElement x, StorageType storage = StorageType.String)
        {
            if (x.Attribute("spec") != null) return new ForgeTypeId((string)x.Attribute("spec"));
            switch (storage)
            {
                case StorageType.Integer: return SpecTypeId.Int.Integer;
                case StorageType.Double: return SpecTypeId.Number;
                case StorageType.ElementId: return new ForgeTypeId("autodesk.spec:spec.reference-1.0.0");
                default: return SpecTypeId.String.Text;
            }
        }

        private static XYZ Point(string text)
        {
            double[] v = text.Split(',').Select(s => double.Parse(s.Trim(), Inv)).ToArray();
            return new XYZ(v[0], v[1], v[2]);
        }

        private static object ParameterValue(StorageType storage, string text)
        {
            switch (storage)
            {
                case StorageType.Integer: return int.Parse(text, Inv);
                case StorageType.Double: return double.Parse(text, Inv);
                case StorageType.ElementId: return new ElementId(long.Parse(text, Inv));
                default: return text;
            }
        }

        /// <summary>
        /// Revit's extensible storage also allows Entity fields, but Entity is not in this table.
        /// For such a field, TypeOf throws KeyNotFoundException and TypeName throws
        /// InvalidOperationException.
        /// </summary>
        private static readonly Dictionary<string, Type> ValueTypes = new Dictionary<string, Type>
        {
            { "String", typeof(string) }, { "Int32", typeof(int) }, { "Int16", typeof(short) }, { "Double", typeof(double) },
            { "Single", typeof(float) }, { "Boolean", typeof(bool) }, { "Guid", typeof(Guid) }, { "ElementId", typeof(ElementId) },
            { "XYZ", typeof(XYZ) }, { "UV", typeof(UV) },
        };

        private static Type TypeOf(string name) => ValueTypes[name];

        private static string TypeName(Type type) => ValueTypes.First(p => p.Value == type).Key;

        private static object Value(Type type, string text)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(Guid)) return new Guid(text);
            if (type == typeof(ElementId)) return new ElementId(long.Parse(text, Inv));
            if (type == typeof(XYZ)) return Point(text);
            if (type == typeof(UV)) { double[] v = text.Split(',').Select(s => double.Parse(s, Inv)).ToArray(); return new UV(v[0], v[1]); }
            return Convert.ChangeType(text, type, Inv);
        }

        private static string Text(object value)
        {
            switch (value)
            {
                case XYZ p: return string.Format(Inv, "{0},{1},{2}", p.X, p.Y, p.Z);
                case UV uv: return string.Format(Inv, "{0},{1}", uv.U, uv.V);
                case IFormattable f: return f.ToString(null, Inv);
                default: return value?.ToString() ?? string.Empty;
            }
        }
    }
}
