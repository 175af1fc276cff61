// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public class SpatialElementBoundaryOptions
    {
        public SpatialElementBoundaryLocation SpatialElementBoundaryLocation { get; set; } = SpatialElementBoundaryLocation.Finish;
    }

    // The document's area and volume settings: where rooms, areas and spaces take their boundary.
    public class AreaVolumeSettings
    {
        private AreaVolumeSettings() { }

        public static AreaVolumeSettings GetAreaVolumeSettings(Document document) => new AreaVolumeSettings();

        public SpatialElementBoundaryLocation GetSpatialElementBoundaryLocation(SpatialElementType spatialElementType) =>
            SpatialElementBoundaryLocation.Finish;
    }
}
