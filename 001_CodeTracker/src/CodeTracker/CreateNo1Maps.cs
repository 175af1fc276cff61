/*
 * Writes two text files into a Maps folder under the user's Documents folder: a code sheet and a
 * grouped-entries file, both produced by one CodeExporter instance, in that order.
 */
using System.Linq;
using System;
using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CommonUtils;

namespace CodeTracker
{
    // Create new json files from Revit Families and Shared Parameters
    [TransactionAttribute(TransactionMode.Manual)]
    public class CreateNo1Maps : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var mapsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CodeTrackerUtils.AppFolder, "Maps");
            var codeSheetPath = Path.Combine(mapsFolder, "JSON1.txt");
            var groupedEntriesPath = Path.Combine(mapsFolder, "JSON2.txt");
            // Creates the Maps folder, and any missing parent folders, before either write; if the
            // folder already exists the call does nothing.
            Directory.CreateDirectory(mapsFolder);

            CodeExporter exporter = new CodeExporter();
            exporter.WriteCodeSheet(codeSheetPath);
            exporter.WriteGroupedEntries(groupedEntriesPath);

            return Result.Succeeded;
        }
    }
}
