using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CommonUtils;
using System.Linq;

namespace CodeTracker
{
	[Transaction(TransactionMode.Manual)]
	public class CreateDefaultParameterFilterElement : IExternalCommand
	{
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
			var doc = commandData.Application.ActiveUIDocument.Document;
			SharedParameterElement paramsfile = SharedParameterElement.Lookup(doc, ParameterIds.RefString);
            if (paramsfile == null)
            {
				TaskDialogResult tResult = TaskDialog.Show("Error!", "Parameters File Not Found. Closing.");
				return Result.Succeeded;
			}
			string name = "CodeTracker";
			int fFindex = 1;
            while (!FilterElement.IsNameUnique(doc, name))
            {
                name = "CodeTracker-" + (++fFindex).ToString();
            }
            using (Transaction t = new Transaction(doc, "Create CodeTracker Filter"))
            {
                t.Start();
                CodeTrackerUtils.CreateParameterFilterElement(doc, ParameterFilterUtilities.RemoveUnfilterableCategories(CodeTrackerUtils.ValidCategories.Select(c => new ElementId(c)).ToList()), name, new HasValueFilterRule(paramsfile.Id));
                t.Commit();
            }
			return Result.Succeeded;
        }
    }
}
