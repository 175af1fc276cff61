using Autodesk.Revit.DB;
using CommonUtils;
using System;
using System.Collections.Generic;

namespace CodeTracker
{
    /// <summary>
    /// The settings of the zone division (RefCompLocHor): the dialog's last choices, and per parameter filter
    /// (zone filter or element filter) the height rule and the parameters. Stored in the document.
    /// </summary>
    public class RefComplexStorageEx
    {
        public static readonly string UISchemaGuid = "6E0D5C31-8F4B-4B0B-9C52-1D7A3E2F4A61";
        public static readonly string UISchemaName = "RefComplexUISettingsEx";
        public static readonly string UIDataName = "RefComplexUISettings";
        public static readonly string FilterSchemaGuid = "A3C1F2E4-5B6D-4E7F-8A9B-0C1D2E3F4A5B";
        public static readonly string FilterSchemaName = "RefComplexFilterSettingsEx";
        public static readonly string FilterDataName = "RefComplexFilterSettings";

        /// <summary>Id of the ParameterFilterElement that selects the zones; -1: scope boxes.</summary>
        public int ZoneFilter { get; set; } = -1;

        /// <summary>Id of the ParameterFilterElement that selects the target elements; -1: none.</summary>
        public int ElementFilter { get; set; } = -1;

        /// <summary>Id of the RevitLinkInstance that holds the zones; -1: the document itself.</summary>
        public int LinkId { get; set; } = -1;

        public ZoneHeight SpatialHeight { get; set; }

        public List<ParameterItem> Parameters { get; set; } = new List<ParameterItem>();

        public static RefComplexStorageEx GetUISettings(Document doc)
        {
            return StorageUtil.ReadDataFromStringFieldStorage_<RefComplexStorageEx>(UISchemaName, UISchemaGuid, UIDataName, doc, false)
                   ?? new RefComplexStorageEx();
        }

        public static bool SetUISettings(RefComplexStorageEx settings, Document doc)
        {
            try
            {
                return StorageUtil.WriteStringFieldToStorage(UISchemaName, UISchemaGuid, UIDataName, settings, doc);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The settings stored for the filter (null: the settings without a filter); never null.</summary>
        public static RefComplexStorageEx GetFilterSettings(Document doc, ParameterFilterElement filter)
        {
            return StorageUtil.ReadDataFromDataMapFieldStorage_<RefComplexStorageEx>(FilterSchemaName, FilterSchemaGuid, FilterDataName, FilterKey(filter), doc, false)
                   ?? new RefComplexStorageEx();
        }

        public static bool SetFilterSettings(RefComplexStorageEx settings, Document doc, ParameterFilterElement filter)
        {
            try
            {
                return StorageUtil.WriteMapFieldToStorage(FilterSchemaName, FilterSchemaGuid, FilterDataName, FilterKey(filter), settings, doc);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static ElementId FilterKey(ParameterFilterElement filter)
        {
            return filter == null ? new ElementId(-1) : filter.Id;
        }
    }
}
