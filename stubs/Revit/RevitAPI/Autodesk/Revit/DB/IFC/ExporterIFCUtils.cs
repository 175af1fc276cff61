// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.IFC
{
    public static class ExporterIFCUtils
    {
        // The boundary loops of a room, area or space as the model gives them.
        public static IList<CurveLoop> GetRoomBoundaryAsCurveLoopArray(SpatialElement spatialElement, SpatialElementBoundaryOptions options, bool getIFCBoundary) =>
            spatialElement.BoundaryLoops.ToList();

        // Writes the string to the element's parameter with that id.
        public static void AddValueString(Element element, ElementId parameterId, string value)
        {
            Parameter parameter = element.GetOrderedParameters().FirstOrDefault(p => p.Id == parameterId);
            parameter?.Set(value);
        }
    }
}
