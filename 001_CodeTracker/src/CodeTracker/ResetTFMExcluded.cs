/*
 * Clears a fixed set of Code-Tracker shared parameters on elements of the active project after the
 * user confirms in a Yes/No dialog. Execute does the checks and opens one transaction,
 * ResetTfmParameter finds the target elements, and RemoveParameters writes an empty string to each
 * parameter on each of them. Targets come from three queries: instances whose excluded-instance
 * flag is on, instances of types whose excluded-type flag is on, and types with a non-empty
 * manual-types value. The two filter helpers return null when their shared parameter is not in the
 * document, and that query is then skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CommonUtils;

namespace CodeTracker
{
    // Reset TFM Excluded parameters to False
    [TransactionAttribute(TransactionMode.Manual)]
    public class ResetTFMExcluded : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var uidoc = commandData.Application.ActiveUIDocument;
            // The list only ever holds the active document, so the loop runs once.
            var docs = new List<Document> { uidoc.Document };

            foreach (var doc in docs)
            {
                // Family documents are refused before the dialog is shown.
                if (doc.IsFamilyDocument)
                {
                    return Result.Cancelled;
                }
                TaskDialog taskDialog = new TaskDialog("Reset TFM Excluded") 
                {
                    MainInstruction = "Currently selected parameters for all items will be reset to TFM Excluded = False. This cannot be undone. Do you want to proceed?",
                    CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No
                };
                var result = taskDialog.Show();
                // Any answer other than Yes, including closing the dialog, leaves the model
                // untouched and still reports success.
                if (result != TaskDialogResult.Yes) { return Result.Succeeded; }
                // TransactionMode.Manual means the command must open its own transaction; every
                // parameter write in ResetTfmParameter happens inside this one, so the reset is
                // committed as a whole.
                using (Transaction t = new Transaction(doc, "Reset TFM Excluded to False on all existing Code-Tracker items"))
                {
                    t.Start();
                    ResetTfmParameter(doc);
                    t.Commit();
                }
                
            }
            return Result.Succeeded;
        }
        /// <summary>
        /// Sets each listed shared parameter on the element to an empty string through
        /// SharedParameterFactory; the element passed in may be an instance or a type.
        /// </summary>
        private void RemoveParameters(Element element)
        {
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.GEOMETRY_AREA_PARAM);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.GEOMETRY_PERIMETER_PARAM);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.GEOMETRY_MARK_PARAM);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.GEOMETRY_TYPE_PARAM);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.NGS);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.Project_Number);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.SequenceID);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.Parameter_Set);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.NGA_Global_SR_Possible);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.TFM_Category);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.TFM_Manual);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.TFM_Manual_Text);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.TFM_Manual_Split_Notes);
            SharedParameterFactory.SetStringParameter(String.Empty, element, ParameterIds.TFM_Manual_Split);
        }
        private void ResetTfmParameter(Document doc)
        {
            ElementParameterFilter excludedInstanceFilter = GetSharedBoolFilter(doc, ParameterIds.ExcludedInstance);
            ElementParameterFilter excludedTypeFilter;
            if (excludedInstanceFilter != null)
            {
                // Instances in Code-Tracker's valid categories whose excluded-instance Yes/No
                // value is 1.
                List<Element> excludedInstances = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(new ElementMulticategoryFilter(CodeTrackerUtils.ValidCategories)).WherePasses(excludedInstanceFilter)
                    .ToList();
                foreach (var ins in excludedInstances)
                {
                    RemoveParameters(ins);
                }
            }
            excludedTypeFilter = GetSharedBoolFilter(doc, ParameterIds.ExcludedType);
            if (excludedTypeFilter != null)
            {
                // Type elements in the valid categories whose excluded-type flag is on; their
                // placed instances are then collected one type at a time.
                List<Element> excludedTypes = new FilteredElementCollector(doc).WhereElementIsElementType().WherePasses(new ElementMulticategoryFilter(CodeTrackerUtils.ValidCategories)).WherePasses(excludedTypeFilter)
                    .ToList();
                List<Element> instances = new List<Element>();
                foreach (var type in excludedTypes)
                {
                    // FamilySymbol has to be tested before ElementType because it derives from it;
                    // family types use a FamilyInstanceFilter, and other types use a scan that
                    // compares each element's type id.
                    switch (type)
                    {
                        case FamilySymbol familySymbol:
                            FamilyInstanceFilter fitFilterFamily = new FamilyInstanceFilter(doc, familySymbol.Id);
                            instances = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfClass(typeof(FamilyInstance)).WherePasses(fitFilterFamily).ToList();
                            break;
                        case ElementType elementType:
                            // This scans every non-type element in the document, with no category
                            // filter, once for each matching type.
                            instances = new FilteredElementCollector(doc).WhereElementIsNotElementType().Where(a => a.GetTypeId() != null).Where(a => a.GetTypeId() == elementType.Id).ToList();
                            break;
                        default:
                            // Elements that are not an ElementType skip the instance loop below.
                            continue;
                    }
                    foreach (var ins in instances)
                    {
                        RemoveParameters(ins);
                    }
                }
            }
            // For types with a non-empty manual-types value, the parameters are cleared on the
            // type element itself, not on its instances.
            ElementParameterFilter tfmManualTypes = GetSharedStringFilter(doc, ParameterIds.TFM_Manual_Types);
            if (tfmManualTypes != null)
            {
                List<Element> manualTypes = new FilteredElementCollector(doc).WhereElementIsElementType().WherePasses(new ElementMulticategoryFilter(CodeTrackerUtils.ValidCategories)).WherePasses(tfmManualTypes)
                    .ToList();
                foreach (var type in manualTypes)
                {
                    RemoveParameters(type);
                }
            }
        }
        /// <summary>
        /// Yes/No parameters are stored as integers, so the rule matches elements where the shared
        /// parameter equals 1, which is true. Returns null when no SharedParameterElement with that
        /// GUID exists in the document.
        /// </summary>
        private static ElementParameterFilter GetSharedBoolFilter(Document doc, Guid paramGUID)
        {
            SharedParameterElement spCheck = SharedParameterElement.Lookup(doc, paramGUID);
            if (spCheck == null)
            {
                return null;
            }
            ParameterValueProvider pvpCheck = new ParameterValueProvider(spCheck.Id);
            var eval = new FilterNumericEquals();

            var bRuleCheck = new FilterIntegerRule(pvpCheck, eval, 1);
            ElementParameterFilter CheckFilter = new ElementParameterFilter(bRuleCheck);

            return CheckFilter;
        }
        private static ElementParameterFilter GetSharedStringFilter(Document doc, Guid paramGUID)
        {
            SharedParameterElement spCheck = SharedParameterElement.Lookup(doc, paramGUID);
            if (spCheck == null)
            {
                return null;
            }
            ParameterValueProvider pvpCheck = new ParameterValueProvider(spCheck.Id);
            var eval = new FilterStringEquals();

            var bRuleCheck = new FilterStringRule(pvpCheck, eval, string.Empty);
            // The second argument inverts the rule, so an element passes when its value is not
            // equal to the empty string.
            ElementParameterFilter CheckFilter = new ElementParameterFilter(bRuleCheck, true);

            return CheckFilter;
        }

        
    }
}
