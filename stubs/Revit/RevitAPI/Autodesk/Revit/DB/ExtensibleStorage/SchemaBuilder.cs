// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class SchemaBuilder
    {
        private readonly Schema _schema;

        public SchemaBuilder(Guid guid)
        {
            _schema = new Schema(guid);
        }

        public SchemaBuilder SetSchemaName(string name)
        {
            _schema.SchemaName = name;
            return this;
        }

        /// <summary>
        /// Both access levels are dropped in this stub; Revit stores them on the schema.
        /// </summary>
        public SchemaBuilder SetReadAccessLevel(AccessLevel readAccessLevel) => this;

        public SchemaBuilder SetWriteAccessLevel(AccessLevel writeAccessLevel) => this;

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType) => Add(fieldName, ContainerType.Simple, null, fieldType);

        public FieldBuilder AddArrayField(string fieldName, Type fieldType) => Add(fieldName, ContainerType.Array, null, fieldType);

        public FieldBuilder AddMapField(string fieldName, Type keyType, Type valueType) => Add(fieldName, ContainerType.Map, keyType, valueType);

        private FieldBuilder Add(string fieldName, ContainerType container, Type keyType, Type valueType)
        {
            if (_schema.GetField(fieldName) != null)
                throw new Autodesk.Revit.Exceptions.ArgumentException("The schema has a field named " + fieldName + " already.");
            var field = new Field { FieldName = fieldName, ContainerType = container, KeyType = keyType, ValueType = valueType };
            _schema.FieldList.Add(field);
            return new FieldBuilder();
        }

        public Schema Finish()
        {
            if (string.IsNullOrEmpty(_schema.SchemaName))
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The schema has no name.");
            return Schema.Register(_schema);
        }
    }

    public class FieldBuilder
    {
        internal FieldBuilder() { }

        /// <summary>
        /// The text is dropped in this stub; Revit stores it as the field's documentation.
        /// </summary>
        public FieldBuilder SetDocumentation(string documentation) => this;
    }
}
