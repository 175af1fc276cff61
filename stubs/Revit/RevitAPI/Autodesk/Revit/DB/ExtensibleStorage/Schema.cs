// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    // Schemas live for the process, as in Revit: once finished, a GUID keeps its schema.
    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> Registry = new Dictionary<Guid, Schema>();
        internal readonly List<Field> FieldList = new List<Field>();

        internal Schema(Guid guid) { GUID = guid; }

        public Guid GUID { get; }
        public string SchemaName { get; internal set; }

        public static Schema Lookup(Guid guid)
        {
            lock (Registry) return Registry.TryGetValue(guid, out var schema) ? schema : null;
        }

        internal static Schema Register(Schema schema)
        {
            lock (Registry)
            {
                // The same schema built again (say for another document) is the one registered; a different one is refused.
                if (Registry.TryGetValue(schema.GUID, out var registered))
                {
                    if (registered.SchemaName == schema.SchemaName && registered.FieldList.Select(f => f.FieldName + f.ContainerType + f.KeyType + f.ValueType)
                            .SequenceEqual(schema.FieldList.Select(f => f.FieldName + f.ContainerType + f.KeyType + f.ValueType)))
                        return registered;
                    throw new Autodesk.Revit.Exceptions.InvalidOperationException("A different schema with this GUID exists already.");
                }
                Registry.Add(schema.GUID, schema);
                return schema;
            }
        }

        public IList<Field> ListFields() => FieldList.ToList();

        public Field GetField(string fieldName) => FieldList.FirstOrDefault(f => f.FieldName == fieldName);
    }

    public enum AccessLevel
    {
        Public = 1,
        Vendor = 2,
        Application = 3,
    }

    public enum ContainerType
    {
        Simple = 0,
        Array = 1,
        Map = 2,
    }

    public class Field
    {
        internal Field() { }

        public string FieldName { get; internal set; }
        public ContainerType ContainerType { get; internal set; }
        public Type ValueType { get; internal set; }
        public Type KeyType { get; internal set; }
    }
}
