// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.Electrical
{
    public class ElectricalSystem : MEPSystem
    {
        internal ElectricalSystem() { }

        public ElectricalSystemType SystemType { get; internal set; } = ElectricalSystemType.PowerCircuit;

        public string CircuitNumber => Name;

        public ElementSet Elements => MemberSet();
    }
}
