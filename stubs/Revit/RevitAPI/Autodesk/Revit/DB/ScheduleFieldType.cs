// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Revit's ScheduleFieldType has more members than these three.
    /// </summary>
    public enum ScheduleFieldType
    {
        Instance = 0,
        ElementType = 1,
        Count = 2,
    }
}
