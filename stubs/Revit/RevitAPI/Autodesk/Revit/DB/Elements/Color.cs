// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public class Color
    {
        private readonly bool _valid;
        private readonly byte _red, _green, _blue;

        public Color(byte red, byte green, byte blue)
        {
            _red = red;
            _green = green;
            _blue = blue;
            _valid = true;
        }

        private Color() { }

        public static Color InvalidColorValue => new Color();

        public bool IsValid => _valid;

        public byte Red => Checked(_red);
        public byte Green => Checked(_green);
        public byte Blue => Checked(_blue);

        private byte Checked(byte value)
        {
            if (!_valid) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The color is not valid.");
            return value;
        }
    }
}
