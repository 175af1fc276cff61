using Autodesk.Revit.DB;
using CommonUtils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CodeTracker
{
    public class CodeTrackerStorageEx
    {
        public static Guid SchemaGuid = new Guid("2b1c7069-1dc2-4549-8f35-0a8f4db49307");
        public static string SchemaName = "CodeTrackerRevitAddInSettings";
        public static string DataStorageName = "CodeTrackerIExProfile";
        public static readonly string RevitBuildVersion = ResourceStrings.LookupString(106747);

        bool mdependents = default;
        public bool IncludeDependents { get {return mdependents;} set {mdependents = value;} }

        ParameterData mclassp = new ParameterData { Name = LabelUtils.GetLabelFor(BuiltInParameter.UNIFORMAT_CODE), ParameterKey = ((int)BuiltInParameter.UNIFORMAT_CODE).ToString(), Instance = false };
        public ParameterData IdRefPriSysClass { get { return mclassp; } set { mclassp = value; } }

        ParameterData msrcp1 = new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true };
        public ParameterData IdRefPriSysNo1 { get {return msrcp1;} set {msrcp1 = value;} }

        List<ParameterData> mvsrcp1 = new List<ParameterData> { };
        public List<ParameterData> IdGroupByRefPriSysNo1X { get {return mvsrcp1;} set {mvsrcp1 = value;} }

        bool mitemrpsno1 = default;
        public bool ItemizeRefPriSysNo1 { get {return mitemrpsno1;} set {mitemrpsno1 = value;} }

        int mstartrpsno1 = 101;
        public int StartInRefPriSysNo1 { get {return mstartrpsno1;} set {mstartrpsno1 = value;} }

        ParameterData msrcp2 = new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true };
        public ParameterData IdRefPriSysNo2 { get {return msrcp2;} set {msrcp2 = value;} }

        List<ParameterData> mvsrcp2 = new List<ParameterData> { };
        public List<ParameterData> IdGroupByRefPriSysNo2X { get {return mvsrcp2;} set {mvsrcp2 = value;} }

        bool mitemrpsno2 = true;
        public bool ItemizeRefPriSysNo2 { get {return mitemrpsno2;} set {mitemrpsno2 = value;} }

        int mstartrpsno2 = 101;
        public int StartInRefPriSysNo2 { get {return mstartrpsno2;} set {mstartrpsno2 = value;} }

        ParameterData msrcp = new ParameterData { Name = CodeTrackerUtils._None, Instance = true };
        public ParameterData IdRefPriSysComp { get{return msrcp;} set{msrcp = value;} }

        ParameterData mtrcp1 = new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true };
        public ParameterData IdRefCompOccNo { get {return mtrcp1;} set {mtrcp1 = value;} }

        List<ParameterData> mvtrcp1 = new List<ParameterData> { };
        public List<ParameterData> IdGroupByRefCompOccNoX { get {return mvtrcp1;} set {mvtrcp1 = value;} }

        bool mitemrpcno1 = true;
        public bool ItemizeRefCompOccNo { get {return mitemrpcno1;} set {mitemrpcno1 = value;} }

        int mstartrpcno1 = 1;
        public int StartInRefCompOccNo { get {return mstartrpcno1;} set {mstartrpcno1 = value;} }

        ParameterData mtrcp = new ParameterData { Name = LabelUtils.GetLabelFor(BuiltInParameter.UNIFORMAT_CLASSIFICATION_TYPE_TITLE), ParameterKey = ((int)BuiltInParameter.UNIFORMAT_CLASSIFICATION_TYPE_TITLE).ToString(), Instance = false };
        public ParameterData IdRefCompClass { get {return mtrcp;} set {mtrcp = value;} }

        ParameterData mtrcp2 = new ParameterData { Name = CodeTrackerUtils._Auto, Instance = false };
        public ParameterData IdRefCompTypeNo1 { get {return mtrcp2;} set {mtrcp2 = value;} }

        List<ParameterData> mvtrcp2 = new List<ParameterData> { };
        public List<ParameterData> IdGroupByRefCompTypeNo1X { get {return mvtrcp2;} set {mvtrcp2 = value;} }

        bool mitemrptno1 = default;
        public bool ItemizeRefCompTypeNo1 { get {return mitemrptno1;} set {mitemrptno1 = value;} }

        int mstartrptno1 = 101;
        public int StartInRefCompTypeNo1 { get {return mstartrptno1;} set {mstartrptno1 = value;} }

        ParameterData mtrcp3 = new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true };
        public ParameterData IdRefCompTypeNo2 { get {return mtrcp3;} set {mtrcp3 = value;} }

        int mstartrptno2 = 101;
        public int StartInRefCompTypeNo2 { get {return mstartrptno2;} set {mstartrptno2 = value;} }

        List<ParameterData> mvtrcp3 = new List<ParameterData> { };
        public List<ParameterData> IdGroupByRefCompTypeNo2X { get {return mvtrcp3;} set {mvtrcp3 = value;} }

        bool mitemrptno2 = true;
        public bool ItemizeRefCompTypeNo2 { get {return mitemrptno2;} set {mitemrptno2 = value;} }

        int mdigitsrpsno1 = 3;
        public int DigitsRefPriSysNo1 { get {return mdigitsrpsno1;} set {mdigitsrpsno1 = value;} }

        int mdigitsrpsno2 = 3;
        public int DigitsRefPriSysNo2 { get {return mdigitsrpsno2;} set {mdigitsrpsno2 = value;} }

        int mdigitsrpcno1 = 3;
        public int DigitsRefCompOccNo { get {return mdigitsrpcno1;} set {mdigitsrpcno1 = value;} }

        int mdigitsrptno1 = 3;
        public int DigitsRefCompTypeNo1 { get {return mdigitsrptno1;} set {mdigitsrptno1 = value;} }

        int mdigitsrptno2 = 3;
        public int DigitsRefCompTypeNo2 { get {return mdigitsrptno2;} set {mdigitsrptno2 = value;} }

        CategoryItem mcatitem { get; set; } = new CategoryItem { Name = CodeTrackerUtils._Global, SelectionId = -1 };
        public CategoryItem CategoryItem { get {return mcatitem;} set {mcatitem = value;} }

        #region Static methods
        /// <summary>
        /// Reads the settings from the document storage.
        /// </summary>
        public static CodeTrackerStorageEx GetSettings(Document doc, string key, bool create)
        {
            return StorageUtil.ReadDataFromDataMapStringStorage_<CodeTrackerStorageEx>
                (SchemaName, SchemaGuid.ToString(), DataStorageName, key, doc, create);
        }

        /// <summary>
        /// Reads the settings from the document storage.
        /// </summary>
        public static bool GetSettings(Document doc, string key, bool create, out CodeTrackerStorageEx settings)
        {
            settings = StorageUtil.ReadDataFromDataMapStringStorage_<CodeTrackerStorageEx>
                (SchemaName, SchemaGuid.ToString(), DataStorageName, key, doc, create);
            return settings != null;
        }

        /// <summary>
        /// Reads all settings from the document storage.
        /// </summary>
        public static bool GetAllSettings(Document doc, out IDictionary<string, CodeTrackerStorageEx> data)
        {
            data = new Dictionary<string, CodeTrackerStorageEx>();

            var sts = StorageUtil.ReadDataFromDataMapStringStorage_(SchemaName, SchemaGuid.ToString(), DataStorageName, doc, false);
            if (sts is null)
                return false;

            var szr = new XmlSerializer(typeof(CodeTrackerStorageEx));
            foreach (var item in sts)
            {
                using (var txt = new StringReader(item.Value))
                {
                    try
                    {
                        var setg = (CodeTrackerStorageEx)szr.Deserialize(txt);
                        data.Add(item.Key, setg);
                    }
                    catch (InvalidOperationException)
                    {
                        return false;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Stores the settings in the document storage.
        /// </summary>
        public static bool SaveSettings(Document doc, string key, CodeTrackerStorageEx settings)
        {
            bool bℹ = false;
            try
            {
                bℹ = StorageUtil.WriteMapFieldToStorage(SchemaName, SchemaGuid.ToString(),
                    DataStorageName, key, settings, doc);
            }
            catch (Exception)
            {
            }
            return bℹ;
        }

        /// <summary>
        /// Removes the settings from the document storage.
        /// </summary>
        public static bool RemoveSettings(Document doc, string key)
        {
            bool bℹ = false;
            try
            {
                bℹ = StorageUtil.DeleteDataMapFieldKey(doc, SchemaGuid.ToString(), DataStorageName, key);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            return bℹ;
        }
        #endregion
    }
}
