// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public class Parameter
    {
        internal object Value;

        internal Parameter(Element element, InternalDefinition definition, StorageType storageType)
        {
            Element = element;
            Definition = definition;
            StorageType = storageType;
        }

        public Definition Definition { get; }

        public Element Element { get; }

        public StorageType StorageType { get; }

        public ElementId Id => ((InternalDefinition)Definition).BuiltInParameter != BuiltInParameter.INVALID
            ? new ElementId(((InternalDefinition)Definition).BuiltInParameter)
            : ((InternalDefinition)Definition).Id;

        public bool IsShared => ((InternalDefinition)Definition).Guid.HasValue;

        public bool IsReadOnly { get; internal set; }

        public bool HasValue => Value != null;

        public string AsString() => StorageType == StorageType.String ? (string)Value : null;

        public int AsInteger() => StorageType == StorageType.Integer && Value != null ? (int)Value : 0;

        public double AsDouble() => StorageType == StorageType.Double && Value != null ? (double)Value : 0.0;

        public ElementId AsElementId() => StorageType == StorageType.ElementId && Value != null ? (ElementId)Value : ElementId.InvalidElementId;

        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.String:
                    return AsString();
                case StorageType.Integer:
                    if (Value == null) return null;
                    if (Definition.GetDataType() == SpecTypeId.Boolean.YesNo) return AsInteger() != 0 ? "Yes" : "No";
                    // An enumerated built-in parameter shows its member's label (a type's function: Interior, Exterior ...).
                    if (((InternalDefinition)Definition).BuiltInParameter == BuiltInParameter.FUNCTION_PARAM) return ((WallFunction)AsInteger()).ToString();
                    return AsInteger().ToString(CultureInfo.InvariantCulture);
                case StorageType.Double:
                    if (Value == null) return null;
                    // Lengths always show as whole millimetres here (an internal 1.0 ft is 304.8
                    // mm, which rounds to "305"), while Revit formats them by the document's
                    // display units.
                    if (Definition.GetDataType() == SpecTypeId.Length)
                        return Math.Round(UnitUtils.ConvertFromInternalUnits(AsDouble(), UnitTypeId.Millimeters)).ToString(CultureInfo.InvariantCulture);
                    return AsDouble().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId:
                    if (Value == null) return null;
                    Element e = Element.Document.GetElement(AsElementId());
                    return e?.Name ?? string.Empty;
            }
            return null;
        }

        public bool Set(string value) => SetValue(StorageType.String, value);

        public bool Set(int value) => SetValue(StorageType.Integer, value);

        public bool Set(double value) => SetValue(StorageType.Double, value);

        public bool Set(ElementId value) => SetValue(StorageType.ElementId, value);

        private bool SetValue(StorageType storageType, object value)
        {
            if (IsReadOnly)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The parameter is read-only.");
            Element.Document.EnsureModifiable();
            // A value of another storage type is refused, as Revit does.
            if (storageType != StorageType) return false;
            Value = value;
            return true;
        }
    }
}
