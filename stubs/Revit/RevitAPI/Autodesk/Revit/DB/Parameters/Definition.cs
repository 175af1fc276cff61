// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.DB
{
    public abstract class Definition
    {
        internal ForgeTypeId Spec = SpecTypeId.String.Text;

        public string Name { get; internal set; }

        public BuiltInParameterGroup ParameterGroup { get; internal set; } = BuiltInParameterGroup.INVALID;

        public ForgeTypeId GetDataType() => Spec;
    }

    public class InternalDefinition : Definition
    {
        public BuiltInParameter BuiltInParameter { get; internal set; } = BuiltInParameter.INVALID;

        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;

        public bool VariesAcrossGroups { get; private set; }

        // The shared parameter's GUID, when this definition stands for one in a document.
        internal Guid? Guid;

        public bool Visible { get; internal set; } = true;

        public void SetAllowVaryBetweenGroups(Document document, bool allowVaryBetweenGroups)
        {
            document.EnsureModifiable();
            VariesAcrossGroups = allowVaryBetweenGroups;
        }
    }

    public class ExternalDefinition : Definition
    {
        public Guid GUID { get; internal set; }

        public string Description { get; internal set; } = string.Empty;

        public bool Visible { get; internal set; } = true;

        public bool UserModifiable { get; internal set; } = true;
    }
}
