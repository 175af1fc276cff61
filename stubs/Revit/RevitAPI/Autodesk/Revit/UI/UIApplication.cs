// Stands in for Autodesk Revit's API (RevitAPIUI.dll): see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI.Events;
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

        // The posted command runs after the add-in's command in Revit; the stand-in prints it.
        public void PostCommand(RevitCommandId commandId)
        {
            Console.WriteLine("PostCommand: " + commandId.Name);
        }
    }

    public class UIControlledApplication
    {
        private readonly List<string> tabs = new List<string>();

        internal UIControlledApplication(ControlledApplication controlledApplication)
        {
            ControlledApplication = controlledApplication;
        }

        public ControlledApplication ControlledApplication { get; }

        /// <summary>
        /// Nothing in this stub raises ViewActivated, unlike Revit, which raises it when a view is
        /// activated.
        /// </summary>
        public event EventHandler<ViewActivatedEventArgs> ViewActivated;

        public void CreateRibbonTab(string tabName)
        {
            if (tabs.Contains(tabName))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("A tab named " + tabName + " already exists.");
            }
            tabs.Add(tabName);
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!tabs.Contains(tabName))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("There is no tab named " + tabName + ".");
            }
            // The panel name is ignored here, unlike Revit, which adds a panel so named to the
            // tab.
            return new RibbonPanel();
        }
    }

    public class RevitCommandId
    {
        internal RevitCommandId(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static RevitCommandId LookupPostableCommandId(PostableCommand postableCommand) =>
            new RevitCommandId(postableCommand.ToString());
    }
}
