// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class SchemaBuilder
    {
        private readonly Schema _schema;
        private bool _finished;

        public SchemaBuilder(Guid guid)
        {
            _schema = new Schema(guid);
        }

        public bool Ready() => !_finished && !string.IsNullOrEmpty(_schema.SchemaName);

        public SchemaBuilder SetSchemaName(string name)
        {
            _schema.SchemaName = name;
            return this;
        }

        public SchemaBuilder SetReadAccessLevel(AccessLevel readAccessLevel)
        {
            _schema.ReadAccessLevel = readAccessLevel;
            return this;
        }

        public SchemaBuilder SetWriteAccessLevel(AccessLevel writeAccessLevel)
        {
            _schema.WriteAccessLevel = writeAccessLevel;
            return this;
        }

        public SchemaBuilder SetVendorId(string vendorId)
        {
            _schema.VendorId = vendorId;
            return this;
        }

        public SchemaBuilder SetApplicationGUID(Guid applicationGUID)
        {
            _schema.ApplicationGUID = applicationGUID;
            return this;
        }

        public SchemaBuilder SetDocumentation(string documentation)
        {
            _schema.Documentation = documentation;
            return this;
        }

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType) => Add(fieldName, ContainerType.Simple, null, fieldType);

        public FieldBuilder AddArrayField(string fieldName, Type fieldType) => Add(fieldName, ContainerType.Array, null, fieldType);

        public FieldBuilder AddMapField(string fieldName, Type keyType, Type valueType) => Add(fieldName, ContainerType.Map, keyType, valueType);

        private FieldBuilder Add(string fieldName, ContainerType container, Type keyType, Type valueType)
        {
            if (_schema.GetField(fieldName) != null)
                throw new Autodesk.Revit.Exceptions.ArgumentException("The schema has a field named " + fieldName + " already.");
            var field = new Field { FieldName = fieldName, ContainerType = container, KeyType = keyType, ValueType = valueType, Schema = _schema };
            _schema.FieldList.Add(field);
            return new FieldBuilder(field);
        }

        public Schema Finish()
        {
            if (string.IsNullOrEmpty(_schema.SchemaName))
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The schema has no name.");
            _finished = true;
            return Schema.Register(_schema);
        }
    }

    public class FieldBuilder
    {
        private readonly Field _field;

        internal FieldBuilder(Field field) { _field = field; }

        public FieldBuilder SetDocumentation(string documentation)
        {
            _field.Documentation = documentation;
            return this;
        }

        public FieldBuilder SetSpec(ForgeTypeId specTypeId) => this;

        public FieldBuilder SetSubSchemaGUID(Guid guid)
        {
            _field.SubSchemaGUID = guid;
            return this;
        }
    }
}
