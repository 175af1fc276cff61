/*
 * Gives a fixed mid-grey (128, 128, 128), whatever colour it extends.
 */
using Autodesk.Revit.DB;

namespace CommonUtils
{
    public static class ColorExtensionMethods
    {
        public static Color Grey(this Color color)
        {
            return new Color(128, 128, 128);
        }
    }
}
