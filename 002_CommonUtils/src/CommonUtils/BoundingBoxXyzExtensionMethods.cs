/*
 * Extends BoundingBoxXYZ with its center, the midpoint of Min and Max.
 */
using Autodesk.Revit.DB;

namespace CommonUtils
{
    public static class BoundingBoxXyzExtensionMethods
    {
        public static XYZ Center(this BoundingBoxXYZ bb)
        {
            return (bb.Min + bb.Max) / 2;
        }
    }
}
