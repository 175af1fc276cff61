/*
 * Binds the location parameters, then opens the zone division dialog, all inside one transaction
 * group.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CodeTracker
{
	[Transaction(TransactionMode.Manual)]
	public class RefCompLocHor : IExternalCommand
	{
		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			var doc = commandData.Application.ActiveUIDocument.Document;
			using (TransactionGroup tg = new TransactionGroup(doc, "Default Schedules"))
			{
				tg.Start();
				var parameterIds = new ParameterIds(doc);
				parameterIds.BindLocationParameters();
				using (var editor = new RefCompLocHorDialog(commandData.Application))
				{
					editor.ShowDialog();
				}
				// Assimilate merges the group's transactions into a single undo step.
				tg.Assimilate();
			}
			return Result.Succeeded;
		}
	}
}
