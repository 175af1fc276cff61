using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CodeTracker
{
	/// <summary>
	/// "TFM": stores the default settings, then opens the classification window modeless;
	/// its buttons reach the model through RequestHandler and its ExternalEvent.
	/// </summary>
	[Transaction(TransactionMode.Manual)]
	public class TFMNS_3457 : IExternalCommand
	{
		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			var uidoc = commandData.Application.ActiveUIDocument;
			var doc = uidoc.Document;
			if (doc.IsFamilyDocument) return Result.Succeeded;
			var storage = new StorageInitializer(doc);
			storage.InitDefaultStorage();
			var handler = new RequestHandler();
			var exEvent = ExternalEvent.Create(handler);
			var form = new CodeUI(exEvent, handler, uidoc);
			handler.Form = form;
			form.Show();
			return Result.Succeeded;
		}
	}
}
