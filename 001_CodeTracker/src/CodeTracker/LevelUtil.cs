using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace CodeTracker
{
    /// <summary>Levels and building storeys.</summary>
    public static class LevelUtil
    {
        /// <summary>All levels of the document.</summary>
        public static IEnumerable<Level> FindAllLevels(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>();
        }

        /// <summary>
        /// Elevation of the next building storey above z. The levels are the zones themselves (in the coordinates of their
        /// document, moved by the transform); when the zones are not levels, the levels of the document are used.
        /// Returns z when there is no storey above.
        /// </summary>
        public static double GetElevationOfNextBuildingStorey(Document doc, Transform transform, double z, List<Level> levels, bool zonesAreLevels)
        {
            IEnumerable<double> elevations;
            if (zonesAreLevels && levels.Any())
            {
                elevations = levels.Select(l => transform.OfPoint(new XYZ(0, 0, l.ProjectElevation)).Z);
            }
            else
            {
                elevations = FindAllLevels(doc).Select(l => l.ProjectElevation);
            }
            double tolerance = doc.Application.ShortCurveTolerance;
            var above = elevations.Where(e => e > z + tolerance).ToList();
            return above.Any() ? above.Min() : z;
        }

        /// <summary>The value of the named parameter of the element's level (or of the element, if it is a level).</summary>
        public static bool GetNameOverride(Element element, string parameterName, out string name)
        {
            name = string.Empty;
            Level level = element as Level ?? element?.Document.GetElement(element.LevelId) as Level;
            Parameter parameter = level?.LookupParameter(parameterName);
            if (parameter != null && parameter.StorageType == StorageType.String)
            {
                name = parameter.AsString();
            }
            else if (level != null && parameterName == "Name")
            {
                name = level.Name;
            }
            return !string.IsNullOrEmpty(name);
        }
    }
}
