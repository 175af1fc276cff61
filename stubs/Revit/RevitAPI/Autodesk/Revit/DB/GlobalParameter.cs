// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Linq;

namespace Autodesk.Revit.DB
{
    // A global parameter: its value is the one parameter the model file gives the element.
    public class GlobalParameter : Element
    {
        internal GlobalParameter() { }

        public ParameterValue GetValue()
        {
            Parameter p = OwnParameters.FirstOrDefault();
            if (p == null) return null;
            switch (p.StorageType)
            {
                case StorageType.Integer: return new IntegerParameterValue(p.AsInteger());
                case StorageType.Double: return new DoubleParameterValue(p.AsDouble());
                case StorageType.String: return new StringParameterValue(p.AsString());
                default: return new ElementIdParameterValue(p.AsElementId());
            }
        }
    }

    public static class GlobalParametersManager
    {
        public static ElementId FindByName(Document document, string name) =>
            document.AllElements().OfType<GlobalParameter>().FirstOrDefault(g => g.Name == name)?.Id ?? ElementId.InvalidElementId;
    }

    public abstract class ParameterValue
    {
    }

    public class IntegerParameterValue : ParameterValue
    {
        public IntegerParameterValue(int value) { Value = value; }

        public int Value { get; set; }
    }

    public class DoubleParameterValue : ParameterValue
    {
        public DoubleParameterValue(double value) { Value = value; }

        public double Value { get; set; }
    }

    public class StringParameterValue : ParameterValue
    {
        public StringParameterValue(string value) { Value = value; }

        public string Value { get; set; }
    }

    public class ElementIdParameterValue : ParameterValue
    {
        public ElementIdParameterValue(ElementId value) { Value = value; }

        public ElementId Value { get; set; }
    }
}
