// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    // Revit's real numeric values.
    public enum BuiltInParameter
    {
        INVALID = -1,
        ALL_MODEL_MARK = -1001203,
        PROJECT_NUMBER = -1006316,
        PROJECT_NAME = -1006317,
        ROOM_NUMBER = -1001401,
        ROOM_NAME = -1001402,
        ALL_MODEL_INSTANCE_COMMENTS = -1010106,
    }
}
