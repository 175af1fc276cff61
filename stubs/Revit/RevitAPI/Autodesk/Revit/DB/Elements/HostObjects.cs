// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public abstract class CeilingAndFloor : HostObject
    {
        protected internal CeilingAndFloor() { }
    }

    public abstract class RoofBase : HostObject
    {
        protected internal RoofBase() { }

        public RoofType RoofType => Document.GetElement(GetTypeId()) as RoofType;
    }

    public class SlabEdge : HostObject
    {
        internal SlabEdge() { }
    }

    public class WallFoundation : Element
    {
        internal WallFoundation() { }
    }

    public class WallFoundationType : ElementType
    {
        internal WallFoundationType() { }
    }

    public class CurtainSystemType : ElementType
    {
        internal CurtainSystemType() { }
    }

    public class FillPatternElement : Element
    {
        internal FillPatternElement() { }
    }
}
