/*
 * Reads and writes a string-to-string dictionary through StorageUtil, addressed by a fixed GUID,
 * name and field name that GetSettings and SetSettings both pass, so the two always reach the same
 * entry. The name equals GlobalSettingsEx.SettingsNameEx, but the GUID differs.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using CommonUtils;
namespace CodeTracker
{
    public class GlobalNumberingEx
    {

        public static readonly string AutoTypeGuidEx = "165DF521-AA25-448C-9F0F-E706E6C41E46";
        public static readonly string AutoTypeNameEx = "GlobalSetting_FireCodeIdentificationEx";
        public static readonly string AutoTypeDataName = "SettingString";
        public static IDictionary<string, string> GetSettings(Autodesk.Revit.DB.Document doc)
        {
            return StorageUtil.ReadDataDictionary_(GlobalNumberingEx.AutoTypeNameEx, GlobalNumberingEx.AutoTypeGuidEx, GlobalNumberingEx.AutoTypeDataName, doc, true);
        }
        public static bool SetSettings(Autodesk.Revit.DB.Document doc, Dictionary<string, string> data)
        {
            bool write = false;
            // Any exception from the write is swallowed, so a thrown error and a false result from
            // StorageUtil both reach the caller as false.
            try
            {
                write = StorageUtil.WriteMapFieldToStorage(GlobalNumberingEx.AutoTypeNameEx, GlobalNumberingEx.AutoTypeGuidEx, GlobalNumberingEx.AutoTypeDataName, data, doc);
            }
            catch (Exception ex)
            {

            }
            return write;
        }

    }

}
