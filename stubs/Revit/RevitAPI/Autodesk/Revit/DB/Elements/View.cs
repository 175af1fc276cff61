// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public class View : Element
    {
        internal View() { }

        public bool IsTemplate { get; internal set; }

        public ViewType ViewType { get; internal set; } = ViewType.Undefined;

        // Views' names are unique in a document.
        public override string Name
        {
            get => base.Name;
            set
            {
                if (Document != null && System.Linq.Enumerable.Any(Document.AllElements(), e => e is View && e != this && e.Name == value))
                    throw new Autodesk.Revit.Exceptions.ArgumentException("The name is already in use by another view.");
                base.Name = value;
            }
        }
    }

    public class View3D : View
    {
        internal View3D() { ViewType = ViewType.ThreeD; }

        /// <summary>
        /// Only checks for an open transaction and drops the box, where Revit sets it as the view's
        /// section box.
        /// </summary>
        public void SetSectionBox(BoundingBoxXYZ boundingBox)
        {
            Document.EnsureModifiable();
        }
    }

    public enum ViewType
    {
        Undefined = 0,
        FloorPlan = 1,
        EngineeringPlan = 115,
        AreaPlan = 116,
        CeilingPlan = 2,
        Elevation = 3,
        Section = 117,
        Detail = 118,
        ThreeD = 4,
        Schedule = 5,
        DraftingView = 10,
        DrawingSheet = 6,
        Legend = 11,
        Report = 8,
        ProjectBrowser = 7,
        SystemBrowser = 12,
        CostReport = 244,
        LoadsReport = 245,
        PresureLossReport = 246,
        PanelSchedule = 123,
        ColumnSchedule = 124,
        Walkthrough = 125,
        Rendering = 126,
        SystemsAnalysisReport = 127,
        Internal = 214,
    }
}
