/*
 * Diagnostic command. The user picks one element, and its dependent stair stringer and carriage
 * elements are gathered, along with every such element in the document. Then a FamilyTypeReport
 * for the document is shown.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;
using System.Linq;

namespace CodeTracker
{
	[Transaction(TransactionMode.Manual)]
	public class TestFootPrint : IExternalCommand
	{
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
			var doc = commandData.Application.ActiveUIDocument.Document;
			var categories = new List<BuiltInCategory>() { BuiltInCategory.OST_StairsStringerCarriage };
			// PickObject throws if the user cancels the pick, so Execute then ends without showing
			// the report.
			var pickedRef = commandData.Application.ActiveUIDocument.Selection.PickObject(ObjectType.Element);
			var component = doc.GetElement(pickedRef);
			var filter = new ElementCategoryFilter(BuiltInCategory.OST_StairsStringerCarriage);
			var dependents = component.GetDependentElements(filter).Select(a => doc.GetElement(a));
			var categoriesFilter = new ElementMulticategoryFilter(categories);
			var fec = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(categoriesFilter);
			var report = new FamilyTypeReport(doc);
			report.ShowFamilyTypeReport();
			return Result.Succeeded;
        }
    }
}
