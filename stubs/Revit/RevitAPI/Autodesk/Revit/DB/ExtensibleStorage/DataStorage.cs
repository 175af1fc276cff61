// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class DataStorage : Element
    {
        internal DataStorage() { }

        public static DataStorage Create(Document document)
        {
            document.EnsureModifiable();
            return document.AddElement(new DataStorage());
        }
    }
}
