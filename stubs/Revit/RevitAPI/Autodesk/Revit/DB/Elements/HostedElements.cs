// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public abstract class HostObject : Element
    {
    }

    public class Wall : HostObject
    {
        internal Wall() { }

        public WallType WallType => Document.GetElement(GetTypeId()) as WallType;

        public Structure.StructuralWallUsage StructuralUsage { get; set; } = Structure.StructuralWallUsage.NonBearing;

        /// <summary>
        /// Always invalid in this stub, where Revit gives the owning stacked wall's id for a wall
        /// that is part of a stacked wall.
        /// </summary>
        public ElementId StackedWallOwnerId => ElementId.InvalidElementId;
    }

    public class Floor : CeilingAndFloor
    {
        internal Floor() { }
    }

    public class FamilyInstance : Element
    {
        internal FamilyInstance() { }

        public FamilySymbol Symbol => Document.GetElement(GetTypeId()) as FamilySymbol;

        public Element Host => Document.GetElement(HostId);

        public MEPModel MEPModel => new MEPModel(this);

        // The family's front (+Y) turned by the instance's rotation.
        public XYZ FacingOrientation
        {
            get
            {
                double angle = (Location as LocationPoint)?.Rotation ?? 0.0;
                return new XYZ(-System.Math.Sin(angle), System.Math.Cos(angle), 0);
            }
        }
    }

    public class RevitLinkInstance : Element
    {
        // The linked model file, relative to the linking model's file.
        internal string LinkPath;
        private Document _linked;

        internal RevitLinkInstance() { }

        public Document GetLinkDocument()
        {
            if (_linked == null && !string.IsNullOrEmpty(LinkPath))
            {
                string dir = System.IO.Path.GetDirectoryName(Document.PathName) ?? string.Empty;
                string path = System.IO.Path.Combine(dir, LinkPath);
                if (System.IO.File.Exists(path))
                {
                    _linked = Autodesk.Revit.StandIn.ModelFile.Open(path, Document.Application);
                }
            }
            return _linked;
        }

        // Where the linked model stands in this one.
        internal Transform LinkTransform = Transform.Identity;

        public Transform GetTotalTransform() => new Transform(LinkTransform);
    }
}
