// Stands in for the Revit host's session: the running UIApplication and its command data. See README.md.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Autodesk.Revit.StandIn
{
    public static class Session
    {
        // The UIApplication of the host (ExternalEvent handlers run with it).
        public static UIApplication Current { get; private set; }

        // Makes the document the active one, selects the ids and gives the data an external command is called with.
        public static ExternalCommandData Activate(Document document, IEnumerable<ElementId> selection = null)
        {
            var uiApplication = new UIApplication(document.Application);
            uiApplication.ActiveUIDocument = new UIDocument(document);
            if (selection != null) uiApplication.ActiveUIDocument.Selection.SetElementIds(selection.ToList());
            Current = uiApplication;
            return new ExternalCommandData(uiApplication);
        }
    }
}
