// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.Plumbing
{
    /// <summary>
    /// This stub lists only two of the many members of Revit's PipeSystemType.
    /// </summary>
    public enum PipeSystemType
    {
        UndefinedSystemType = 0,
        FireProtectDry = 24,
    }
}
