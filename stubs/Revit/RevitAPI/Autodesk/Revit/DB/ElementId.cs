// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.DB
{
    public class ElementId : IEquatable<ElementId>, IComparable<ElementId>
    {
        private readonly long _value;

        public ElementId(int id) { _value = id; }
        public ElementId(long id) { _value = id; }
        public ElementId(BuiltInCategory id) { _value = (long)id; }
        public ElementId(BuiltInParameter id) { _value = (long)id; }

        public static ElementId InvalidElementId => new ElementId(-1);

        public int IntegerValue => (int)_value;
        public long Value => _value;

        public bool Equals(ElementId other) => !ReferenceEquals(other, null) && other._value == _value;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => _value.GetHashCode();
        public int CompareTo(ElementId other) => _value.CompareTo(other._value);
        public override string ToString() => _value.ToString();

        public static bool operator ==(ElementId a, ElementId b) => ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }
}
