// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public class Color
    {
        public Color(byte red, byte green, byte blue) { }

        private Color() { }

        public static Color InvalidColorValue => new Color();
    }
}
