/*
 * Creates a parameter filter that matches elements of the tracked categories whose RefString
 * shared parameter has a value. It uses the first free name in the CodeTracker series. The shared
 * parameter is looked up first because the filter rule needs its id.
 */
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
			SharedParameterElement refStringParameter = SharedParameterElement.Lookup(doc, ParameterIds.RefString);
            if (refStringParameter == null)
            {
				TaskDialog.Show("Error!", "Parameters File Not Found. Closing.");
				return Result.Succeeded;
			}
			string name = "CodeTracker";
			int filterIndex = 1;
            // The first choice is "CodeTracker". If that is taken, the counter is pre-incremented,
            // so the next tries are "CodeTracker-2", then "CodeTracker-3", and so on.
            while (!FilterElement.IsNameUnique(doc, name))
            {
                name = "CodeTracker-" + (++filterIndex).ToString();
            }
            using (Transaction t = new Transaction(doc, "Create CodeTracker Filter"))
            {
                t.Start();
                // Categories the filter API cannot filter on are removed from the valid list
                // before the filter element is created.
                CodeTrackerUtils.CreateParameterFilterElement(doc, ParameterFilterUtilities.RemoveUnfilterableCategories(CodeTrackerUtils.ValidCategories.Select(c => new ElementId(c)).ToList()), name, new HasValueFilterRule(refStringParameter.Id));
                t.Commit();
            }
			return Result.Succeeded;
        }
    }
}
