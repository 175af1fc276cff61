// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public enum LinkedFileStatus
    {
        Invalid = -1,
        Loaded = 0,
        Unloaded = 1,
        Imported = 2,
        NotFound = 3,
        LocallyUnloaded = 6,
    }
}
