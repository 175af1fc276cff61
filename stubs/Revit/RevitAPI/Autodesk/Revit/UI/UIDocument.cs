// Stands in for Autodesk Revit's API (RevitAPIUI.dll): see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIDocument
    {

        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Autodesk.Revit.UI.Selection.Selection(document);
        }

        public Document Document { get; }

        public Autodesk.Revit.UI.Selection.Selection Selection { get; }

        /// <summary>
        /// This property is read-only here, while Revit's UIDocument.ActiveView can also be set to
        /// switch views.
        /// </summary>
        public View ActiveView => Document.ActiveView;

        public View ActiveGraphicalView => ActiveView;
    }
}
