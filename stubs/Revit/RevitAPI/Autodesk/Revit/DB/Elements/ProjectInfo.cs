// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public class ProjectInfo : Element
    {
        internal ProjectInfo() { }

        public string Number
        {
            get => get_Parameter(BuiltInParameter.PROJECT_NUMBER)?.AsString() ?? string.Empty;
            set => get_Parameter(BuiltInParameter.PROJECT_NUMBER)?.Set(value);
        }
    }
}
