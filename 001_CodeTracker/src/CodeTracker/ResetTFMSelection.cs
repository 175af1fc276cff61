/*
 * Clears the TFM reference parameters on the selected elements of the tracked categories after the
 * user confirms, and can mark each one as checked. ResetParameters blanks the string parameters of
 * each element. For walls of the "Soft Wall" family, the dependent panels, doors and windows found
 * by GetSubwallTerminations are blanked the same way. All changes run in one transaction, so they
 * undo together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using CommonUtils;

namespace CodeTracker
{
	[Transaction(TransactionMode.Manual)]
	public class ResetTFMSelection : IExternalCommand
	{
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
			var doc = commandData.Application.ActiveUIDocument.Document;
			if (doc.IsFamilyDocument) return Result.Failed;
			var selids = commandData.Application.ActiveUIDocument.Selection.GetElementIds();
			if (!selids.Any())
			{
				TaskDialog.Show("Nothing selected.", "Please select a group of walls to reset TFM parameters for that set.");
				return Result.Succeeded;
			}
			// Passing the selection ids limits the collector to the selected elements. Element
			// types and categories outside ValidCategories are dropped.
			var fec = new FilteredElementCollector(doc, selids)
							.WhereElementIsNotElementType()
							.WherePasses(new ElementMulticategoryFilter(CodeTrackerUtils.ValidCategories));

			if (!fec.Any())
			{
				TaskDialog.Show("Selection conains no currently valid elements.", "Please select a group of walls to reset TFM parameters for that set.");
				return Result.Succeeded;
			}
			// The dialog shows how many elements will be reset, and its verification checkbox
			// decides whether TFM_Checked is set afterwards. Any answer other than Yes ends the
			// command before a transaction starts.
			var tdiag = new TaskDialog("Proceed?") { MainInstruction = fec.Count().ToString() + " Elements currently valid.", CommonButtons= TaskDialogCommonButtons.No| TaskDialogCommonButtons.Yes, VerificationText = "Set as Valid."};
			if (tdiag.Show() != TaskDialogResult.Yes) return Result.Succeeded;
			
			using (var tx = new Transaction(doc, "Reset TFM Parameters"))
			{
				tx.Start();
				foreach (var ele in fec)
				{
					ResetParameters(ele);
					// Are we resetting a soft wall?
					if (ele is Wall wall && wall.WallType.FamilyName == "Soft Wall")
					{
						// Dependents only have their parameters cleared; TFM_Checked below is set
						// on the selected element alone.
						var terminations = GetSubwallTerminations(doc, ele);
						foreach (var termination in terminations)
						{
							ResetParameters(termination);
						}
					}
					// Set TFM parameter checked to true.
					if (tdiag.WasVerificationChecked())
					{
						CommonUtils.SharedParameterFactory.SetBooleanParameter(true, ele, ParameterIds.TFM_Checked);
					}
				}
				tx.Commit();
			}
			return Result.Succeeded;
		}
		/// <summary>
		/// Collects the elements to clear along with a soft wall from its dependent curtain panels,
		/// doors and windows. Panels of the "Basic Glass Panel" type are skipped. Any other panel
		/// is replaced by its host when FindHostPanel returns one, and that host is dropped if it
		/// is a wall whose kind is not Basic. Doors and windows pass as FamilyInstance, and other
		/// dependents are ignored.
		/// </summary>
		private List<Autodesk.Revit.DB.Element> GetSubwallTerminations(Document doc, Element element)
		{
			var categoryFilter = new ElementMulticategoryFilter(new List<BuiltInCategory>
				{ BuiltInCategory.OST_CurtainWallPanels, BuiltInCategory.OST_Doors, BuiltInCategory.OST_Windows });
			var dependentIds = element.GetDependentElements(categoryFilter);
			var terminations = new List<Autodesk.Revit.DB.Element>();
			foreach (var dependentId in dependentIds)
			{
				var dependent = doc.GetElement(dependentId);
				if (dependent is Panel panel)
				{
					if (panel.PanelType is PanelType panelType && panelType.FamilyName == "Basic Glass Panel") continue;
					var hostid = panel.FindHostPanel();
					if (hostid != ElementId.InvalidElementId)
					{
						dependent = doc.GetElement(hostid);
						if (dependent is Wall wall2 && wall2.WallType.Kind != WallKind.Basic) continue;
					}
				}
				else if (dependent is FamilyInstance) { }
				else continue;
				// The remaining element is skipped if it carries this built-in parameter with a
				// nonzero value. Elements that lack the parameter, or hold zero, are kept.
				var param = dependent.get_Parameter((BuiltInParameter)(-1010301));
				if (param != null)
				{
					if (param.AsDouble() != 0) continue;
				}
				terminations.Add(dependent);
			}
			return terminations;
		}
		/// <summary>
		/// Writes an empty string to each TFM reference parameter through SharedParameterFactory;
		/// the returned values are discarded.
		/// </summary>
		private void ResetParameters(Element ele)
		{
			_ = CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefString);
			_ = CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefStringHist1);
			_ = CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefStringHist2);
			CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefCompType);
			CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefCompOcc);
			CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefPriSysOcc);
			CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefPriSysComp);
			CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefPriSysClass);
			CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefPriSysNo1);
			CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefPriSysNo2);
			CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefCompOccNo);
			CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefCompClass);
			CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefCompTypeNo1);
			CommonUtils.SharedParameterFactory.SetStringParameter(string.Empty, ele, ParameterIds.RefCompTypeNo2);
		}
	}
}
