using System;
using Autodesk.Revit.DB;

namespace CommonUtils
{
    public static class RevitSharedParameterUtils
    {
        /// <summary>
        /// The shared parameter's text value; false when the element lacks the parameter or it holds no text.
        /// </summary>
        public static bool GetStringValueSafe(this Element e, Guid guid, out string value)
        {
            value = null;
            var p = e.get_Parameter(guid);
            if (p == null || p.StorageType != StorageType.String || !p.HasValue)
            {
                return false;
            }

            value = p.AsString();
            return true;
        }
    }
}
