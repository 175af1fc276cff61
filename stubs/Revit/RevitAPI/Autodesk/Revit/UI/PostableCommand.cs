// Stands in for Autodesk Revit's API (RevitAPIUI.dll): see README.md.
namespace Autodesk.Revit.UI
{
    // Revit's built-in commands that an add-in can post; the add-in names them by their numbers.
    public enum PostableCommand
    {
    }
}
