/*
 * Deletes shared parameters from a project when they share a name with a parameter listed in
 * ParameterIds.AllSharedParamGUIDs but carry a different GUID. Execute refuses family documents
 * and asks for a Yes before anything changes. It then runs DeleteTheData inside one transaction,
 * so all the deletions commit together.
 */
using System.Linq;
using System.Reflection.Emit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CommonUtils;

namespace CodeTracker
{
    // Delete all other (non-CT08) TFM parameters
    [TransactionAttribute(TransactionMode.Manual)]
    public class DeleteOtherTFMParameters : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            // Running in family file = bad news
            if (doc.IsFamilyDocument)
            {
                // Family documents are left untouched, and the command ends as Cancelled with
                // nothing changed.
                return Result.Cancelled;
            }
            TaskDialog taskDialog = new TaskDialog("Delete other TFM parameters")
            {
                MainInstruction = "All TFM parameters that are not CT08 will be deleted from this project. Are you sure you want to permanently destroy this project's data?",
                CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No
            };
            var result = taskDialog.Show();
            // Any answer other than Yes, including closing the dialog, ends the command as
            // Succeeded without opening a transaction.
            if (result != TaskDialogResult.Yes) { return Result.Succeeded; }
            using (Transaction t = new Transaction(doc, "Delete other TFM parameters"))
            {
                t.Start();
                // DeleteTheData calls doc.Delete, which needs an open transaction, so it must run
                // between Start and Commit.
                DeleteTheData(doc);
                t.Commit();
            }

            return Result.Succeeded;
        }
        private void DeleteTheData(Document doc)
        {
            // The shared parameter elements are collected once, and each listed GUID is then
            // matched against this set by name.
            var sharedParams = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfClass(typeof(SharedParameterElement)).Cast<SharedParameterElement>();
            foreach (var paramId in ParameterIds.AllSharedParamGUIDs)
            {
                SharedParameterElement sharedParamCheck = SharedParameterElement.Lookup(doc, paramId);
                if (sharedParamCheck == null)
                {
                    continue;
                }
                InternalDefinition pDef = sharedParamCheck.GetDefinition();
                if (pDef == null)
                {
                    continue;
                }

                // A listed parameter that is not bound to any category is skipped, so any
                // same-named duplicates of it are kept.
                if (doc.ParameterBindings[pDef] == null)
                {
                    continue;
                }

                // Suppose a listed GUID's parameter is named "Code" and two other elements named
                // "Code" have other GUIDs: both are picked, and the GUID test excludes the listed
                // one. ToList fixes the matches before any delete runs.
                var spItems = sharedParams
                    .Where(a => a.Name == sharedParamCheck.Name).Where(a => a.GuidValue != paramId).ToList();
                foreach (var sp in spItems)
                {
                    // Elements that the factory reports as unavailable stay in place, and the
                    // reason it returns is discarded.
                    if (!SharedParameterFactory.ElementIsAvailable(sp, out _))
                    {
                        continue;
                    }
                    doc.Delete(sp.Id);
                }
               
            }
        }
    }
}
