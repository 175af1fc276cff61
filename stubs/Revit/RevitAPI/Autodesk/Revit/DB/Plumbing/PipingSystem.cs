// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.Plumbing
{
    public class PipingSystem : MEPSystem
    {
        internal PipingSystem() { }

        public PipeSystemType SystemType { get; internal set; } = PipeSystemType.UndefinedSystemType;

        public ElementSet PipingNetwork => MemberSet();
    }
}
