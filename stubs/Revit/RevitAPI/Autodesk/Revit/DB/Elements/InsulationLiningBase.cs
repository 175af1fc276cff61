// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public abstract class InsulationLiningBase : Element
    {
        protected internal InsulationLiningBase() { }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class DuctInsulation : InsulationLiningBase
    {
        internal DuctInsulation() { }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class PipeInsulation : InsulationLiningBase
    {
        internal PipeInsulation() { }
    }
}
