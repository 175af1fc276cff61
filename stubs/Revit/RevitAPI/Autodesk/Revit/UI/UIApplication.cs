// Stands in for Autodesk Revit's API (RevitAPIUI.dll): see README.md.
using System;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.UI
{
    public class UIApplication
    {
        public UIApplication(Application revitApplication)
        {
            Application = revitApplication;
        }

        public Application Application { get; }

        public UIDocument ActiveUIDocument { get; internal set; }

        public IntPtr MainWindowHandle => IntPtr.Zero;

        public UIDocument OpenAndActivateDocument(string fileName)
        {
            ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(fileName));
            return ActiveUIDocument;
        }

        // The posted command runs after the add-in's command in Revit; the stand-in prints it.
        public void PostCommand(RevitCommandId commandId)
        {
            Console.WriteLine("PostCommand: " + commandId.Name);
        }
    }

    public class UIControlledApplication
    {
        internal UIControlledApplication() { }
    }

    public class RevitCommandId
    {
        internal RevitCommandId(string name, int id)
        {
            Name = name;
            Id = id;
        }

        public string Name { get; }

        public int Id { get; }

        public static RevitCommandId LookupCommandId(string name) => new RevitCommandId(name, -1);

        public static RevitCommandId LookupPostableCommandId(PostableCommand postableCommand) =>
            new RevitCommandId(postableCommand.ToString(), (int)postableCommand);
    }
}
