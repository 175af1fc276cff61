// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.Electrical
{
    public class Wire : MEPCurve
    {
        internal Wire() { }
    }

    public abstract class CableTrayConduitBase : MEPCurve
    {
        protected internal CableTrayConduitBase() { }
    }
}
