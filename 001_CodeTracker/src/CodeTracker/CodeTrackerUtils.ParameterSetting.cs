/*
 * Resolves parameter keys to Revit parameters and writes or clears their values. It also reads
 * layer and naming data from element types and derives short code fields on CodeStructure items. A
 * key is either a string that ParseValue turns into a shared-parameter Guid or a negative built-in
 * ElementId, or an int that is negative for a built-in parameter and non-negative for a
 * ParameterElement id. The setters first resolve the target Parameter through GetParameter, then
 * convert the source value to the parameter's storage type. Every method reports failure by
 * returning false or an empty string instead of throwing, except SetParameterItem for an
 * out-of-range pair index.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using CommonUtils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeTracker
{
    public static partial class CodeTrackerUtils
    {
        #region 清单处理
        /// <summary>
        /// Resolves the key of parameterData to a parameter id, using the same rules as the string
        /// overload: a Guid must name a SharedParameterElement in doc, and a negative ElementId
        /// must match a defined BuiltInParameter member. A null parameterData returns false with
        /// parameterId left null.
        /// </summary>
        public static bool GetParameterSource(Document doc, ParameterData parameterData, out ElementId parameterId)
        {
            parameterId = null;

            ParameterData current = parameterData;

            while (current != null)
            {
                string key = current.ParameterKey;
                if (string.IsNullOrEmpty(key))
                    return false;
                if (!ParseValue(key, out object value))
                    return false;
                if (value is Guid guid)
                {
                    SharedParameterElement shared = SharedParameterElement.Lookup(doc, guid);
                    if (shared == null || shared.Id == null)
                        return false;
                    parameterId = shared.Id;
                    return true;
                }
                else if (value is ElementId eid && eid.IntegerValue < 0)
                {
                    // Enum.TryParse accepts any numeric string, even one that names no member, so
                    // IsDefined is what rejects negative ids that are not real built-in
                    // parameters.
                    if (System.Enum.TryParse(eid.IntegerValue.ToString(), true, out BuiltInParameter bip))
                    {
                        if (System.Enum.IsDefined(typeof(BuiltInParameter), bip))
                        {
                            parameterId = eid;
                            return true;
                        }
                    }
                }
                return false;
            }

            return parameterId != null;
        }

        /// <summary>
        /// Returns true only when parameterId was set. A Guid that is not found, a non-negative
        /// ElementId, or a value of any other type leaves it null.
        /// </summary>
        public static bool GetParameterSource(Document doc, string parameterKey, out ElementId parameterId)
        {
            parameterId = null;

            if (string.IsNullOrEmpty(parameterKey))
                return false;
            if (!ParseValue(parameterKey, out object parameterValue))
                return false;

            // For shared parameters the result is the SharedParameterElement's own element id, not
            // the Guid.
            if (parameterValue is Guid guid)
            {
                SharedParameterElement shared = SharedParameterElement.Lookup(doc, guid);
                if (shared == null || shared.Id == null)
                    return false;
                parameterId = shared.Id;
            }
            else if (parameterValue is ElementId eid && eid.IntegerValue < 0)
            {
                if (System.Enum.TryParse(eid.IntegerValue.ToString(), true, out BuiltInParameter bip))
                {
                    if (System.Enum.IsDefined(typeof(BuiltInParameter), bip))
                    {
                        parameterId = eid;
                    }
                }
            }

            return parameterId != null;
        }

        /// <summary>
        /// Looks the key up on the element itself rather than on the document, so the result is
        /// null when the element does not carry that parameter even though the key is valid.
        /// </summary>
        public static bool GetParameter(Element elem, string parameterKey, out Parameter parameter)
        {
            parameter = null;

            if (string.IsNullOrEmpty(parameterKey))
                return false;
            if (!ParseValue(parameterKey, out object parameterValue))
                return false;
            if (parameterValue is Guid guid)
            {
                SharedParameterElement shared = SharedParameterElement.Lookup(elem.Document, guid);
                if (shared == null)
                    return false;
                // Reads by the GUID of the shared parameter element that was found, so the
                // parameter must be bound to this element's category or family.
                parameter = elem.get_Parameter(shared.GuidValue);
            }
            else if (parameterValue is ElementId eid && eid.IntegerValue < 0)
            {
                if (System.Enum.TryParse(eid.IntegerValue.ToString(), true, out BuiltInParameter bip))
                {
                    if (System.Enum.IsDefined(typeof(BuiltInParameter), bip))
                        parameter = elem.get_Parameter(bip);
                } 
            }

            return parameter != null;
        }

        /// <summary>
        /// A shorter version of the Guid branch above, for callers that already hold the Guid.
        /// </summary>
        public static bool GetSharedParameterSource(Document doc, Guid guid, out ElementId parameterId)
        {
            parameterId = null;

            SharedParameterElement shared = SharedParameterElement.Lookup(doc, guid);
            if (shared == null || shared.Id == null)
                return false;
            parameterId = shared.Id;

            return parameterId != null;
        }
        #endregion

        #region 参数设置

        /// <summary>
        /// Writes a text value through an integer key. A negative key is cast straight to
        /// BuiltInParameter, while any other key is loaded as a ParameterElement and its definition
        /// is used. Key -1 is rejected because it is the invalid element id.
        /// </summary>
        public static bool SetParameterItem(Element element, int parameterKey, string value) 
        {
            if (element == null || parameterKey == -1)
                return false;
            // A null value becomes an empty string, so the parameter is cleared rather than
            // skipped.
            if (string.IsNullOrEmpty(value))
                value = string.Empty;

            if (parameterKey < 0)
            {
                BuiltInParameter biparam = (BuiltInParameter)parameterKey;
                return SharedParameterFactory.SetStringParameter(value, element, biparam);
            }
            else if (element.Document.GetElement(new ElementId(parameterKey)) is ParameterElement pe)
            {
                return SharedParameterFactory.SetStringParameter(value, element, pe.GetDefinition());
            }
            return false;
        }

        /// <summary>
        /// Copies the Source value of pair i onto the element parameter named by the Target item.
        /// The conversion branch is picked by the Target item's StorageType, not by the resolved
        /// parameter's. An index outside ParameterPair throws.
        /// </summary>
        public static bool SetParameterItem(Element element, ZoneData data, int i)
        {
            ParameterItem target = data.ParameterPair[i].Target;

            ParameterItem source = data.ParameterPair[i].Source;

            ParameterItem active;

            active = target;

            if (active == null)
            {
                return false;
            }

            if (source == null)
            {
                return false;
            }

            object activevalue = source.Value;

            // DBNull becomes an empty string. This then fails int and double parsing and the
            // ElementId type test, so only string targets accept it.
            if (activevalue == DBNull.Value)
            {
                activevalue = string.Empty;
            }

            if (!GetParameter(element, active.ParameterKey, out Parameter parameter))
                return false;


            if (active.StorageType == StorageType.String) 
            { 
                // An element id written to a text parameter stores the referenced element's name.
                // The write fails if the id no longer resolves.
                if (activevalue is ElementId id)
                {
                    Element elem = element.Document.GetElement(id);

                    if (elem == null)
                        return false;

                    return SharedParameterFactory.SetStringParameter(elem.Name, parameter);
                }
                if (activevalue is double length)
                {
                    // A length held in internal feet is turned into the document's display length
                    // unit and rounded to a whole number. For example, 0.5 ft in a millimetre
                    // document is 152.4 and is stored as "152". Math.Round rounds halves to even,
                    // so 152.5 also gives "152".
                    FormatOptions formatoptions = element.Document.GetUnits().GetFormatOptions(SpecTypeId.Length);
                    double displayValue = UnitUtils.ConvertFromInternalUnits(length, formatoptions.GetUnitTypeId());
                    displayValue = Math.Round(displayValue, 0);
                    return SharedParameterFactory.SetStringParameter(displayValue.ToString(), parameter);
                }

                return SharedParameterFactory.SetStringParameter(activevalue.ToString(), parameter);
            }
            else if (active.StorageType == StorageType.Integer)
            {
                if (activevalue is int i1)
                {
                    return SharedParameterFactory.SetIntParameter(i1, parameter);
                }
                
                // A non-int value falls back to parsing its text, so "12" is written but "12.0" or
                // an empty string is rejected.
                if(int.TryParse(activevalue.ToString(), out int i2))
                {
                    return SharedParameterFactory.SetIntParameter(i2, parameter);
                }
                return false;
            }
            else if (active.StorageType == StorageType.Double)
            {
                if (activevalue is double d1)
                {
                    return SharedParameterFactory.SetDoubleParameter(d1, parameter);
                }

                // double.TryParse uses the current culture here, so the decimal separator it
                // accepts depends on the machine's settings.
                if (double.TryParse(activevalue.ToString(), out double d2))
                {
                    return SharedParameterFactory.SetDoubleParameter(d2, parameter);
                }
                return false;
            }
            else if (active.StorageType == StorageType.ElementId)
            {
                // Only an ElementId source can fill an ElementId parameter. Other value types
                // reach the final false.
                if (activevalue is ElementId id)
                {
                    if (id == ElementId.InvalidElementId)
                        return false;

                    //非内置项
                    if (id.IntegerValue >= 0)
                    {
                        bool isSet = false;
                        try
                        {
                            isSet = SharedParameterFactory.SetElementIdParameter(id, parameter);
                        }
                        catch
                        {
                            return false;
                        }

                        return isSet;
                    }

                    return false;
                }
            }

            return false;

        }

        /// <summary>
        /// Uses the same conversion rules as SetParameterItem, but dispatches on the parameter's
        /// own StorageType and takes the value directly. p must not be null because p.StorageType
        /// is read first.
        /// </summary>
        public static bool SetParameter(Parameter p, object value)
        {
            if(value == DBNull.Value)
            {
                value = string.Empty;
            }
            if (p.StorageType == StorageType.String)
            {
                if (value is ElementId id)
                {
                    Element elem = p.Element.Document.GetElement(id);

                    if (elem == null)
                        return false;

                    return SharedParameterFactory.SetStringParameter(elem.Name, p);
                }
                // Same display-unit rounding as in SetParameterItem: internal feet are converted
                // to the document length unit and rounded to zero decimals.
                if (value is double length)
                {
                    FormatOptions formatoptions = p.Element.Document.GetUnits().GetFormatOptions(SpecTypeId.Length);
                    double displayValue = UnitUtils.ConvertFromInternalUnits(length, formatoptions.GetUnitTypeId());
                    displayValue = Math.Round(displayValue, 0);
                    return SharedParameterFactory.SetStringParameter(displayValue.ToString(), p);
                }

                return SharedParameterFactory.SetStringParameter(value.ToString(), p);
            }
            else if (p.StorageType == StorageType.Integer)
            {
                if (value is int i1)
                {
                    return SharedParameterFactory.SetIntParameter(i1, p);
                }

                // A value that is not an int is accepted only if its ToString parses as an
                // integer. A null value throws here because ToString is called on it.
                if (int.TryParse(value.ToString(), out int i2))
                {
                    return SharedParameterFactory.SetIntParameter(i2, p);
                }
                return false;
            }
            else if (p.StorageType == StorageType.Double)
            {
                if (value is double d1)
                {
                    return SharedParameterFactory.SetDoubleParameter(d1, p);
                }

                if (double.TryParse(value.ToString(), out double d2))
                {
                    return SharedParameterFactory.SetDoubleParameter(d2, p);
                }
                return false;
            }
            else if (p.StorageType == StorageType.ElementId)
            {
                // Invalid and negative ids return false, and a setter exception is swallowed as
                // false.
                if (value is ElementId id)
                {
                    if (id == ElementId.InvalidElementId)
                        return false;

                    //非内置项
                    if (id.IntegerValue >= 0)
                    {
                        bool isSet = false;
                        try
                        {
                            isSet = SharedParameterFactory.SetElementIdParameter(id, p);
                        }
                        catch
                        {
                            return false;
                        }

                        return isSet;
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Clears a parameter to its empty state for its storage type: an empty string, zero, or
        /// InvalidElementId. A parameter with StorageType None returns false.
        /// </summary>
        public static bool ReSetParameter(Parameter p)
        {
            if(p == null)
                return false;

            if (p.StorageType == StorageType.String)
            {
                return SharedParameterFactory.SetStringParameter(string.Empty, p);
            }
            else if (p.StorageType == StorageType.Integer)
            {
                // An integer or double parameter that has never been given a value already counts
                // as reset, so true is returned without writing a zero.
                if (!p.HasValue)
                {
                    return true;
                }
                return SharedParameterFactory.SetIntParameter(0, p);
            }
            else if (p.StorageType == StorageType.Double)
            {
                if (!p.HasValue)
                    return true;

                return SharedParameterFactory.SetDoubleParameter(0, p);
            }
            else if (p.StorageType == StorageType.ElementId)
            {
                // ElementId parameters are cleared unconditionally, even if they already hold no
                // value.
                return SharedParameterFactory.SetElementIdParameter(ElementId.InvalidElementId, p);
            }

            return false;
        }
        /// <summary>
        /// The read counterpart of the int-key SetParameterItem. It uses the same -1 rejection, a
        /// negative cast to BuiltInParameter, and a ParameterElement lookup for non-negative keys.
        /// </summary>
        public static bool GetParameter(Element element,int parameterKey, out Parameter parameter)
        {
            parameter = null;

            if (element == null || parameterKey == -1)
                return false;

            if (parameterKey < 0)
            {
                BuiltInParameter biparam = (BuiltInParameter)parameterKey;
                parameter = element.get_Parameter(biparam);
            }
            else if (element.Document.GetElement(new ElementId(parameterKey)) is ParameterElement pe)
            {
                parameter = element.get_Parameter(pe.GetDefinition());
            }

            return parameter != null;
        }

        #endregion

        /// <summary>
        /// Only wall, ceiling, roof and floor types are inspected. Any other ElementType, or one
        /// without a compound structure, returns false with a null list.
        /// </summary>
        public static bool GetCompoundStructureLayers(ElementType elem, out IList<CompoundStructureLayer> compoundStructureLayers)
        {
            compoundStructureLayers = null;

            CompoundStructure compoundStructure = null;

            // The type checks are independent ifs, but an element can match at most one, so at
            // most one structure is read.
            if (elem is WallType) compoundStructure = (elem as WallType).GetCompoundStructure();
            if (elem is CeilingType) compoundStructure = (elem as CeilingType).GetCompoundStructure();
            if (elem is RoofType) compoundStructure = (elem as RoofType).GetCompoundStructure();
            if (elem is FloorType) compoundStructure = (elem as FloorType).GetCompoundStructure();

            if (compoundStructure == null)
                return false;

            compoundStructureLayers = compoundStructure.GetLayers();

            return compoundStructureLayers != null;
        }

        /// <summary>
        /// name starts as the type name and stays that way on every failure path, so callers can
        /// still use it when false is returned.
        /// </summary>
        public static bool GetMainCoreLayerMaterial(ElementType elem, out string name)
        {
            name = elem.Name;

            CompoundStructure compoundStructure = null;

            if (elem is WallType) compoundStructure = (elem as WallType).GetCompoundStructure();
            if (elem is CeilingType) compoundStructure = (elem as CeilingType).GetCompoundStructure();
            if (elem is RoofType) compoundStructure = (elem as RoofType).GetCompoundStructure();
            if (elem is FloorType) compoundStructure = (elem as FloorType).GetCompoundStructure();

            if (compoundStructure == null)
                return false;

            CompoundStructureLayer coreLayer = null;

            // Picks the widest core layer. Because maxWidth starts at 0 and the test is strict,
            // zero-width layers are never chosen and the first of equal widths wins. For example,
            // core widths 0.1, 0.3 and 0.3 select the second layer.
            double maxWidth = 0;
            for (int i = 0; i < compoundStructure.LayerCount; i++)
            {
                if (compoundStructure.IsCoreLayer(i))
                {
                    // GetLayers is called again on each core index, and the layer is taken by the
                    // same index that IsCoreLayer checked.
                    CompoundStructureLayer layer = compoundStructure.GetLayers()[i];
                    if (layer.Width > maxWidth)
                    {
                        coreLayer = layer;
                        maxWidth = layer.Width;
                    }
                }
            }

            if (coreLayer == null)
                return false;

            // A layer whose material id does not resolve to a Material still returns true, with
            // the type name as the result.
            Material material = elem.Document.GetElement(coreLayer.MaterialId) as Material;

            name = material == null ? elem.Name : material.Name;

            return true;
        }

        /// <summary>
        /// Uses the same four type cases as GetCompoundStructureLayers, but returns the structure
        /// itself and uses else-if chaining.
        /// </summary>
        public static bool GetCompoundStructure(ElementType elem, out CompoundStructure compoundStructure)
        {
            compoundStructure = null;
            if (elem is WallType)
            {
                WallType wt = elem as WallType;
                compoundStructure = wt.GetCompoundStructure();
            }
            else if (elem is CeilingType)
            {
                CeilingType cts = elem as CeilingType;
                compoundStructure = cts.GetCompoundStructure();
            }
            else if (elem is RoofType)
            {
                RoofType rts = elem as RoofType;
                compoundStructure = rts.GetCompoundStructure();
            }
            else if (elem is FloorType)
            {
                FloorType ft = elem as FloorType;
                compoundStructure = ft.GetCompoundStructure();
            }

            return compoundStructure != null;
        }

        /// <summary>
        /// Tries three sources in order: the instance parameter found by name, the type parameter
        /// with the same name, then the type's built-in FIRE_RATING. The first non-empty text with
        /// more than one punctuation character is accepted. For example, "1.5/2.0" has two
        /// punctuation marks and is accepted, while "1.5h" has one and is rejected.
        /// </summary>
        public static bool GetFireRating(CodeStructure item, out string fireRating)
        {
            fireRating = string.Empty;

            if (item.Element == null)
                return false;

            if (GetNonEmptyParameterString(item.Element.LookupParameter("耐火等级"), out fireRating))
            {
                if (fireRating.Count(c => char.IsPunctuation(c)) > 1)
                {
                    return true;
                }
            }
            // The type-level sources are tried only when the instance value is missing or does not
            // pass the punctuation test.
            if (item.ElementType != null)
            {
                if (GetNonEmptyParameterString(item.ElementType.LookupParameter("耐火等级"), out fireRating))
                {
                    if (fireRating.Count(c => char.IsPunctuation(c)) > 1)
                    {
                        return true;
                    }
                }
                if (GetNonEmptyParameterString(item.ElementType.get_Parameter(BuiltInParameter.FIRE_RATING)
                    , out fireRating))
                {
                    if (fireRating.Count(c => char.IsPunctuation(c)) > 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A null element gives "". An element without the family-and-type parameter gives its
        /// Name. A parameter whose value string is empty gives "".
        /// </summary>
        public static string GetFamilyAndType(Element elem)
        {
            if (elem == null)
                return "";

            Parameter familyAndType = elem.get_Parameter(BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM);

            if (familyAndType == null)
                return elem.Name;
            string result = familyAndType.AsValueString();

            if (!string.IsNullOrEmpty(result))
                return result;

            return "";
        }
        public static string GetFamilyAndType(CodeStructure item)
        {
            // A type, when present, takes priority, and the result is its family name and type
            // name joined by a full-width colon.
            if (item.ElementType != null)
            {
                return item.ElementType.FamilyName + "：" + item.ElementType.Name;
            }
            if (item.Element != null)
            {
                Parameter familyAndType = item.Element.get_Parameter(BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM);

                if (familyAndType == null)
                    return item.Element.Name;

                string result = familyAndType.AsValueString();

                if (!string.IsNullOrEmpty(result))
                    return result;

                // With no usable family-and-type text, this falls back to the element's runtime
                // class name, joined with the same colon.
                return item.Element.GetType().Name + "：" + item.Element.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Only a FamilySymbol type yields a family id. System types such as wall types give an
        /// empty string.
        /// </summary>
        public static string GetFamilyId(CodeStructure item)
        {
            if(item.ElementType is FamilySymbol fs) 
            {
                if(fs != null)
                    return fs.Family.Id.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Fills RefPriSysComp from RefCompClass only when it is null or empty. A value that is
        /// already present is kept.
        /// </summary>
        public static void SetRefPriSysCompIfEmpty(CodeStructure item)
        {
            if (string.IsNullOrEmpty(item.RefPriSysComp))
                item.RefPriSysComp = item.RefCompClass;
        }

        /// <summary>
        /// Keeps the first two characters of RefCompClass. For example, "1234" gives "12". A
        /// one-character value leaves RefCompClass2b unchanged rather than setting it.
        /// </summary>
        public static void GetRefCompClass2b(CodeStructure item)
        {
            string source = item.RefCompClass;
            if (string.IsNullOrEmpty(source))
                return;

            //保证取到两位
            while (source.Length > 2)
            {
                source = source.Remove(source.Length - 1, 1);
            }

            if (source.Length == 2)
                item.RefCompClass2b = source;
        }

        /// <summary>
        /// Takes up to the first three characters. For example, "ABCD" gives "ABC" and "AB" is
        /// copied as is. An empty source leaves RefPriSysClassPA unchanged.
        /// </summary>
        public static void GetRefPriSysClassPA(CodeStructure item)
        {
            if(!string.IsNullOrEmpty(item.RefPriSysClass))
            {
                if (item.RefPriSysClass.Length > 3) item.RefPriSysClassPA = item.RefPriSysClass.Substring(0, 3);
                else item.RefPriSysClassPA = item.RefPriSysClass;
            }
        }

        /// <summary>
        /// Sets RefPriSysCompPA to the first two characters. For example, "ABC" gives "AB" and "AB"
        /// gives "AB". A one-character value leaves RefPriSysCompPA unchanged.
        /// </summary>
        public static void GetRefPriCompClassPA(CodeStructure item)
        {
            if (!string.IsNullOrEmpty(item.RefPriSysComp))
            {
                // The loop body runs at most once because of the break, so it acts as a single
                // length check.
                while (item.RefPriSysComp.Length > 2)
                {
                    item.RefPriSysCompPA = item.RefPriSysComp.Substring(0, 2);
                    break;
                }
                if(item.RefPriSysComp.Length == 2)
                {
                    item.RefPriSysCompPA = item.RefPriSysComp;
                }
            }
        }
    }

}
