/*
 * Groups the small ribbon commands that open CodeTracker tools. Most return at once in a family
 * document. After that check, each one does one of three things: shows a modal dialog that is
 * disposed once it closes, posts a built-in Revit command, or opens a resource spreadsheet with
 * the system's default handler. No transaction is opened in these Execute methods.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CodeTracker
{ 
	[Transaction(TransactionMode.Manual)]
	public class SelectFilter : IExternalCommand
	{
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
			var uiApp = commandData.Application;
			var doc = uiApp.ActiveUIDocument.Document;
			if (doc.IsFamilyDocument) return Result.Succeeded;
			using (var filterSelector = new FilterSelector(uiApp))
			{
				filterSelector.ShowDialog();
			}
			return Result.Succeeded;
		}
    }


	[Transaction(TransactionMode.Manual)]
	public class ElementFilters : IExternalCommand
	{
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
			var uiApp = commandData.Application;
			var doc = uiApp.ActiveUIDocument.Document;
			if (doc.IsFamilyDocument) return Result.Succeeded;
			// PostCommand only queues the command. Revit runs it after this Execute returns, so
			// nothing after this line sees its effect.
			RevitCommandId id = RevitCommandId.LookupPostableCommandId((PostableCommand)33099);
			uiApp.PostCommand(id);
			return Result.Succeeded;
		}
    }
	[Transaction(TransactionMode.Manual)]
	public class ComponentRulesets : IExternalCommand
	{
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
			var doc = commandData.Application.ActiveUIDocument.Document;
			if (doc.IsFamilyDocument) return Result.Succeeded;
			// Same editor as SystemRulesets, opened with the component-type source instead of the
			// system source.
			using (var rulesets = new RuleEditor(doc, SourceType.TFMComponentType))
			{
				rulesets.ShowDialog();
			}
			return Result.Succeeded;
        }
    }

	[Transaction(TransactionMode.Manual)]
	public class SystemRulesets : IExternalCommand
	{
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
			var doc = commandData.Application.ActiveUIDocument.Document;
			if (doc.IsFamilyDocument) return Result.Succeeded;
			using (var rulesets = new RuleEditor(doc, SourceType.TFMSystem))
			{
				rulesets.ShowDialog();
			}
			return Result.Succeeded;
        }
    }

	[Transaction(TransactionMode.Manual)]
	public class ResourceSelector : IExternalCommand
	{
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
			var doc = commandData.Application.ActiveUIDocument.Document;
			if (doc.IsFamilyDocument) return Result.Succeeded;
			using (var resource = new ResourceDialog(doc))
			{
				resource.ShowDialog();
			}
			return Result.Succeeded;
        }
    }

	[Transaction(TransactionMode.Manual)]
	public class RLOM : IExternalCommand
	{
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
			// The path is the app folder under the user's Documents (Personal) folder plus a fixed
			// Resources spreadsheet. The suffix uses forward slashes, which Windows file APIs also
			// accept.
			var filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CodeTrackerUtils.AppFolder) + 
				"/Resources/2024 - Resource List INTERNAL v7.xlsx";
			// If the file is missing, a message box shows the expected path, and the command still
			// returns Succeeded.
			if (File.Exists(filepath))
			{
				// On Unix the file is handed to xdg-open, quoted so spaces in the path survive.
				// Elsewhere the path goes straight to Process.Start.
				if (Environment.OSVersion.Platform == PlatformID.Unix) System.Diagnostics.Process.Start("xdg-open", "\"" + filepath + "\"");
				else System.Diagnostics.Process.Start(filepath);
				return Result.Succeeded;
			}
			else MessageBox.Show(filepath, "File Not Found");
			return Result.Succeeded;
        }
    }
}
