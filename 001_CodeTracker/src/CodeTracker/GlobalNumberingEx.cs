using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using CommonUtils;
namespace CodeTracker
{
    public class GlobalNumberingEx
    {

        public static readonly string AutoTypeGuidEx = "392099FF-CAA5-4F86-9052-38BF3B39AA3A";
        public static readonly string AutoTypeNameEx = "GlobalSetting_FireCodeIdentificationEx";
        public static readonly string AutoTypeDataName = "SettingString";
        public static IDictionary<string, string> GetSettings(Autodesk.Revit.DB.Document doc)
        {
            IDictionary<string, string> list = StorageUtil.ReadDataDictionary_(GlobalNumberingEx.AutoTypeNameEx, GlobalNumberingEx.AutoTypeGuidEx, GlobalNumberingEx.AutoTypeDataName, doc, true);

            return list;
        }
        public static bool SetSettings(Autodesk.Revit.DB.Document doc, Dictionary<string, string> data)
        {
            bool write = false;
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
