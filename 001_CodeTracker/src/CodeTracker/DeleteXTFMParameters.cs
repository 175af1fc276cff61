/*
 * Deletes every shared parameter element in a project whose GUID appears in
 * ParameterIds.AllSharedParamGUIDs. Execute refuses family documents and requires a Yes in the
 * confirmation dialog. It then runs DestroyTheData inside one transaction, which is committed at
 * the end.
 */
using System.Linq;
using System.Reflection.Emit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CommonUtils;

namespace CodeTracker
{
    // Delete all TFM extensible parameters from a project - do not run from a family, or this will break Revit 
    [TransactionAttribute(TransactionMode.Manual)]
    public class DeleteXTFMParameters : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            // Running in family file = bad news
            if (doc.IsFamilyDocument)
            {
                // Family documents return Cancelled before any dialog is shown or transaction is
                // opened.
                return Result.Cancelled;
            }
            TaskDialog taskDialog = new TaskDialog("Delete X-TFM parameters")
            {
                MainInstruction = "All X-TFM parameters will be deleted from this project. Are you sure you want to permanently destroy this project's data?",
                CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No
            };
            var result = taskDialog.Show();
            // Declining returns Succeeded rather than Cancelled, with the document unchanged.
            if (result != TaskDialogResult.Yes) { return Result.Succeeded; }
            using (Transaction t = new Transaction(doc, "Destroy all X-TFM parameters"))
            {
                t.Start();
                // All deletions happen inside this one transaction, so they are committed
                // together.
                DestroyTheData(doc);
                t.Commit();
            }
            
            return Result.Succeeded;
        }
        private void DestroyTheData(Document doc)
        {
            foreach (var pId in ParameterIds.AllSharedParamGUIDs)
            {
                // A GUID with no matching element in this document is skipped, so the list can
                // name parameters the project never loaded.
                SharedParameterElement sharedParamCheck = SharedParameterElement.Lookup(doc, pId);
                if (sharedParamCheck == null)
                {
                    continue;
                }
                // Elements that fail the availability check are kept, and the message it returns
                // is discarded.
                if (!SharedParameterFactory.ElementIsAvailable(sharedParamCheck, out string _))
                {
                    continue;
                }
                doc.Delete(sharedParamCheck.Id);
            }
        }
    }
}
