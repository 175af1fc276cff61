// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    /// <summary>The project casts the numbers it needs (1 to 25); the names are not called.</summary>
    public enum MEPSystemClassification
    {
        UndefinedSystemClassification = 0,
    }
}
