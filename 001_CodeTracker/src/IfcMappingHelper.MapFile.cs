/*
 * Fills IFC classification fields on a CodeStructure by matching a description against groups of
 * terms from ResourceStrings, loads a semicolon-delimited component/system/IFC-type map from a CSV
 * file under the user's Documents folder, and reads an integer global parameter from the Revit
 * document. LoadIfcMapItems finds its file through GetIfcMapFilePath and decodes it with the
 * CodePage member. TryReadGlobalIntParameter reports success only when the integer matches the
 * code page of an encoding that Encoding.GetEncodings lists.
 */
using Autodesk.Revit.DB;
using CodeTracker;
using CommonUtils;
using RealLifeObjectMapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic.FileIO;
using System.IO;

internal partial class IfcMappingHelper
{
    /// <summary>
    /// Groups are tested in order and the first match wins, so a description that matches terms
    /// from several groups gets the earlier group's value.
    /// </summary>
    private bool AssignIfcPredefinedEnum(CodeStructure code, string description)
    {
        if (CodeTrackerUtils.MatchName(new List<string> { ResourceStrings.LookupString(32878), ResourceStrings.LookupString(32850) }, description, ""))
        {
            code.IfcPredefinedEnum = ResourceStrings.LookupString(32878);
        }
        else if (CodeTrackerUtils.MatchName(new List<string> { ResourceStrings.LookupString(32855), ResourceStrings.LookupString(32856), ResourceStrings.LookupString(32834) }, description, ""))
        {
            code.IfcPredefinedEnum = ResourceStrings.LookupString(32856);
        }
        else if (CodeTrackerUtils.MatchName(new List<string> { ResourceStrings.LookupString(35473), ResourceStrings.LookupString(32836), ResourceStrings.LookupString(32841)
            , ResourceStrings.LookupString(32819), ResourceStrings.LookupString(32821), ResourceStrings.LookupString(32830),
            ResourceStrings.LookupString(35500), ResourceStrings.LookupString(32800), ResourceStrings.LookupString(32814), ResourceStrings.LookupString(32792) }, description, ""))
        {
            code.IfcPredefinedEnum = ResourceStrings.LookupString(32819);
        }
        else
        {
            if (CodeTrackerUtils.MatchName(new List<string> { ResourceStrings.LookupString(32768), ResourceStrings.LookupString(32773), ResourceStrings.LookupString(33011) }, description, ""))
            {
                code.IfcPredefinedEnum = ResourceStrings.LookupString(32768);
            }
            else
            {
                if (CodeTrackerUtils.MatchName(new List<string> { ResourceStrings.LookupString(33013), ResourceStrings.LookupString(33022), ResourceStrings.LookupString(32992), ResourceStrings.LookupString(33002) }, description, ""))
                {
                    code.IfcPredefinedEnum = ResourceStrings.LookupString(33022);
                }
                else if (CodeTrackerUtils.MatchName(new List<string> { ResourceStrings.LookupString(33007), ResourceStrings.LookupString(32986), ResourceStrings.LookupString(32961) }, description, ""))
                {
                    code.IfcPredefinedEnum = ResourceStrings.LookupString(33002);
                }
            }
        }
        // If no group matched, IfcPredefinedEnum keeps its earlier value, so a value set before
        // this call still sets IfcProductType and makes the method return true.
        if (!string.IsNullOrEmpty(code.IfcPredefinedEnum))
            code.IfcProductType = ResourceStrings.LookupString(32969);
        return !string.IsNullOrEmpty(code.IfcPredefinedEnum);
    }
    /// <summary>
    /// Each check needs term 35473 plus one other term, and both checks assign the same enum. A
    /// match returns true at once, without setting IfcProductType.
    /// </summary>
    private bool AssignIfcPredefinedEnumByName(CodeStructure code, string description)
    {
        if (description.Contains(ResourceStrings.LookupString(32958)) && description.Contains(ResourceStrings.LookupString(35473)))
        {
            code.IfcPredefinedEnum = ResourceStrings.LookupString(32928);
            return true;
        }
        if (description.Contains(ResourceStrings.LookupString(32937)) && description.Contains(ResourceStrings.LookupString(35473)))
        {
            code.IfcPredefinedEnum = ResourceStrings.LookupString(32928);
            return true;
        }
        // This point is reached only when neither pair matched, so IfcProductType comes from an
        // enum set earlier, and the method still returns false.
        if (!string.IsNullOrEmpty(code.IfcPredefinedEnum))
        {
            code.IfcProductType = ResourceStrings.LookupString(32912);
        }
        return false;
    }

    /// <summary>
    /// reads ifc translator map from csv file
    /// </summary>
    private bool LoadIfcMapItems(out List<IFCMapItem> map)
    {
        string filename = GetIfcMapFilePath();
        // The list is created before any return, so the caller gets an empty list rather than null
        // when the file is missing.
        map = new List<IFCMapItem>();
        if (!File.Exists(filename))
            return false;
        // This call is outside the try block, so an unknown CodePage throws to the caller instead
        // of returning false.
        Encoding encoding = Encoding.GetEncoding(CodePage);
        TextFieldParser filterCsv = new TextFieldParser(filename, encoding);
        filterCsv.TextFieldType = FieldType.Delimited;
        filterCsv.Delimiters = new string[] { ";" };
        TextFieldParser textFieldParser = filterCsv;
        try
        {
            while (!textFieldParser.EndOfData)
            {
                try
                {
                    // Rows are filtered in order. A row with fewer than two fields is skipped,
                    // then a row whose first field starts with the marker string, then a row with
                    // fewer than three fields or an empty third field. For example, "A;B" is
                    // dropped, and "A;B;C" gives Component A, System B, IFCType C.
                    string[] filter = textFieldParser.ReadFields();
                    if (filter.Count() < 2)
                        continue;
                    if (filter[0].StartsWith(ResourceStrings.LookupString(33139)))
                        continue;
                    if (filter.Count() < 3)
                        continue;
                    if (string.IsNullOrEmpty(filter[2]))
                        continue;
                    var item = new IFCMapItem();
                    item.Component = filter[0];
                    item.System = filter[1];
                    item.IFCType = filter[2];
                    map.Add(item);
                }
                catch { }
            }
        }
        catch
        {
            // The inner catch only drops a malformed row and keeps reading, so this is reached
            // when the loop itself fails. The map still holds the rows added before the failure.
            return false;
        }
        finally
        {
            // The parser is disposed on every path, including the false return.
            textFieldParser.Dispose();
        }
        return true;
    }

    private string GetIfcMapFilePath()
    {
        return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ResourceStrings.LookupString(33137)), ResourceStrings.LookupString(33151));
    }

    private bool TryReadGlobalIntParameter(string parameterName, out int codepage)
    {
        // Zero is the output on the early failures. Once the value has been read, a code page that
        // isn't available still leaves that value in the output while the method returns false.
        codepage = 0;
        ElementId idParameter = GlobalParametersManager.FindByName(RevitDocument, parameterName);
        if (idParameter == null || idParameter == ElementId.InvalidElementId)
            return false;
        GlobalParameter globalParameter = RevitDocument.GetElement(idParameter) as GlobalParameter;
        if (!(globalParameter.GetValue() is IntegerParameterValue val))
            return false;
        codepage = val.Value;
        // This builds the code pages of every encoding that Encoding.GetEncodings reports on this
        // machine.
        List<int> availableCodepages = Encoding.GetEncodings().Select(info => info.GetEncoding()).ToList().Select(enc => enc.CodePage).ToList();
        if (availableCodepages.Contains(codepage) == false)
            return false;
        return true;
    }
}
