/*
 * Extracts the bare circuit number of an electrical system using its panel's circuit naming
 * setting, and builds reference designation strings from the parts of a CodeStructure. It also
 * supplies Revit parameter readers that return success as a bool and the value through an out
 * parameter. Most reference builders pass each part through GetSafeString, so a missing required
 * part makes the whole result "" and a missing optional part is skipped. Separators, prefixes and
 * labels come from the application Settings. The file also parses TFM-style system codes with
 * fixed or caller-supplied regex patterns, resolves per-build ruleset paths under Documents,
 * detects a file's encoding and looks up grid and list view columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Settings = CodeTracker.Properties.Settings;

namespace CodeTracker
{
    public static partial class CodeTrackerUtils
    {


        /// <summary>internal circuit number -> circuitnumber property of eSys with removed prefix if exists</summary>
        /// <param name="eSys"></param>
        /// <param name="circuitnumber"></param>
        /// <returns></returns>
        public static bool GetInternalCircuitNumber(ElectricalSystem eSys, ParameterData parameterData, out string circuitnumber)
        {
            // The text comes from the system's CircuitNumber, or from the parameter named by
            // parameterData.ParameterKey when that key is non-empty. If the configured parameter
            // is not found, the method fails rather than falling back to CircuitNumber. The
            // panel's circuit naming setting then decides how many leading characters to strip.
            // Every failure path returns false with circuitnumber empty.
            circuitnumber = string.Empty;
            if (eSys == null) return false;

            FamilyInstance panel = eSys.BaseEquipment;
            if (panel == null) return false;

            if (parameterData == null) return false;


            string circuitNumberString = eSys.CircuitNumber;
            if (parameterData.ParameterKey != "")
            {
                Parameter parameterCircuitNumber;
                if (GetParameterFromSettings(eSys, parameterData.ParameterKey, out parameterCircuitNumber))
                {
                    circuitNumberString = parameterCircuitNumber.AsString();
                }
                else return false;
            }


            if (string.IsNullOrEmpty(circuitNumberString)) return false;

            // Prefix lengths come from the panel's name and from its circuit prefix separator and
            // circuit prefix parameters. A missing or blank parameter counts as length zero.
            int panelLength = panel.Name.Length;

            int refNameLength = 0;
            string panelReferenceName;
            int refNumberLength = 0;
            string panelReferenceNumber;
            if (GetNonEmptyParameterString(panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX_SEPARATOR), out panelReferenceName))
            {
                refNameLength = panelReferenceName.Length;
            }
            if (GetNonEmptyParameterString(panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX), out panelReferenceNumber))
            {
                refNumberLength = panelReferenceNumber.Length;
            }
            string preference = panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_NAMING).AsValueString();

            // With no naming setting, the whole string is returned unchanged and counts as
            // success, skipping the stripping and the numeric check.
            if (string.IsNullOrEmpty(preference))
            {
                circuitnumber = circuitNumberString ?? "";

                return true;
            }

            int prefixLength = 0;

            // "Panel Name + Reference Name" strips the circuit prefix plus the separator; "Panel
            // Name" strips the panel name plus the separator. For example, panel "LP1" (3) with
            // separator "-" (1) gives prefixLength 4, so "LP1-12" becomes "12". A string shorter
            // than the prefix yields empty and later false. Any other naming text returns false.
            switch (preference)
            {
                case "Panel Name + Reference Name": prefixLength = refNumberLength + refNameLength; circuitnumber = circuitNumberString.Length < prefixLength ? string.Empty : circuitNumberString.Remove(0, prefixLength); break;
                case "Circuit Number": circuitnumber = circuitNumberString; break;
                case "Panel Name": prefixLength = panelLength + refNameLength; circuitnumber = circuitNumberString.Length < prefixLength ? string.Empty : circuitNumberString.Remove(0, prefixLength); break;
                default: return false;
            }

            // remove description string
            if (prefixLength != 0 && circuitNumberString.Length > prefixLength - 1)
            {
                // This inspects the character just before the cut point. When IsNumeric accepts
                // it, the result is replaced by GetLastDigits of the full string. In the "LP1-12"
                // example, index 3 is "-", so "12" is kept. "Circuit Number" leaves prefixLength
                // at 0 and skips this step.
                if (IsNumeric(circuitNumberString[prefixLength - 1].ToString()))
                    circuitnumber = GetLastDigits(circuitNumberString);
            }

            // Once here, the result is non-empty exactly when the final return is true.
            if (string.IsNullOrEmpty(circuitnumber)) return false;

            return !string.IsNullOrEmpty(circuitnumber);
        }


        public static bool GetInternalCircuitNumber(ElectricalSystem eSys, ParameterData parameterData, out string circuitnumber, out string prefix)
        {
            // Follows the same steps as the overload above and also returns prefix. Only the
            // "Panel Name + Reference Name" case fills it, with the trimmed circuit prefix value,
            // which is empty if that parameter is missing or blank. All other cases leave prefix
            // empty.
            circuitnumber = string.Empty;
            prefix = string.Empty;
            if (eSys == null) return false;

            FamilyInstance panel = eSys.BaseEquipment;
            if (panel == null) return false;

            if (parameterData == null) return false;


            string circuitNumberString = eSys.CircuitNumber;
            if (parameterData.ParameterKey != "")
            {
                Parameter parameterCircuitNumber;
                if (GetParameterFromSettings(eSys, parameterData.ParameterKey, out parameterCircuitNumber))
                {
                    circuitNumberString = parameterCircuitNumber.AsString();
                }
                else return false;
            }


            if (string.IsNullOrEmpty(circuitNumberString)) return false;

            int panelLength = panel.Name.Length;

            int refNameLength = 0;
            string panelReferenceName;
            int refNumberLength = 0;
            string panelReferenceNumber;
            if (GetNonEmptyParameterString(panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX_SEPARATOR), out panelReferenceName))
            {
                refNameLength = panelReferenceName.Length;
            }
            if (GetNonEmptyParameterString(panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX), out panelReferenceNumber))
            {
                refNumberLength = panelReferenceNumber.Length;
            }
            string preference = panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_NAMING).AsValueString();

            if (string.IsNullOrEmpty(preference))
            {
                circuitnumber = circuitNumberString ?? "";

                return true;
            }

            int prefixLength = 0;

            switch (preference)
            {
                // Uses the same stripping as the three-argument overload; prefix receives the
                // circuit prefix value whose length is part of prefixLength here.
                case "Panel Name + Reference Name": prefixLength = refNumberLength + refNameLength; circuitnumber = circuitNumberString.Length < prefixLength ? string.Empty : circuitNumberString.Remove(0, prefixLength); prefix = panelReferenceNumber; break;
                case "Circuit Number": circuitnumber = circuitNumberString; break;
                case "Panel Name": prefixLength = panelLength + refNameLength; circuitnumber = circuitNumberString.Length < prefixLength ? string.Empty : circuitNumberString.Remove(0, prefixLength); break;
                default: return false;
            }

            // remove description string
            if (prefixLength != 0 && circuitNumberString.Length > prefixLength - 1)
            {
                if (IsNumeric(circuitNumberString[prefixLength - 1].ToString()))
                    circuitnumber = GetLastDigits(circuitNumberString);
            }

            if (string.IsNullOrEmpty(circuitnumber)) return false;

            return !string.IsNullOrEmpty(circuitnumber);
        }



        public static bool GetEncoding(string filename, out Encoding encoding)
        {
            // Byte order mark detection happens on the first read, so one character is read before
            // CurrentEncoding is taken. Without a mark, the reader keeps Encoding.Default. Any
            // exception, such as a missing file, returns false with encoding null.
            encoding = null;

            try
            {
                using (var reader = new StreamReader(filename, Encoding.Default, true))
                {
                    if (reader.Peek() >= 0)
                    {
                        reader.Read();
                    }

                    encoding = reader.CurrentEncoding;
                    reader.Close();
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>Returns default ruleset path based on current Revit build version</summary>
        /// <returns></returns>
        public static string GetDefaultRulesetPath()
        {
            // The path is Documents, then AppFolder, then the Revit build version, so each build
            // gets its own ruleset folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                            AppFolder, CodeTrackerStorageEx.RevitBuildVersion);
        }



        public static string GetDefaultRulesetPath(string path, SourceType sourceType)
        {
            string endpath;

            // TFMComponentType maps to the TFM ruleset setting; every other source type falls back
            // to the STC setting. Path.Combine returns endpath alone if it is a rooted path.
            switch (sourceType)
            {
                case SourceType.TFMComponentType: endpath = Settings.Default.TFMRulesetPath; break;
                default: endpath = Settings.Default.STCRulesetPath; break;
            }
            return Path.Combine(path, endpath);
        }


        public static string GetDefaultRulesetPath(SourceType sourceType)
        {

            // Combines the per-build default folder with the ruleset file chosen per source type,
            // doing in one call what the two overloads above do separately.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                            AppFolder, CodeTrackerStorageEx.RevitBuildVersion);

            string endpath;

            switch (sourceType)
            {
                case SourceType.TFMComponentType: endpath = Settings.Default.TFMRulesetPath; break;
                default: endpath = Settings.Default.STCRulesetPath; break;
            }
            return Path.Combine(path, endpath);
        }

        private static string NormalizePlusPrefix(string loc)
        {
            // Remove leading separate character(+) and add the source prefix
            if (string.IsNullOrEmpty(loc))
            {
                // Null or empty input is returned as is, without the source prefix.
                return loc;
            }
            else
            {
                // All leading '+' characters are removed before PrefixSource is added, so "++B1"
                // and "B1" both become PrefixSource + "B1".
                loc = loc.TrimStart('+');
            }
            loc = Settings.Default.PrefixSource + loc;
            return loc;
        }
        /// <summary>creates reference designation codestructure ref string</summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string CreateRefString(CodeStructure c)
        {
            // Parts are joined in a fixed order: complex, location, part separator, optional
            // system component, system class, dotted system numbers, optional occurrence part,
            // prefixed component class, dotted type numbers, then PostRefString. Only the system
            // class is required; without it the result is "". For example, location "+B1", class
            // "KB" and number "3", with the rest empty and the component setting _None, give
            // PrefixSource + "B1" + SeparatePartOcc + "KB.3" + PostRefString.
            string complex;
            GetSafeString(c.RefComplex, out complex);

            string s = complex + NormalizePlusPrefix(c.RefPriSysLoc) + Settings.Default.SeparatePartOcc;
            // The component is added only when its setting is not named _None and its value is
            // non-empty. It is followed by a literal dot, not the configured separator.
            if (c.Settings.IdRefPriSysComp.Name != _None && GetSafeString(c.RefPriSysComp, out string comp))
            {
                s += comp + ".";
            }

            if (!GetSafeString(c.RefPriSysClass, out string sysClass))
            {
                return "";
            }
            s += sysClass;

            GetSafeString(c.RefPriSysNo1, out string no1);
            if (!string.IsNullOrEmpty(no1)) no1 = "." + no1;

            GetSafeString(c.RefPriSysNo2, out string no2);
            if (!string.IsNullOrEmpty(no2)) no2 = "." + no2;

            s = s + no1 + no2;

            // When both the occurrence number and the component class exist, the class appears
            // here and again, with PrefixComp, below.
            if (GetSafeString(c.RefCompOccNo, out string compOccNo) && GetSafeString(c.RefCompClass, out string refCompClass))
            {
                s = s + Settings.Default.SeparatePartOcc + refCompClass + compOccNo;
            }

            GetSafeString(c.RefCompClass, out string compClass);
            if (!string.IsNullOrEmpty(compClass))
            {
                compClass = Settings.Default.PrefixComp + compClass;
            }
            s += compClass;

            GetSafeString(c.RefCompTypeNo1, out string typeNo1);
            if (!string.IsNullOrEmpty(typeNo1))
            {
                typeNo1 = "." + typeNo1;
            }
            GetSafeString(c.RefCompTypeNo2, out string typeNo2);
            if (!string.IsNullOrEmpty(typeNo2))
            {
                typeNo2 = "." + typeNo2;
            }

            // PostRefString is appended unchanged; a null value adds nothing in string
            // concatenation.
            s = s + typeNo1 + typeNo2 + c.PostRefString;
            return s;
        }

        /// <summary>creates refence desingation pri sys only</summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string CreateRefPriSysOcc(CodeStructure c)
        {
            // Here the component slot depends on whether its setting has a ParameterKey, not on
            // its Name as in CreateRefString. The class and first number are required, and all
            // joins use SeparatePartOcc. For example, no component key, class "KB" and numbers "3"
            // and "" give "KB" + SeparatePartOcc + "3".
            string s = "";
            bool noPriSysComp = string.IsNullOrEmpty(c.Settings.IdRefPriSysComp.ParameterKey);
            if (!noPriSysComp && GetSafeString(c.RefPriSysComp, out string comp))
            {
                s += comp;
            }

            if (!GetSafeString(c.RefPriSysClass, out string class1))
            {
                return "";
            }
            // With a component key set, the separator goes before the class even when the
            // component value was empty, so the result then starts with the separator.
            s += string.IsNullOrEmpty(c.Settings.IdRefPriSysComp.ParameterKey) ?
                class1 :
                Settings.Default.SeparatePartOcc + class1;

            if (!GetSafeString(c.RefPriSysNo1, out string no1))
            {
                return "";
            }
            s = s + Settings.Default.SeparatePartOcc + no1;

            if (GetSafeString(c.RefPriSysNo2, out string no2))
            {
                s = s + Settings.Default.SeparatePartOcc + no2;
            }

            return s;
        }

        /// <summary> Comp Occ string</summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string CreateRefCompOcc(CodeStructure c)
        {
            // The class and occurrence number are both required and are joined with no separator;
            // for example, "QA" and "2" give "QA2".
            if (!GetSafeString(c.RefCompClass, out string s))
            {
                return "";
            }

            if (!GetSafeString(c.RefCompOccNo, out string no))
            {
                return "";
            }
            return s + no;
        }


        /// <summary>compose component occurrence string from codestructure</summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string CreateRefCompOcc2b(CodeStructure c)
        {
            // Works like CreateRefCompOcc but takes the class from RefCompClass2b.
            if (!GetSafeString(c.RefCompClass2b, out string s))
            {
                return "";
            }

            if (!GetSafeString(c.RefCompOccNo, out string no))
            {
                return "";
            }
            return s + no;
        }

        /// <summary>component type code string from code structure</summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string RefCompType(CodeStructure c)
        {
            // The class and first type number are required and the second type number is optional.
            // Parts are joined with SeparatePartOcc.
            string s = "";

            if (!GetSafeString(c.RefCompClass, out string compClass))
            {
                return "";
            }
            s += compClass;

            if (!GetSafeString(c.RefCompTypeNo1, out string typeNo1))
            {
                return "";
            }
            s = s + Settings.Default.SeparatePartOcc + typeNo1;

            if (GetSafeString(c.RefCompTypeNo2, out string typeNo2))
            {
                s = s + Settings.Default.SeparatePartOcc + typeNo2;
            }

            return s;
        }

        public static string RefCompType2b(CodeStructure c)
        {
            // Unlike RefCompType, this uses the 2b class and never adds the second type number.
            string s = string.Empty;
            if (!GetSafeString(c.RefCompClass2b, out string class2b))
            {
                return "";
            }
            s += class2b;

            if (!GetSafeString(c.RefCompTypeNo1, out string typeNo1))
            {
                return "";
            }

            s = s + Settings.Default.SeparatePartOcc + typeNo1;

            return s;
        }


        /// <summary>compose refestring hist1 from codestructure</summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string RefStringHist1(CodeStructure c)
        {
            // Built from the PA variants of location, class and component, but from the plain
            // first and second system numbers. The location is optional; the class and first
            // number are required, or the result is "".
            string loc;
            GetSafeString(c.RefPriSysLocPA, out loc);
            string result = loc;
            if (!GetSafeString(c.RefPriSysClassPA, out string class1))
            {
                return "";
            }

            result += Settings.Default.PrefixComp + class1;
            if (!GetSafeString(c.RefPriSysNo1, out string no1))
            {
                return "";
            }
            result = result + Settings.Default.SeparatePartOcc + no1;
            // PrefixComp is appended even when the PA component is empty, and the second number
            // follows with no separator.
            GetSafeString(c.RefPriSysCompPA, out string comp);
            result = result + Settings.Default.PrefixComp + comp;
            if (GetSafeString(c.RefPriSysNo2, out string no2))
            {
                result += no2;
            }
            return result;
        }

        public static string RefStringHist2(CodeStructure c)
        {
            // Starts like RefStringHist1, then adds PrefixComp with the 2b class, followed
            // directly by the first type number. Every part except the location is required.
            GetSafeString(c.RefPriSysLocPA, out string loc);
            string result = loc;
            if (!GetSafeString(c.RefPriSysClassPA, out string class1))
            {
                return "";
            }
            result += Settings.Default.PrefixComp + class1;
            if (!GetSafeString(c.RefPriSysNo1, out string no1))
            {
                return "";
            }
            result = result + Settings.Default.SeparatePartOcc + no1;

            if (!GetSafeString(c.RefCompClass2b, out string class2b))
            {
                return "";
            }
            result = result + Settings.Default.PrefixComp + class2b;

            if (!GetSafeString(c.RefCompTypeNo1, out string typeNo1))
            {
                return "";
            }
            result += typeNo1;

            // When the first type number setting is named _Auto, WildChar is appended.
            if (c.Settings.IdRefCompTypeNo1.Name == _Auto)
            {
                result += Settings.Default.WildChar;
            }
            return result;
        }

        /// <summary>returns property s as out if it is not empty or null</summary>
        /// <param name="s"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool GetSafeString(string s, out string value)
        {
            // Converts null to "" so callers can concatenate without checks. The return value lets
            // callers tell required parts from optional ones. Whitespace-only input is not trimmed
            // and counts as present.
            if (!string.IsNullOrEmpty(s))
            {
                value = s;
            }
            else
            {
                value = "";
            }
            return !string.IsNullOrEmpty(value);
        }
        /// <summary>returns listview column index</summary>
        /// <param name="lv"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetColumnIndex(ListView lv, string key)
        {
            // Returns -1 when no column has that key.
            return lv.Columns.IndexOfKey(key);
        }

        public static int GetDataGridColumnIndex(DataGridView grid, string name)
        {
            // The comparison ignores case and surrounding spaces on both names, the first matching
            // column wins, and -1 means no match.
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                if (grid.Columns[i].Name.ToLower().Trim() == name.ToLower().Trim())
                {
                    return i;
                }
            }
            return -1;
        }



        /// <summary>parse string value as Element Id or Guid</summary>
        /// <param name="toParse"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ParseValue(string toParse, out object value)
        {
            // Integer parsing is tried first, so any numeric text becomes an ElementId; only
            // non-numeric text is tried as a Guid. For example, "123" gives ElementId 123. Empty
            // input, or text matching neither, returns false with value null.
            value = null;

            if (string.IsNullOrEmpty(toParse)) return false;

            int intParser;

            if (int.TryParse(toParse, out intParser))
            {
                value = new ElementId(intParser);
                return true;
            }

            Guid guidParser;

            if (Guid.TryParse(toParse, out guidParser))
            {
                value = guidParser;

                return true;
            }
            return false;
        }
        /// <summary>returns non empty parameter string</summary>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool GetNonEmptyParameterString(Parameter parameter, out string value)
        {
            value = string.Empty;

            if (parameter == null) return false;

            // Yes/No parameters are read even when HasValue is false. Any other parameter without
            // a value yields "" and false.
            if (parameter.HasValue || parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
            {
                if (parameter.StorageType == StorageType.String)
                {
                    value = parameter.AsString();
                }
                else if (parameter.StorageType == StorageType.ElementId)
                {
                    Element e = parameter.Element;

                    if (e == null) return false;

                    // For the type parameters, the ElementType is the element itself when it is a
                    // type, otherwise the element the id refers to. The type parameter yields the
                    // family name, the symbol id yields the type name, and family-and-type yields
                    // its displayed text. Other id parameters yield the id as text.
                    if (parameter.Id == new ElementId(BuiltInParameter.ELEM_TYPE_PARAM))
                    {
                        if ((e as ElementType ?? e.Document.GetElement(parameter.AsElementId())) is ElementType elementType) value = elementType.FamilyName;
                    }
                    else if (parameter.Id == new ElementId(BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM))
                    {
                        value = parameter.AsValueString();
                    }
                    else if (parameter.Id == new ElementId(BuiltInParameter.SYMBOL_ID_PARAM))
                    {
                        if ((e as ElementType ?? e.Document.GetElement(parameter.AsElementId())) is ElementType elementType) value = elementType.Name;
                    }
                    else
                    {
                        value = parameter.AsElementId().ToString();
                    }
                }
                else if (parameter.StorageType == StorageType.Integer || parameter.StorageType == StorageType.Double)
                {
                    // Yes/No maps 0 to labelNo and any other integer to labelYes. Other numbers
                    // use their displayed, unit-formatted text.
                    if (parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                    {
                        int yesno = parameter.AsInteger();
                        value = yesno == 0 ? Settings.Default.labelNo : Settings.Default.labelYes;
                    }
                    else value = parameter.AsValueString();
                }
                else
                {
                    value = parameter.AsString();
                }
            }

            // Null becomes "" and the text is trimmed, so a whitespace-only value counts as empty.
            value = value ?? string.Empty;
            value = value.Trim();

            return !string.IsNullOrEmpty(value);
        }
        /// <summary>returns parameter with guid assuming that parameter is an instance parameter and returnes is if not empty</summary>
        /// <param name="elem"></param>
        /// <param name="guid"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool GetNonEmptyParameterString(Element elem, Guid guid, out string value)
        {
            // Reads a shared parameter by GUID. Unlike the Parameter overload, it has no HasValue
            // check, no type handling and no trimming.
            value = string.Empty;

            if (elem == null) return false;

            Parameter parameter = elem.get_Parameter(guid);

            if (parameter == null)
            {
                return false;
            }
            value = parameter.AsString();

            if (string.IsNullOrEmpty(value)) return false;

            return true;
        }

        /// <summary>returns non empty parameter string if it doesn't fail</summary>
        /// <param name="e"></param>
        /// <param name="bip"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool GetNonEmptyParameterString(Element e, BuiltInParameter bip, out string value)
        {
            value = string.Empty;
            if (e == null) return false;

            // Delegates so that all the type handling and trimming of the Parameter overload
            // apply.
            return GetNonEmptyParameterString(e.get_Parameter(bip), out value);
        }

        /// <summary>returns non empty parameter string from Parameterdata</summary>
        /// <param name="element"></param>
        /// <param name="parameterData"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool GetNonEmptyParameterString(Element element, ParameterData parameterData, out string value)
        {
            // The parameter is found through GetParameterFromSettings using the settings key. It
            // must have a value, and its AsString text is returned untrimmed.
            value = string.Empty;

            if (parameterData == null) return false;

            if (!GetParameterFromSettings(element, parameterData.ParameterKey, out Parameter p)) return false;

            if (p == null)
            {
                return false;
            }

            if (!p.HasValue) return false;

            value = p.AsString();
            return !string.IsNullOrEmpty(value);
        }
        /// <summary>returns parameter value as ElementId</summary>
        /// <param name="elem"></param>
        /// <param name="bip"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool GetParameterValueAsElementId(Element elem, BuiltInParameter bip, out ElementId value)
        {
            // On any failure, value is InvalidElementId; a parameter holding the invalid id also
            // returns false.
            value = ElementId.InvalidElementId;

            if (elem == null) return false;

            Parameter p = elem.get_Parameter(bip);

            if (p == null)
            {
                return false;
            }

            value = p.AsElementId();

            if (value == null || value == ElementId.InvalidElementId)
            {
                return false;
            }

            return true;
        }
        /// <summary>returns parameter value as double</summary>
        /// <param name="elem"></param>
        /// <param name="bip"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool GetParameterValueAsDouble(Element elem, BuiltInParameter bip, out double value)
        {
            // The double is returned as Revit stores it, in internal units rather than display
            // units. Value stays 0.0 on failure.
            value = 0.0;

            if (elem == null) return false;

            Parameter p = elem.get_Parameter(bip);

            if (p == null)
            {
                return false;
            }
            if (!p.HasValue) return false;

            value = p.AsDouble();

            return true;
        }
        /// <summary>returns parameter value as double</summary>
        /// <param name="elem"></param>
        /// <param name="bip"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool GetParameterValueAsDouble(Element elem, string bip, out double value)
        {
            // Works like the overload above but finds the parameter by name with LookupParameter.
            value = 0.0;

            if (elem == null) return false;

            Parameter p = elem.LookupParameter(bip);

            if (p == null)
            {
                return false;
            }
            if (!p.HasValue) return false;

            value = p.AsDouble();

            return true;
        }
        /// <summary>Determines whether tested string is TFM system format and returns out parameters for class and numbers</summary>
        /// <param name="toTest"></param>
        /// <param name="refPriSysClass"></param>
        /// <param name="refPriSysNo1"></param>
        /// <param name="refPriSysNo2"></param>
        /// <returns></returns>
        public static bool IsTFMsystemFormat(string toTest, out string refPriSysClass, out string refPriSysNo1, out string refPriSysNo2)
        {
            // Both patterns require the text to start with at least eight digits and one more
            // character, then two or more capital letters. An unescaped "." matches any character,
            // but the split on '.' accepts only the expected part count, so the separators must
            // really be dots.
            refPriSysClass = "";
            refPriSysNo1 = "";
            refPriSysNo2 = "";

            // if string is zero length
            if (string.IsNullOrEmpty(toTest))
            {
                return false;
            }

            // matches pattern first
            string matchPatternTriple = @"(?<=^\d{8,}.)[A-Z]{2,}.[0-9]{1,2}.[0-9]{1,2}(?=.|$)";

            // For example, "12345678.KA.01.02" gives "KA", "01" and "02". For "12345678.KA.123",
            // the triple pattern matches "KA.123" with "2" as its middle separator. The split then
            // yields two parts, so the method falls through.
            Match matchTriple = Regex.Match(toTest, matchPatternTriple);
            if (matchTriple.Success)
            {
                string[] values = matchTriple.Value.Split(new char[] { '.' });
                if (values.Count() == 3)
                {
                    refPriSysClass = values[0];
                    refPriSysNo1 = values[1];
                    refPriSysNo2 = values[2];
                    return true;
                }
            }


            // The double pattern allows one to three digits, so "12345678.KA.123" gives "KA" and
            // "123" with no second number.
            string matchPatternDouble = @"(?<=^\d{8,}.)[A-Z]{2,}.\d{1,3}(?=.|$)";

            Match matchDouble = Regex.Match(toTest, matchPatternDouble);

            if (matchDouble.Success)
            {
                string[] values = matchDouble.Value.Split(new char[] { '.' });
                if (values.Count() == 2)
                {
                    refPriSysClass = values[0];
                    refPriSysNo1 = values[1];
                    return true;
                }
            }

            return false;
        }
        /// <summary>Determines if tested string matches custom pattern and return coresponding strings out</summary>
        /// <param name="toTest"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <returns></returns>
        public static bool MatchSystemPattern(
        string toTest,
        string matchPattern,
        out string s1, out string s2, out string s3)
        {
            s1 = string.Empty;
            s2 = string.Empty;
            s3 = string.Empty;

            // A null or empty pattern is replaced by a pattern string from ResourceStrings.
            if (string.IsNullOrEmpty(matchPattern))
                matchPattern = ResourceStrings.LookupString(121876);

            Match m = Regex.Match(toTest, matchPattern);
            if (!m.Success)
                return false;

            // Only the matched text is split on '.'. One part fills s1, two fill s1 and s2, and
            // three or more fill all three, with extra parts ignored. Each part is trimmed and
            // loses one trailing separator.
            string[] allMatches = m.Value.Split('.');

            if (allMatches.Count() == 1)
            {
                s1 = TrimTrailingSeparator(allMatches[0]);
                return true;
            }

            if (allMatches.Count() == 2)
            {
                s1 = TrimTrailingSeparator(allMatches[0]);
                s2 = TrimTrailingSeparator(allMatches[1]);
                return true;
            }

            if (allMatches.Count() <= 2)
                return false;

            s1 = TrimTrailingSeparator(allMatches[0]);
            s2 = TrimTrailingSeparator(allMatches[1]);
            s3 = TrimTrailingSeparator(allMatches[2]);

            return true;
        }

        /// <summary>
        /// Checks if any entry of the rule set code map matches the given string
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        static bool HasMatchingEntry(string text)
        {
            // Returns true if any rule set code map entry's Value contains the text.
            return CodeItemSelectors2.RuleSetCodeMap.Where(t => t.Value.Contains(text)).Any();
        }

        static string TrimTrailingSeparator(string value)
        {
            // Whitespace is trimmed first, then the final character is removed once if the text
            // ends with SeparatePartOcc.
            value = value.Trim();
            if (value.EndsWith(Settings.Default.SeparatePartOcc))
            {
                value = value.Remove(value.Length - 1, 1);
            }
            return value;
        }

        public static string ReplaceIllegalCharacters(string stringWithIllegalChar, string illegalChars)
        {
            string returnValue = stringWithIllegalChar;
            // Every occurrence of each listed character is removed; for example, ("a/b:c", "/:")
            // gives "abc". An empty illegalChars returns the input unchanged.
            foreach (char toTest in illegalChars)
            {
                returnValue = returnValue.Replace(toTest.ToString(), "");
            }
            return returnValue;
        }

    }
}
