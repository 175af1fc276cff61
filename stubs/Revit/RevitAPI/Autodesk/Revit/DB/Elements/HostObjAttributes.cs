// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    // The type of a wall, floor, roof, ceiling or pad: its layers, if the model gives it any.
    public class HostObjAttributes : ElementType
    {
        internal CompoundStructure Structure;

        protected internal HostObjAttributes() { }

        public CompoundStructure GetCompoundStructure() => Structure;
    }

    public class FloorType : HostObjAttributes
    {
        internal FloorType() { }

        public bool IsFoundationSlab { get; internal set; }
    }

    public class RoofType : HostObjAttributes
    {
        internal RoofType() { }
    }

    public class CeilingType : HostObjAttributes
    {
        internal CeilingType() { }
    }

    public class BuildingPadType : HostObjAttributes
    {
        internal BuildingPadType() { }
    }

    public class CompoundStructure
    {
        private readonly List<CompoundStructureLayer> _layers;
        private readonly int _firstCore;
        private readonly int _lastCore;

        internal CompoundStructure(IList<CompoundStructureLayer> layers, int firstCoreLayerIndex, int lastCoreLayerIndex)
        {
            _layers = layers.ToList();
            _firstCore = firstCoreLayerIndex;
            _lastCore = lastCoreLayerIndex;
        }

        public int LayerCount => _layers.Count;

        public IList<CompoundStructureLayer> GetLayers() => _layers.Select(l => new CompoundStructureLayer(l.Width, l.MaterialId)).ToList();

        /// <summary>
        /// Any index is accepted here, giving false outside the core range; Revit throws for an
        /// index that names no layer.
        /// </summary>
        public bool IsCoreLayer(int layerIdx) => layerIdx >= _firstCore && layerIdx <= _lastCore;

        public ElementId GetMaterialId(int layerIdx) => _layers[layerIdx].MaterialId;

        public double GetWidth() => _layers.Sum(l => l.Width);
    }

    public class CompoundStructureLayer
    {
        public CompoundStructureLayer(double width, ElementId materialId)
        {
            Width = width;
            MaterialId = materialId;
        }

        public double Width { get; set; }

        public ElementId MaterialId { get; set; }
    }
}
