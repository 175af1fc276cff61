/*
 * Stores one bundle of numbering and grouping settings under a string key in a Revit document,
 * serialized as XML, and reads it back. The static methods all pass the same schema name, schema
 * GUID and data-storage name to `StorageUtil`, so each key maps to one XML string in one shared
 * map. `GetSettings` and `SaveSettings` work on a single key, `GetAllSettings` deserializes every
 * stored entry itself, and `RemoveSettings` deletes one key. Instances are plain property bags
 * whose field initializers supply the defaults.
 */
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
        /// <summary>
        /// Every read, write and delete below passes this GUID, `SchemaName` and `DataStorageName`
        /// together, so changing any of them makes data saved under the old values unreachable
        /// through these methods.
        /// </summary>
        public static Guid SchemaGuid = new Guid("2b1c7069-1dc2-4549-8f35-0a8f4db49307");
        public static string SchemaName = "CodeTrackerRevitAddInSettings";
        public static string DataStorageName = "CodeTrackerIExProfile";
        /// <summary>
        /// Runs once, when the type is first used, because it is a static readonly initializer.
        /// </summary>
        public static readonly string RevitBuildVersion = ResourceStrings.LookupString(106747);

        /// <summary>
        /// `XmlSerializer` reads and writes only the public read/write properties, so each private
        /// field's initializer is the value that is kept when its element is absent from stored
        /// XML.
        /// </summary>
        bool includeDependents = default;
        public bool IncludeDependents { get {return includeDependents;} set {includeDependents = value;} }

        /// <summary>
        /// The name is Revit's display label for `UNIFORMAT_CODE`, and the key is that enum
        /// member's integer value as a string. `Instance = false` marks a type parameter, unlike
        /// the auto-numbered fields that follow.
        /// </summary>
        ParameterData idRefPriSysClass = new ParameterData { Name = LabelUtils.GetLabelFor(BuiltInParameter.UNIFORMAT_CODE), ParameterKey = ((int)BuiltInParameter.UNIFORMAT_CODE).ToString(), Instance = false };
        public ParameterData IdRefPriSysClass { get { return idRefPriSysClass; } set { idRefPriSysClass = value; } }

        ParameterData idRefPriSysNo1 = new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true };
        public ParameterData IdRefPriSysNo1 { get {return idRefPriSysNo1;} set {idRefPriSysNo1 = value;} }

        /// <summary>
        /// Starts empty, so nothing is grouped until a caller or stored XML supplies entries; the
        /// same holds for the other GroupBy lists.
        /// </summary>
        List<ParameterData> idGroupByRefPriSysNo1X = new List<ParameterData> { };
        public List<ParameterData> IdGroupByRefPriSysNo1X { get {return idGroupByRefPriSysNo1X;} set {idGroupByRefPriSysNo1X = value;} }

        /// <summary>
        /// The two primary numbers differ in their defaults: `No1` starts non-itemized (`false`)
        /// while `No2` starts itemized (`true`). Both start at 101 with 3 digits.
        /// </summary>
        bool itemizeRefPriSysNo1 = default;
        public bool ItemizeRefPriSysNo1 { get {return itemizeRefPriSysNo1;} set {itemizeRefPriSysNo1 = value;} }

        int startInRefPriSysNo1 = 101;
        public int StartInRefPriSysNo1 { get {return startInRefPriSysNo1;} set {startInRefPriSysNo1 = value;} }

        ParameterData idRefPriSysNo2 = new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true };
        public ParameterData IdRefPriSysNo2 { get {return idRefPriSysNo2;} set {idRefPriSysNo2 = value;} }

        List<ParameterData> idGroupByRefPriSysNo2X = new List<ParameterData> { };
        public List<ParameterData> IdGroupByRefPriSysNo2X { get {return idGroupByRefPriSysNo2X;} set {idGroupByRefPriSysNo2X = value;} }

        bool itemizeRefPriSysNo2 = true;
        public bool ItemizeRefPriSysNo2 { get {return itemizeRefPriSysNo2;} set {itemizeRefPriSysNo2 = value;} }

        int startInRefPriSysNo2 = 101;
        public int StartInRefPriSysNo2 { get {return startInRefPriSysNo2;} set {startInRefPriSysNo2 = value;} }

        ParameterData idRefPriSysComp = new ParameterData { Name = CodeTrackerUtils._None, Instance = true };
        public ParameterData IdRefPriSysComp { get{return idRefPriSysComp;} set{idRefPriSysComp = value;} }

        ParameterData idRefCompOccNo = new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true };
        public ParameterData IdRefCompOccNo { get {return idRefCompOccNo;} set {idRefCompOccNo = value;} }

        List<ParameterData> idGroupByRefCompOccNoX = new List<ParameterData> { };
        public List<ParameterData> IdGroupByRefCompOccNoX { get {return idGroupByRefCompOccNoX;} set {idGroupByRefCompOccNoX = value;} }

        bool itemizeRefCompOccNo = true;
        public bool ItemizeRefCompOccNo { get {return itemizeRefCompOccNo;} set {itemizeRefCompOccNo = value;} }

        /// <summary>
        /// The occurrence number is the one counter that starts at 1 instead of 101.
        /// </summary>
        int startInRefCompOccNo = 1;
        public int StartInRefCompOccNo { get {return startInRefCompOccNo;} set {startInRefCompOccNo = value;} }

        ParameterData idRefCompClass = new ParameterData { Name = LabelUtils.GetLabelFor(BuiltInParameter.UNIFORMAT_CLASSIFICATION_TYPE_TITLE), ParameterKey = ((int)BuiltInParameter.UNIFORMAT_CLASSIFICATION_TYPE_TITLE).ToString(), Instance = false };
        public ParameterData IdRefCompClass { get {return idRefCompClass;} set {idRefCompClass = value;} }

        /// <summary>
        /// The first component type number is a type parameter (`Instance = false`), but the second
        /// one below is an instance parameter.
        /// </summary>
        ParameterData idRefCompTypeNo1 = new ParameterData { Name = CodeTrackerUtils._Auto, Instance = false };
        public ParameterData IdRefCompTypeNo1 { get {return idRefCompTypeNo1;} set {idRefCompTypeNo1 = value;} }

        List<ParameterData> idGroupByRefCompTypeNo1X = new List<ParameterData> { };
        public List<ParameterData> IdGroupByRefCompTypeNo1X { get {return idGroupByRefCompTypeNo1X;} set {idGroupByRefCompTypeNo1X = value;} }

        bool itemizeRefCompTypeNo1 = default;
        public bool ItemizeRefCompTypeNo1 { get {return itemizeRefCompTypeNo1;} set {itemizeRefCompTypeNo1 = value;} }

        int startInRefCompTypeNo1 = 101;
        public int StartInRefCompTypeNo1 { get {return startInRefCompTypeNo1;} set {startInRefCompTypeNo1 = value;} }

        ParameterData idRefCompTypeNo2 = new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true };
        public ParameterData IdRefCompTypeNo2 { get {return idRefCompTypeNo2;} set {idRefCompTypeNo2 = value;} }

        int startInRefCompTypeNo2 = 101;
        public int StartInRefCompTypeNo2 { get {return startInRefCompTypeNo2;} set {startInRefCompTypeNo2 = value;} }

        List<ParameterData> idGroupByRefCompTypeNo2X = new List<ParameterData> { };
        public List<ParameterData> IdGroupByRefCompTypeNo2X { get {return idGroupByRefCompTypeNo2X;} set {idGroupByRefCompTypeNo2X = value;} }

        bool itemizeRefCompTypeNo2 = true;
        public bool ItemizeRefCompTypeNo2 { get {return itemizeRefCompTypeNo2;} set {itemizeRefCompTypeNo2 = value;} }

        int digitsRefPriSysNo1 = 3;
        public int DigitsRefPriSysNo1 { get {return digitsRefPriSysNo1;} set {digitsRefPriSysNo1 = value;} }

        int digitsRefPriSysNo2 = 3;
        public int DigitsRefPriSysNo2 { get {return digitsRefPriSysNo2;} set {digitsRefPriSysNo2 = value;} }

        int digitsRefCompOccNo = 3;
        public int DigitsRefCompOccNo { get {return digitsRefCompOccNo;} set {digitsRefCompOccNo = value;} }

        int digitsRefCompTypeNo1 = 3;
        public int DigitsRefCompTypeNo1 { get {return digitsRefCompTypeNo1;} set {digitsRefCompTypeNo1 = value;} }

        int digitsRefCompTypeNo2 = 3;
        public int DigitsRefCompTypeNo2 { get {return digitsRefCompTypeNo2;} set {digitsRefCompTypeNo2 = value;} }

        /// <summary>
        /// This private auto-property is not serialized; only the public `CategoryItem` wrapper is.
        /// The default is the `_Global` entry with `SelectionId` -1.
        /// </summary>
        CategoryItem categoryItem { get; set; } = new CategoryItem { Name = CodeTrackerUtils._Global, SelectionId = -1 };
        public CategoryItem CategoryItem { get {return categoryItem;} set {categoryItem = value;} }

        #region Static methods
        /// <summary>
        /// Reads the settings from the document storage.
        /// </summary>
        public static CodeTrackerStorageEx GetSettings(Document doc, string key, bool create)
        {
            // The `create` flag is passed through unchanged to the storage read.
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
            // Success means only that a non-null object came back; the same reason for failure is
            // not reported.
            return settings != null;
        }

        /// <summary>
        /// Reads all settings from the document storage.
        /// </summary>
        public static bool GetAllSettings(Document doc, out IDictionary<string, CodeTrackerStorageEx> data)
        {
            // The dictionary is assigned before any return, so callers always get an instance. It
            // is empty when nothing is stored and partly filled if a later entry fails.
            data = new Dictionary<string, CodeTrackerStorageEx>();

            // Passes `false` for creation, so reading everything never creates storage.
            var stored = StorageUtil.ReadDataFromDataMapStringStorage_(SchemaName, SchemaGuid.ToString(), DataStorageName, doc, false);
            // No stored map gives `false` with an empty dictionary.
            if (stored is null)
                return false;

            // One serializer is built and reused for every entry.
            var serializer = new XmlSerializer(typeof(CodeTrackerStorageEx));
            foreach (var item in stored)
            {
                using (var reader = new StringReader(item.Value))
                {
                    try
                    {
                        // Each value is a separate XML document that is parsed on its own.
                        var settings = (CodeTrackerStorageEx)serializer.Deserialize(reader);
                        data.Add(item.Key, settings);
                    }
                    catch (InvalidOperationException)
                    {
                        // `XmlSerializer` reports malformed or mismatched XML as
                        // `InvalidOperationException`. The first bad entry stops the loop, and
                        // entries added before it stay in `data`.
                        return false;
                    }
                    catch (Exception)
                    {
                        // Any other exception, including `ArgumentException` from `Add` on a
                        // repeated key, reaches the caller with its original stack trace.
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
            bool saved = false;
            try
            {
                // The settings object is handed to the writer as is; any exception is swallowed,
                // so the caller sees only `false`.
                saved = StorageUtil.WriteMapFieldToStorage(SchemaName, SchemaGuid.ToString(),
                    DataStorageName, key, settings, doc);
            }
            catch (Exception)
            {
            }
            return saved;
        }

        /// <summary>
        /// Removes the settings from the document storage.
        /// </summary>
        public static bool RemoveSettings(Document doc, string key)
        {
            bool removed = false;
            try
            {
                // Unlike the other calls, this one takes the document first and no schema name.
                removed = StorageUtil.DeleteDataMapFieldKey(doc, SchemaGuid.ToString(), DataStorageName, key);
            }
            catch (Exception ex)
            {
                // A failed delete is shown to the user in a message box before `false` is
                // returned, so this method needs a UI context. A delete that returns `false`
                // without throwing shows nothing.
                MessageBox.Show(ex.Message);
                return false;
            }
            return removed;
        }
        #endregion
    }
}
