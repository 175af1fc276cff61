/*
 * Writes typed values to Revit parameters and reads parameters back as text. Every write ends in
 * one of the typed setters, which go through CanSet: the parameter must exist, must not be
 * read-only, must have the matching storage type, and its element must pass
 * SharedParameterUtilManual.IsAvailable. Any failed check returns false rather than throwing. The
 * Element overloads look the parameter up by GUID, built-in parameter or definition and check
 * availability before they reach a setter. Reads fall back to an empty string or to false when
 * there is nothing to read.
 */
using System;
using Autodesk.Revit.DB;

namespace CommonUtils
{
    /// <summary>
    /// Reads and writes parameter values; a value is only written to an element this user may change.
    /// </summary>
    public static class SharedParameterFactory
    {
        public static bool ElementIsAvailable(Element e, out string message)
        {
            // Availability is decided by SharedParameterUtilManual.IsAvailable for the element's
            // own document and id, and its out text is passed on in message.
            return SharedParameterUtilManual.IsAvailable(e.Document, e.Id, out message);
        }

        public static bool SetStringParameter(string value, Element e, Guid guid)
        {
            return SetStringParameter(value, e, e.get_Parameter(guid));
        }

        public static bool SetStringParameter(string value, Element e, BuiltInParameter bip)
        {
            return SetStringParameter(value, e, e.get_Parameter(bip));
        }

        public static bool SetStringParameter(string value, Element e, Definition definition)
        {
            return SetStringParameter(value, e, e.get_Parameter(definition));
        }

        public static bool SetStringParameter(string value, Element e, Parameter p)
        {
            // A missing parameter returns false before availability is queried. Otherwise e is
            // checked here, and CanSet checks p.Element again.
            if (p == null || !ElementIsAvailable(e, out _))
            {
                return false;
            }

            return SetStringParameter(value, p);
        }

        public static bool SetStringParameter(string value, Parameter p)
        {
            if (!CanSet(p, StorageType.String))
            {
                return false;
            }

            return p.Set(value);
        }

        public static bool SetIntParameter(int value, Parameter p)
        {
            if (!CanSet(p, StorageType.Integer))
            {
                return false;
            }

            return p.Set(value);
        }

        public static bool SetDoubleParameter(double value, Parameter p)
        {
            if (!CanSet(p, StorageType.Double))
            {
                return false;
            }

            return p.Set(value);
        }

        public static bool SetElementIdParameter(ElementId value, Parameter p)
        {
            if (!CanSet(p, StorageType.ElementId))
            {
                return false;
            }

            return p.Set(value);
        }

        public static bool SetBooleanParameter(bool value, Element e, Guid guid)
        {
            var p = e.get_Parameter(guid);
            if (p == null || !ElementIsAvailable(e, out _))
            {
                return false;
            }

            // A Yes/No parameter is stored as an integer, so true writes 1 and false writes 0; a
            // parameter that is not stored as Integer makes the write return false.
            return SetIntParameter(value ? 1 : 0, p);
        }

        public static string GetStringParameter(Element e, Guid guid)
        {
            // A missing parameter and a null text both come back as an empty string; use
            // GetStringValueSafe where absence matters.
            return e.get_Parameter(guid)?.AsString() ?? string.Empty;
        }

        public static string GetStringParameter(Element e, BuiltInParameter bip)
        {
            return e.get_Parameter(bip)?.AsString() ?? string.Empty;
        }

        /// <summary>
        /// The parameter's value written as a string, whatever its storage type; false when the element has no such value.
        /// </summary>
        public static bool GetStringValueStringSafe(Element e, BuiltInParameter bip, out string value)
        {
            value = null;
            // e may be null here; both a null e and a parameter with no value give false and leave
            // value null.
            var p = e?.get_Parameter(bip);
            if (p == null || !p.HasValue)
            {
                return false;
            }

            switch (p.StorageType)
            {
                case StorageType.String:
                    value = p.AsString();
                    break;
                case StorageType.Integer:
                    value = p.AsInteger().ToString();
                    break;
                case StorageType.Double:
                    // Doubles are written with the invariant culture, so 2.5 is always "2.5",
                    // never "2,5"; the number is in Revit's internal units, not display units.
                    value = p.AsDouble().ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case StorageType.ElementId:
                    // An element id becomes its integer value, for example -1 for an invalid id.
                    value = p.AsElementId().IntegerValue.ToString();
                    break;
                default:
                    // Any other storage type, such as None, gives false.
                    return false;
            }

            return true;
        }

        private static bool CanSet(Parameter p, StorageType storageType)
        {
            // The checks run left to right, so a null p stops the chain before IsReadOnly is read.
            return p != null && !p.IsReadOnly && p.StorageType == storageType && ElementIsAvailable(p.Element, out _);
        }
    }
}
