using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CodeTracker
{
	/// <summary>
	/// "Element Settings": stores the default settings, then shows the settings of each category for editing.
	/// </summary>
	[Transaction(TransactionMode.Manual)]
	public class SourceSettings : IExternalCommand
	{
		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			var doc = commandData.Application.ActiveUIDocument.Document;
			if (doc.IsFamilyDocument) return Result.Succeeded;
			var storage = new StorageInitializer(doc);
			storage.InitDefaultStorage();
			using (var settings = new SourceSettingsUI(doc))
			{
				settings.ShowDialog();
			}
			return Result.Succeeded;
		}
	}
}
