// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Linq;

namespace Autodesk.Revit.DB
{
    // A global parameter: its value is the one parameter the model file gives the element (integer values only so far).
    public class GlobalParameter : Element
    {
        internal GlobalParameter() { }

        public ParameterValue GetValue()
        {
            Parameter p = OwnParameters.FirstOrDefault();
            return p != null && p.StorageType == StorageType.Integer ? new IntegerParameterValue(p.AsInteger()) : null;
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
}
