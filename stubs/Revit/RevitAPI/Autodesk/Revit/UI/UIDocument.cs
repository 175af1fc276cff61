// Stands in for Autodesk Revit's API (RevitAPIUI.dll): see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIDocument
    {
        private View _activeView;

        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Autodesk.Revit.UI.Selection.Selection(document);
        }

        public Document Document { get; }

        public Autodesk.Revit.UI.Selection.Selection Selection { get; }

        // The view the model file names first among its 3D views, else its first view.
        public View ActiveView
        {
            get => _activeView ?? (_activeView = new FilteredElementCollector(Document).OfClass(typeof(View3D)).Cast<View>().FirstOrDefault()
                ?? new FilteredElementCollector(Document).OfClass(typeof(View)).Cast<View>().FirstOrDefault());
            set => _activeView = value;
        }

        public View ActiveGraphicalView => ActiveView;

        public void ShowElements(ElementId elementId) => Console.WriteLine("ShowElements: " + elementId);

        public void ShowElements(ICollection<ElementId> elementIds) => Console.WriteLine("ShowElements: " + string.Join(",", elementIds));

        public void RefreshActiveView() { }
    }
}
