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
			var bowlist = new List<BuiltInCategory>() { (BuiltInCategory)(-2000123) };
			var wallref = commandData.Application.ActiveUIDocument.Selection.PickObject(ObjectType.Element);
			var component = doc.GetElement(wallref);
			var filter = new ElementCategoryFilter((BuiltInCategory)(-2000123));
			var ramps = component.GetDependentElements(filter).Select(a => doc.GetElement(a));
			var filter2 = new ElementMulticategoryFilter(bowlist);
			var fec = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(filter2);
			var hues = new FamilyTypeReport(doc);
			hues.ShowFamilyTypeReport();
			return Result.Succeeded;
        }
    }
}
