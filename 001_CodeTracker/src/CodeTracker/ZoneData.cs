using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace CodeTracker
{
    /// <summary>A zone: its element, outline and height, the parameter values it passes on and the elements inside it.</summary>
    public class ZoneData
    {
        public Element Zone { get; set; }

        public CurveLoop ZoneBottomBoundary { get; set; }

        public double Height { get; set; }

        public BoundingBoxXYZ BoundingBox { get; set; }

        public Outline Outline { get; set; }

        public List<ParameterPair> ParameterPair { get; set; } = new List<ParameterPair>();

        public List<ElementId> ElementIdsInside { get; set; } = new List<ElementId>();
    }
}
