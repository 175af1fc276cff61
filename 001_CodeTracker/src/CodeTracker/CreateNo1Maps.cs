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
            var LocalAppDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CodeTrackerUtils.AppFolder, "Maps");
            var JSON1 = Path.Combine(LocalAppDataFolder, "JSON1.txt");
            var JSON2 = Path.Combine(LocalAppDataFolder, "JSON2.txt");
            Directory.CreateDirectory(LocalAppDataFolder);

            CodeExporter devTool = new CodeExporter();
            devTool.WriteCodeSheet(JSON1);
            devTool.WriteGroupedEntries(JSON2);

            return Result.Succeeded;
        }
    }
}
