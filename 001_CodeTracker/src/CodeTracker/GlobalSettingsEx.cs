/*
 * Holds per-document options: which IFC values to update, the door fire rating parameter, an
 * element filter id and whether that filter is exclusive. The whole object is written to a single
 * string field through StorageUtil and read back as a GlobalSettingsEx. GetSettings never returns
 * null: it falls back to a default instance. SetSettings stores whatever object it is given under
 * the same GUID, name and field, so callers pass a GlobalSettingsEx for a later read to succeed.
 */
using CommonUtils;
using System;
using Autodesk.Revit.DB;
using System.Xml.Serialization;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.ExtensibleStorage;
namespace CodeTracker
{
    public class GlobalSettingsEx
    {

        public static readonly string SettingsGuidEx = "392099FF-CAA5-4F86-9052-38BF3B39AA3A";
        public static readonly string SettingsNameEx = "GlobalSetting_FireCodeIdentificationEx";
        public static readonly string SettingsDataName = "SettingString";
        private bool ifcName;
        private bool ifcRef;
        public bool UpdateIfcName
        {
            get => ifcName;
            set => ifcName = value;
        }

        public bool UpdateIfcReference
        {
            get => ifcRef;
            set => ifcRef = value;
        }
        /// <summary>
        /// A new instance starts with the _Auto name as an instance parameter; stored settings
        /// replace it when GetSettings finds data.
        /// </summary>
        public ParameterData IdDoorFireRating { get; set; } = new ParameterData
        {
            Name = CodeTrackerUtils._Auto,
            Instance = true
        };
        /// <summary>
        /// Starts at -1 with the filter marked exclusive; GetSettings returns these defaults when
        /// nothing can be read.
        /// </summary>
        public int IdElementFilter { get; set; } = -1;
        public bool FilterIsExclusive { get; set; } = true;

        private bool ifcClassification;
        public bool UpdateIfcClassification { get => ifcClassification; set => ifcClassification = value; }

        private bool ifcLayer;
        public bool UpdateIfcLayer { get => ifcLayer; set => ifcLayer = value; }

        /// <summary>
        /// readOnly is passed straight to StorageUtil along with the fixed GUID, name and field
        /// name.
        /// </summary>
        public static GlobalSettingsEx GetSettings(Autodesk.Revit.DB.Document doc, bool readOnly)
        {

            GlobalSettingsEx settings = StorageUtil.ReadDataFromStringFieldStorage_<GlobalSettingsEx>(GlobalSettingsEx.SettingsNameEx, GlobalSettingsEx.SettingsGuidEx, GlobalSettingsEx.SettingsDataName, doc, readOnly);
            // When StorageUtil returns null, a fresh default instance is returned instead.
            if (settings == null)
            {
                settings = new GlobalSettingsEx();
            }
            return settings;
        }
        /// <summary>
        /// data is typed as object, so nothing here checks that it is a GlobalSettingsEx;
        /// exceptions are swallowed and reported as false.
        /// </summary>
        public static bool SetSettings(object data, Autodesk.Revit.DB.Document doc)
        {
            bool write = false;
            try
            {
                write = StorageUtil.WriteStringFieldToStorage(GlobalSettingsEx.SettingsNameEx, GlobalSettingsEx.SettingsGuidEx, GlobalSettingsEx.SettingsDataName, data, doc);
            }
            catch (Exception ex)
            {

            }
            return write;
        }

    }
}
