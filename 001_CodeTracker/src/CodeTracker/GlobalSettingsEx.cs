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

        public static readonly string RefCompLocGuidEx = "392099FF-CAA5-4F86-9052-38BF3B39AA3A";
        public static readonly string RefCompLocNameEx = "GlobalSetting_FireCodeIdentificationEx";
        public static readonly string RefCompLocDataName = "SettingString";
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
        public ParameterData IdDoorFireRating { get; set; } = new ParameterData
        {
            Name = CodeTrackerUtils._Auto,
            Instance = true
        };
        public int IdElementFilter { get; set; } = -1;
        public bool FilterIsExclusive { get; set; } = true;

        private bool ifcClassification;
        public bool UpdateIfcClassification { get => ifcClassification; set => ifcClassification = value; }

        private bool ifcLayer;
        public bool UpdateIfcLayer { get => ifcLayer; set => ifcLayer = value; }

        public static GlobalSettingsEx GetSettings(Autodesk.Revit.DB.Document doc, bool readOnly)
        {

            GlobalSettingsEx settings = StorageUtil.ReadDataFromStringFieldStorage_<GlobalSettingsEx>(GlobalSettingsEx.RefCompLocNameEx, GlobalSettingsEx.RefCompLocGuidEx, GlobalSettingsEx.RefCompLocDataName, doc, readOnly);
            if (settings == null)
            {
                settings = new GlobalSettingsEx();
            }
            return settings;
        }
        public static bool SetSettings(object data, Autodesk.Revit.DB.Document doc)
        {
            bool write = false;
            try
            {
                write = StorageUtil.WriteStringFieldToStorage(GlobalSettingsEx.RefCompLocNameEx, GlobalSettingsEx.RefCompLocGuidEx, GlobalSettingsEx.RefCompLocDataName, data, doc);
            }
            catch (Exception ex)
            {

            }
            return write;
        }

    }
}
