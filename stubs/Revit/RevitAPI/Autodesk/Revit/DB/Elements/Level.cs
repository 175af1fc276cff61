// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public class Level : Element
    {
        internal Level() { }

        public double Elevation { get; internal set; }

        public double ProjectElevation => Elevation;
    }
}
