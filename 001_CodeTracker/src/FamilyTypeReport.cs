/*
 * Groups the document's placed elements in the valid categories by the text value of a code-check
 * shared parameter, listing each element's family-and-type string under its code. It then shows a
 * message box with the number of distinct codes and the elapsed whole seconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.UI;
using static CodeTracker.CodeTrackerUtils;
using static CommonUtils.SharedParameterFactory;
using static CommonUtils.RevitSharedParameterUtils;

class FamilyTypeReport
{
    private Document _doc;

    private Document __doc
    {
        get { return _doc; }
        set { _doc = value; }
    }

    public FamilyTypeReport( Document doc )
    {
        __doc = doc;
    }

    public void ShowFamilyTypeReport()
    {
        string sVal;
        var fam_type_to_code_dict = new Dictionary<string, List<string>>();
        var elems = new FilteredElementCollector(__doc)
            .WhereElementIsNotElementType()
            .WherePasses(new ElementMulticategoryFilter(ValidCategories));
        var sw = new Stopwatch();
        sw.Start();
        var pCount = elems.Count();
        foreach(var elem in elems)
        {
            // Elements whose parameter value cannot be read are skipped, as are empty or null
            // values, so only non-blank codes become dictionary keys.
            if (elem.GetStringValueSafe(
                InitParameterDefs[INT_IDX_CODE_CHECK_PARAM_SP_DEF_IDX],
                out sVal))
            {
                if (sVal !=null && sVal.Length > 0)
                {
                    var fam_and_type = GetFamilyAndType(elem);
                    // Duplicates are kept: ten instances of one family type with the same code add
                    // that family-and-type string ten times.
                    if (fam_type_to_code_dict.ContainsKey(sVal))
                    {
                        fam_type_to_code_dict[sVal].Add(fam_and_type);
                    }
                    else
                    {
                        fam_type_to_code_dict.Add(sVal, new List<string>() { fam_and_type });
                    }
                }
            }
        }
        sw.Stop();
        // The cast truncates, so 2.9 seconds is shown as 2.
        var seconds = (int)sw.Elapsed.TotalSeconds;
        System.Windows.Forms.MessageBox.Show($"{fam_type_to_code_dict.Keys.Count} Codes; Rate: {seconds}");
    }

}
