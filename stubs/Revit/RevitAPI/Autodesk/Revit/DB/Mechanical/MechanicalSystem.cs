// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.Mechanical
{
    public class MechanicalSystem : MEPSystem
    {
        internal MechanicalSystem() { }

        public DuctSystemType SystemType { get; internal set; } = DuctSystemType.UndefinedSystemType;

        public ElementSet DuctNetwork => MemberSet();
    }

    public class Space : SpatialElement
    {
        internal Space() { }
    }
}
