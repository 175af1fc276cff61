/*
 * Builds a multi-category schedule of the tracked TFM parameters for the active project. Execute
 * binds the TFM parameters, then creates the schedule in a second transaction. Both sit in a
 * transaction group whose Assimilate merges them into one undo step. CreateValuesSchedule adds
 * category and family-and-type columns, then each TFM shared parameter the document has, and
 * groups rows by RefString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace CodeTracker
{
	[Transaction(TransactionMode.Manual)]
	public class CreateTFMSchedules : IExternalCommand
	{
		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			var uidoc = commandData.Application.ActiveUIDocument;
			var doc = uidoc.Document;
			if (doc.IsFamilyDocument) return Result.Succeeded;
			using (TransactionGroup tg = new TransactionGroup(doc, "Create TFM Schedules"))
			{
				tg.Start();
				// Runs before CreateValuesSchedule, which only adds parameters already present
				// among the schedule's schedulable fields.
				var parameterIds = new ParameterIds(doc);
				parameterIds.BindTFMParameters();
				using (Transaction t = new Transaction(doc, "Create TFM Schedules"))
				{
					t.Start();
					CreateValuesSchedule(doc);
					t.Commit();
				}
				
				tg.Assimilate();
			}
			return Result.Succeeded;
		}

		private ViewSchedule CreateValuesSchedule(Document doc)
		{
			// Columns follow the order ids are added here, with RefString first. Any parameter
			// GetSharedParameterSource does not find is left out.
			var systemValues = new List<ElementId>();
			ElementId targetParameter = ElementId.InvalidElementId;
			if (CodeTrackerUtils.GetSharedParameterSource(doc, ParameterIds.RefString, out ElementId refStringId))
			{
				systemValues.Add(refStringId);
				targetParameter = refStringId;
			}
			if (CodeTrackerUtils.GetSharedParameterSource(doc, ParameterIds.RefPriSysClass, out ElementId paramid)) systemValues.Add(paramid);
			if (CodeTrackerUtils.GetSharedParameterSource(doc, ParameterIds.RefPriSysNo1, out paramid)) systemValues.Add(paramid);
			if (CodeTrackerUtils.GetSharedParameterSource(doc, ParameterIds.RefPriSysNo2, out paramid)) systemValues.Add(paramid);
			if (CodeTrackerUtils.GetSharedParameterSource(doc, ParameterIds.RefCompOccNo, out paramid)) systemValues.Add(paramid);
			if (CodeTrackerUtils.GetSharedParameterSource(doc, ParameterIds.RefCompClass, out paramid)) systemValues.Add(paramid);
			if (CodeTrackerUtils.GetSharedParameterSource(doc, ParameterIds.RefCompTypeNo1, out paramid)) systemValues.Add(paramid);
			if (CodeTrackerUtils.GetSharedParameterSource(doc, ParameterIds.RefCompTypeNo2, out paramid)) systemValues.Add(paramid);
			// An invalid category id makes this a multi-category schedule, so parameters from all
			// categories can be scheduled.
			var schedule = ViewSchedule.CreateSchedule(doc, ElementId.InvalidElementId);
			var fields = schedule.Definition.GetSchedulableFields().Select(a => a.ParameterId);
			var categoryFieldId = new ElementId(BuiltInParameter.ELEM_CATEGORY_PARAM);
			schedule.Definition.AddField(ScheduleFieldType.Instance, categoryFieldId);
			var familyAndTypeFieldId = new ElementId(BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM);
			schedule.Definition.AddField(ScheduleFieldType.Instance, familyAndTypeFieldId);
			ScheduleFieldId scheduleSortFieldId = null;
			foreach (ElementId sv in systemValues)
			{
				if (fields.Contains(sv))
				{
					try
					{
						// The instance field is tried first. If AddField throws, the parameter is
						// retried as a type field, and a second failure drops it. Only an instance
						// RefString field becomes the sort field.
						var sfield = schedule.Definition.AddField(ScheduleFieldType.Instance, sv);
						if (sv == targetParameter) scheduleSortFieldId = sfield.FieldId;
					}
					catch
					{
						try
						{
							schedule.Definition.AddField(ScheduleFieldType.ElementType, sv);
						}
						catch { }
					}
				}
			}
			try
			{
				// A duplicate view name throws here, so a repeat run keeps Revit's default name
				// instead of failing.
				schedule.Name = "TFM Schedule Data.";
			}
			catch { }
			schedule.Definition.AddField(ScheduleFieldType.Count);
			// With itemizing off, rows that share the RefString group value merge into one, and
			// Count shows how many elements each row covers. Without a RefString field there is no
			// grouping field.
			schedule.Definition.IsItemized = false;
			if (scheduleSortFieldId != null)
			{
				var sortGroupField = new ScheduleSortGroupField(scheduleSortFieldId);
				schedule.Definition.AddSortGroupField(sortGroupField);
			}
			return schedule;
		}
	}
}
