/*
 * Opens the TFM manual override form for exactly one selected element in a project document.
 * Execute returns Cancelled at the first failed check, in this order: family document, selection
 * size, parameter availability, category. Only after all four pass does it show the form modally.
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
    // Open TFM Manual parameters UI
    [TransactionAttribute(TransactionMode.Manual)]
    public class SetTFMManual : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            // Single item started in a family
            if (doc.IsFamilyDocument)
            {
                return Result.Cancelled;
            }

            // Single item started in a project
            ICollection<ElementId> selection = commandData.Application.ActiveUIDocument.Selection.GetElementIds();
            // Both an empty selection and a multiple selection are rejected, so ElementAt(0) below
            // reads the only selected element.
            if (selection.Count != 1)
            {
                TaskDialog.Show("Code-Tracker TFM", "This tool allows the user to enter TFM overrides. One item must be selected.");
                return Result.Cancelled;
            }
            Element element = doc.GetElement(selection.ElementAt(0));
            // When the element lacks a required parameter, the availabilityMessage filled in by
            // SharedParameterFactory is appended to the dialog text.
            if (!SharedParameterFactory.ElementIsAvailable(element, out string availabilityMessage))
            {
                TaskDialog.Show("Code-Tracker TFM", "This tool requires parameter: " + availabilityMessage);
                return Result.Cancelled;
            }
            var cat = element.Category.BuiltInCategory;
            if (!CodeTrackerUtils.ValidCategories.Contains(cat))
            {
                TaskDialog.Show("Code-Tracker TFM", $"This tool does not support the selected items. Please select only model categories that are supported by Code-Tracker.");
                return Result.Cancelled;
            }

            // ShowDialog blocks until the form closes, and the using block disposes the form
            // afterwards; the dialog result is not read, so the command reports success however
            // the form was closed.
            using (SetTFMManualUI form = new SetTFMManualUI(element))
            {
                form.ShowDialog();
            }

            return Result.Succeeded;
        }
        private void RemoveInvalidParamBindings(Document doc)
        {
            foreach (var pId in ParameterIds.AllSharedParamGUIDs)
            {
                // Shared parameter GUIDs with no SharedParameterElement in this document are
                // skipped.
                SharedParameterElement sharedParamCheck = SharedParameterElement.Lookup(doc, pId);
                if (sharedParamCheck == null)
                {
                    continue;
                }
                if (!SharedParameterFactory.ElementIsAvailable(sharedParamCheck, out string _))
                {
                    continue;
                }
                doc.Delete(sharedParamCheck.Id);
            }
        }
    }
}
