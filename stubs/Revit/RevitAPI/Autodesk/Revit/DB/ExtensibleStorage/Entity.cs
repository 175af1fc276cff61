// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    // An entity holds one value per field of its schema. Get hands out copies of containers, as Revit does, so a caller
    // changes a map and sets it back.
    public class Entity
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public Entity() { }

        public Entity(Schema schema) { Schema = schema; }

        public Entity(Entity other)
        {
            Schema = other.Schema;
            foreach (var pair in other.Values) Values[pair.Key] = Copy(pair.Value);
        }

        public Schema Schema { get; }

        public bool IsValid() => Schema != null;

        public T Get<T>(string fieldName) => Get<T>(FieldOf(fieldName));

        public T Get<T>(Field field)
        {
            if (Values.TryGetValue(field.FieldName, out var value)) return (T)Copy(value);
            return (T)Default(field);
        }

        public void Set<T>(string fieldName, T value) => Set(FieldOf(fieldName), value);

        public void Set<T>(Field field, T value)
        {
            // The value is stored without a check against the field's type, where Revit throws
            // when the value's type does not match the field.
            Values[field.FieldName] = Copy(value);
        }

        private Field FieldOf(string fieldName)
        {
            if (Schema == null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The entity is not valid.");
            return Schema.GetField(fieldName) ?? throw new Autodesk.Revit.Exceptions.ArgumentException("The schema has no field " + fieldName + ".");
        }

        private static object Default(Field field)
        {
            switch (field.ContainerType)
            {
                case ContainerType.Map:
                    return Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(field.KeyType, field.ValueType));
                case ContainerType.Array:
                    return Activator.CreateInstance(typeof(List<>).MakeGenericType(field.ValueType));
                default:
                    if (field.ValueType == typeof(string)) return string.Empty;
                    if (field.ValueType == typeof(ElementId)) return ElementId.InvalidElementId;
                    return field.ValueType.IsValueType ? Activator.CreateInstance(field.ValueType) : null;
            }
        }

        private static object Copy(object value)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            Type t = value.GetType();
            if (value is IDictionary dict)
            {
                Type[] args = t.IsGenericType ? t.GetGenericArguments() : FindInterfaceArgs(t, typeof(IDictionary<,>));
                var copy = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(args));
                foreach (DictionaryEntry e in dict) copy.Add(e.Key, e.Value);
                return copy;
            }
            if (value is IList list)
            {
                Type[] args = t.IsGenericType ? t.GetGenericArguments() : FindInterfaceArgs(t, typeof(IList<>));
                var copy = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(args));
                foreach (object o in list) copy.Add(o);
                return copy;
            }
            if (value is Entity entity) return new Entity(entity);
            return value;
        }

        private static Type[] FindInterfaceArgs(Type t, Type generic)
        {
            foreach (Type i in t.GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == generic) return i.GetGenericArguments();
            return new[] { typeof(object) };
        }
    }
}
