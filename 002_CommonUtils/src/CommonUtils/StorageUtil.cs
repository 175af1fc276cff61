/*
 * Stores XML-serialized objects in Revit extensible storage, either in a named DataStorage element
 * or directly on any element. Every schema built here holds one field of one of three shapes: a
 * map from ElementId to string, a map from string to string, or a single string. Writers first
 * find the storage by schema GUID and element name, or create it; on first use they build the
 * schema and seed it with a default instance of the data type. They then get or reset the entity
 * and insert or replace the serialized value under its key. Readers look the storage up, get the
 * entity and deserialize with XmlSerializer, falling back to default values or empty dictionaries
 * when anything is missing. Most writes run inside SubTransactions, so callers need an open
 * Transaction, while WriteMapFieldToElement opens its own Transaction instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace CommonUtils
{
    /// <summary>
    ///     This utility provides for IExtensibleStorage for data map fields.
    /// </summary>
    public class StorageUtil
    {
        /// <summary>
        /// Name of the single field in every schema built here. Its stored type is an ElementId
        /// map, a string map or a plain string, depending on which Create method built the schema,
        /// and every Get call must ask for the matching type. One schema GUID should therefore be
        /// used with only one shape and key type.
        /// </summary>
        private const string DataFieldName = "DataFieldName";

        /// <summary>
        /// Stores data as XML under an ElementId key in the named DataStorage. When no storage
        /// exists yet, it creates one seeded with a default instance of data's runtime type under
        /// the same key, then overwrites that entry. An open Transaction is needed because both
        /// steps start SubTransactions.
        /// </summary>
        public static bool WriteMapFieldToStorage(string schemaName, string schemaGuidString, string dataStorageName,
            ElementId key, object data,
            Document document)
        {
            // data.GetType() is called here, so data must not be null; its runtime type is what
            // gets default-constructed when the storage is seeded.
            var dataStorage = GetOrCreateDataMapFieldStorage(schemaName, schemaGuidString, dataStorageName, key,
                data.GetType(),
                document);
            if (dataStorage == null) return false;

            // Uses the public overload below, which wraps the insert in its own SubTransaction and
            // rethrows on failure rather than returning false.
            return WriteDataMapFieldToElement(schemaName, schemaGuidString, key, data, dataStorage);
        }

        /// <summary>
        /// String-key variant: a storage created here gets a schema whose map is keyed by string,
        /// so it cannot later be read through the ElementId readers under the same GUID.
        /// </summary>
        public static bool WriteMapFieldToStorage(string schemaName, string schemaGuidString, string dataStorageName,
            string key, object data,
            Document document)
        {
            var dataStorage = GetOrCreateDataMapFieldStorage(schemaName, schemaGuidString, dataStorageName, key,
                data.GetType(),
                document);
            if (dataStorage == null) return false;

            return WriteDataMapFieldToElement(schemaName, schemaGuidString, key, data, dataStorage);
        }

        /// <summary>
        /// Replaces the whole string map in the named storage with data rather than merging with
        /// stored entries. A missing storage is created first with an empty map, so no data type is
        /// needed.
        /// </summary>
        public static bool WriteMapFieldToStorage(string schemaName, string schemaGuidString, string dataStorageName,
            IDictionary<string, string> data,
            Document document)
        {
            var dataStorage = GetOrCreateDataMapFieldStorage(schemaName, schemaGuidString, dataStorageName, document);
            if (dataStorage == null) return false;

            return WriteDataMapFieldToElement(schemaName, schemaGuidString, data, dataStorage);
        }

        /// <summary>
        /// Serializes data into the simple string field of the named storage. Lookup and creation
        /// happen before the SubTransaction opened below, and WriteStringFieldToElement starts a
        /// further nested SubTransaction inside it.
        /// </summary>
        public static bool WriteStringFieldToStorage(string schemaName, string schemaGuidString, string dataStorageName,
            object data, Document document)
        {
            var result = false;

            var dataStorage =
                GetOrCreateStringFieldStorage(schemaName, schemaGuidString, dataStorageName, data.GetType(), document);
            if (dataStorage == null) return false;

            using (var trans = new SubTransaction(document))
            {
                trans.Start();
                result = WriteStringFieldToElement(schemaName, schemaGuidString, data, dataStorage);
                trans.Commit();
            }

            return result;
        }


        /// <summary>
        ///     Writes the serialized data into the map field of the element with the given id.
        /// </summary>
        public static bool WriteMapFieldToElement(string schemaName, string schemaGuidString, ElementId key, object data,
            Document document)
        {
            // Writes onto the element whose id is the key, so the element stores its own data
            // under its own id.
            var result = false;

            var element = document.GetElement(key);

            // A full Transaction is opened here, unlike the storage helpers that use
            // SubTransactions, so this method must be called when no other transaction is running
            // on the document.
            using (var trans = new Transaction(element.Document, "Write"))
            {
                try
                {
                    trans.Start();



#region Get Or Create Schema

                    Entity entity = null;
                    // This overload takes the GUID before the key; it builds the schema when it is
                    // missing, seeding the element under key, and returns the element's entity or
                    // a fresh one.
                    if (CheckOrCreateSchema(ref entity, schemaName, schemaGuidString, key, element, data.GetType()))
                    {
#region Insert Or Replace Data

                        // Inserts or replaces only this key; other entries already in the
                        // element's map stay as they are.
                        WriteDataMapFieldToElement(element, key, entity, data);
                        result = true;

#endregion
                    }

#endregion

                    trans.Commit();
                }
                catch (Exception)
                {
                    // Any failure, including a serialization error, undoes the whole transaction
                    // and is reported as false instead of being rethrown.
                    trans.RollBack();
                    return false;
                }
            }

            return result;
        }

        /// <summary>
        /// Looks up the schema by GUID and builds it when missing, which also writes a default
        /// instance of dataType under key onto element. It then returns through entity either the
        /// element's valid entity or a new empty one. A malformed GUID string throws
        /// FormatException from the Guid constructor.
        /// </summary>
        private static bool CheckOrCreateSchema(ref Entity entity, string schemaName, string schemaGuidString, ElementId key,
            Element element, Type dataType)
        {
            try
            {
                var schema = Schema.Lookup(new Guid(schemaGuidString));

                if (schema == null)
                    schema = CreateDataMapFieldSchema(schemaName, schemaGuidString, key, element, dataType);
                if (schema == null) return false;

                entity = element.GetEntity(schema);
                if (!entity.IsValid())
                {
                    // The element carries no valid entity of this schema, so its slot is cleared
                    // and a new Entity is started; the caller then fills an empty map.
                    DeleteDataFromElement(element, schemaGuidString);
                    entity = new Entity(schema);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return true;
        }

        /// <summary>
        /// SubTransaction.Start runs even when the storage already exists, so an outer Transaction
        /// must be open for every call. It returns the first DataStorage with this name that
        /// carries a valid entity of the schema. Otherwise it returns a new storage whose map holds
        /// a single entry: key mapped to the XML of a new dataType instance.
        /// </summary>
        public static DataStorage GetOrCreateDataMapFieldStorage(string schemaName, string schemaGuid,
            string dataStorageName, ElementId key, Type dataType, Document document)
        {
            Element element = null;
            using (var trans = new SubTransaction(document))
            {
                trans.Start();
                //-Get exist
                element = GetDataStorage(schemaGuid, dataStorageName, document);
                if (element == null)
                {
                    element = DataStorage.Create(document);
                    // The name is what GetDataStorage later matches on, together with the presence
                    // of the schema's entity.
                    element.Name = dataStorageName;

                    // Registers the schema and seeds the entry; dataType needs a public
                    // parameterless constructor for Activator to create the seed value.
                    CreateDataMapFieldSchema(schemaName, schemaGuid, key, element, dataType);
                }

                trans.Commit();
            }

            return element as DataStorage;
        }

        /// <summary>
        /// String-key variant; the schema it builds maps string keys to strings.
        /// </summary>
        public static DataStorage GetOrCreateDataMapFieldStorage(string schemaName, string schemaGuid,
            string datastorageName, string key, Type dataType, Document document)
        {
            Element element = null;
            using (var trans = new SubTransaction(document))
            {
                trans.Start();
                //-Get exist
                element = GetDataStorage(schemaGuid, datastorageName, document);
                if (element == null)
                {
                    element = DataStorage.Create(document);
                    element.Name = datastorageName;

                    CreateDataMapFieldSchema(schemaName, schemaGuid, key, element, dataType);
                }

                trans.Commit();
            }

            return element as DataStorage;
        }

        /// <summary>
        /// Dictionary variant: a new storage receives the string-map schema with an empty map and
        /// no seeded entry.
        /// </summary>
        public static DataStorage GetOrCreateDataMapFieldStorage(string schemaName, string schemaGuid,
            string datastorageName, Document document)
        {
            Element element = null;
            using (var trans = new SubTransaction(document))
            {
                trans.Start();
                //-Get exist
                element = GetDataStorage(schemaGuid, datastorageName, document);
                if (element == null)
                {
                    element = DataStorage.Create(document);
                    element.Name = datastorageName;
                    CreateMapStringSchemaEntity(schemaName, schemaGuid, element);
                }

                trans.Commit();
            }

            return element as DataStorage;
        }

        /// <summary>
        /// This variant opens no SubTransaction of its own around DataStorage.Create, so a
        /// Transaction must already be open. The schema creation inside starts its own
        /// SubTransaction.
        /// </summary>
        public static DataStorage GetOrCreateStringFieldStorage(string schemaName, string schemaGuid,
            string dataStorageName, Type dataType, Document document)
        {
            Element element = null;

            element = GetDataStorage(schemaGuid, dataStorageName, document);

            if (element == null)
            {
                element = DataStorage.Create(document);
                element.Name = dataStorageName;

                // Seeds the string field with the XML of a default-constructed dataType instance.
                CreateStringSchemaEntity(schemaName, schemaGuid, element, dataType);
            }

            return element as DataStorage;
        }

        /// <summary>
        /// Looks the storage up without creating it; returns null when the schema is not found or
        /// no storage with that name carries its entity.
        /// </summary>
        public static DataStorage GetStringFieldStorage(string dataStorageName, string schemaGuid, Document document)
        {
            return GetDataStorage(schemaGuid, dataStorageName, document);
        }

        /// <summary>
        /// When create is true, a missing storage is built and seeded with a default T under key.
        /// The read below then deserializes that seed, so for a class T the caller gets a freshly
        /// constructed instance. When create is false, a missing storage yields default(T), which
        /// is null for reference types.
        /// </summary>
        public static T ReadDataFromDataMapFieldStorage_<T>(string schemaName, string schemaGuidString,
            string dataStorageName, ElementId key, Document document, bool create)
        {
            DataStorage dataStorage = null;
            if (create)
                dataStorage = GetOrCreateDataMapFieldStorage(schemaName, schemaGuidString, dataStorageName, key,
                    typeof(T), document);
            else
                dataStorage = GetDataStorage(schemaGuidString, dataStorageName, document);

            if (dataStorage == null) return default(T);

            return ReadDataMapFieldFromElement<T>(schemaGuidString, key, dataStorage);
        }

        /// <summary>
        /// String-key variant with the same create behaviour.
        /// </summary>
        public static T ReadDataFromDataMapFieldStorage_<T>(string schemaName, string schemaGuidString,
            string dataStorageName, string key, Document document, bool create)
        {
            DataStorage dataStorage = null;
            if (create)
                dataStorage = GetOrCreateDataMapFieldStorage(schemaName, schemaGuidString, dataStorageName, key,
                    typeof(T),
                    document);
            else
                dataStorage = GetDataStorage(schemaGuidString, dataStorageName, document);

            if (dataStorage == null) return default(T);

            return ReadDataMapFieldFromElement<T>(schemaGuidString, key, dataStorage);
        }

        /// <summary>
        /// Returns the full string map, or an empty dictionary when the storage is missing. When
        /// create is true, a missing storage is created holding an empty map and read back as
        /// empty.
        /// </summary>
        public static IDictionary<string, string> ReadDataDictionary_(string schemaName, string schemaGuidString,
            string dataStorageName,
            Document document, bool create)
        {
            var dataStorage = create
                ? GetOrCreateDataMapFieldStorage(schemaName, schemaGuidString, dataStorageName, document)
                : GetDataStorage(schemaGuidString, dataStorageName, document);
            if (dataStorage == null) return new Dictionary<string, string>();

            // Delegates to the two-argument overload, which reads the entity directly from the
            // storage element.
            return ReadDataDictionary_(schemaGuidString, dataStorage);
        }


        /// <summary>
        /// Behaves like the string-key ReadDataFromDataMapFieldStorage_&lt;T&gt;: it finds or
        /// creates the storage, then deserializes the entry stored under key.
        /// </summary>
        public static T ReadDataFromDataMapStringStorage_<T>(string schemaName, string schemaGuidString,
            string datastorageName,
            string key, Document document, bool create)
        {
            DataStorage dataStorage = null;
            if (create)
                dataStorage = GetOrCreateDataMapFieldStorage(schemaName, schemaGuidString, datastorageName, key,
                    typeof(T),
                    document);
            else
                dataStorage = GetDataStorage(schemaGuidString, datastorageName, document);

            if (dataStorage == null) return default(T);

            return ReadDataMapFieldFromElement<T>(schemaGuidString, key, dataStorage);
        }

        /// <summary>
        /// Only looks the storage up. A missing storage gives null, while a found storage without
        /// the schema or entity gives an empty dictionary, so callers must handle both.
        /// </summary>
        public static IDictionary<ElementId, string> ReadDataFromDataMapFieldStorage_(string schemaGuidString,
            string dataStorageName, Document document, bool readOnly)
        {
            var dataStorage = GetDataStorage(schemaGuidString, dataStorageName, document);

            if (dataStorage == null) return null;

            return ReadDataMapFieldFromElement(schemaGuidString, dataStorage);
        }

        /// <summary>
        /// A missing storage gives an empty dictionary here, not null.
        /// </summary>
        public static IDictionary<string, string> ReadDataFromDataMapStringStorage_(string schemaName,
            string schemaGuidString,
            string dataStorageName, Document document, bool readOnly)
        {
            var dataStorage = GetDataStorage(schemaGuidString, dataStorageName, document);

            if (dataStorage == null) return new Dictionary<string, string>();

            return ReadDataMapStringFromElement(schemaGuidString, dataStorage);
        }

        /// <summary>
        /// Returns the ElementId map stored on element, or an empty dictionary when the element,
        /// schema or entity is missing.
        /// </summary>
        public static IDictionary<ElementId, string> ReadDataMapFieldFromElement(string schemaGuidString,
            Element element)
        {
            IDictionary<ElementId, string> data = new Dictionary<ElementId, string>();

            // The loop body runs at most once and works as a null check on element; each path
            // leaves through return or break.
            while (element != null)
            {
                //-variable
                var schema = Schema.Lookup(new Guid(schemaGuidString));
                if (schema == null) return data;
                var entity = element.GetEntity(schema);
                if (entity.IsValid()) return entity.Get<IDictionary<ElementId, string>>(DataFieldName);

                break;
            }

            return data;
        }

        /// <summary>
        /// String-keyed counterpart of the method above; the schema must have been built with
        /// string keys.
        /// </summary>
        public static IDictionary<string, string> ReadDataMapStringFromElement(string schemaGuidString,
                Element element)
        {
            IDictionary<string, string> data = new Dictionary<string, string>();

            while (element != null)
            {
                //-variable
                var schema = Schema.Lookup(new Guid(schemaGuidString));
                if (schema == null) return data;
                var entity = element.GetEntity(schema);
                if (entity.IsValid()) return entity.Get<IDictionary<string, string>>(DataFieldName);

                break;
            }

            return data;
        }

        /// <summary>
        /// When readOnly is true, a missing storage is created and seeded with a default T. When it
        /// is false, the storage is only looked up, and default(T) comes back if it is absent.
        /// </summary>
        public static T ReadDataFromStringFieldStorage_<T>(string schemaName, string schemaGuidString,
            string dataStorageName, Document document,
            bool readOnly)
        {
            DataStorage dataStorage = null;
            if (readOnly)
                dataStorage =
                    GetOrCreateStringFieldStorage(schemaName, schemaGuidString, dataStorageName, typeof(T), document);
            else
                dataStorage = GetDataStorage(schemaGuidString, dataStorageName, document);

            if (dataStorage == null) return default(T);

            return ReadStringFieldFromElement<T>(schemaGuidString, dataStorage);
        }

        /// <summary>
        /// Reads the string field straight from any element; a null element gives default(T).
        /// </summary>
        public static T ReadDataFromStringFieldElement_<T>(string schemaGuidString, Element element)
        {
            if (element == null) return default(T);

            //-read from element
            return ReadStringFieldFromElement<T>(schemaGuidString, element);
        }

        /// <summary>
        /// Deserializes the value stored under key in element's ElementId map; a missing schema,
        /// entity or key gives default(T). XmlSerializer reports malformed XML, or XML whose root
        /// does not match T, as InvalidOperationException. That case is turned into default(T),
        /// while any other exception propagates.
        /// </summary>
        public static T ReadMapFieldFromElement<T>(string schemaGuidString, Element element, ElementId key)
        {
            while (element != null)
            {
                //+variable
                var schema = Schema.Lookup(new Guid(schemaGuidString));
                if (schema == null)
                    return default(T);

                var entity = element.GetEntity(schema);
                if (!entity.IsValid())
                    return default(T);

                string data = null;
                var mapData = entity.Get<IDictionary<ElementId, string>>(DataFieldName);
                // The ContainsKey guard makes an absent key return default(T) instead of throwing
                // KeyNotFoundException.
                if (mapData.ContainsKey(key))
                    data = mapData[key];

                if (data == null)
                    return default(T);

                //+deserialize
                var xmlSerializer = new XmlSerializer(typeof(T));
                using (var stringReader = new StringReader(data))
                {
                    var result = default(T);

                    try
                    {
                        result = (T)xmlSerializer.Deserialize(stringReader);
                        return result;
                    }
                    catch (InvalidOperationException)
                    {
                        // result is still default(T) here, because the cast never ran; for
                        // example, an int T yields 0.
                        return result;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// Same steps as ReadMapFieldFromElement&lt;T&gt;, with the key passed before the element.
        /// </summary>
        public static T ReadDataMapFieldFromElement<T>(string schemaGuidString, ElementId key,
            Element element)
        {
            while (element != null)
            {
                //+variable
                var schema = Schema.Lookup(new Guid(schemaGuidString));
                if (schema == null)
                    return default(T);

                var entity = element.GetEntity(schema);
                if (!entity.IsValid())
                    return default(T);

                string data = null;
                var mapData = entity.Get<IDictionary<ElementId, string>>(DataFieldName);
                if (mapData.ContainsKey(key))
                    data = mapData[key];

                if (data == null)
                    return default(T);

                //+deserialize
                var xmlSerializer = new XmlSerializer(typeof(T));
                using (var stringReader = new StringReader(data))
                {
                    var result = default(T);

                    try
                    {
                        result = (T)xmlSerializer.Deserialize(stringReader);
                        return result;
                    }
                    catch (InvalidOperationException)
                    {
                        return result;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// String-key variant: Get asks for IDictionary&lt;string, string&gt;, so the schema must
        /// hold a string-keyed map.
        /// </summary>
        public static T ReadDataMapFieldFromElement<T>(string schemaGuidString, string key,
            Element element)
        {
            while (element != null)
            {
                //+variable
                var schema = Schema.Lookup(new Guid(schemaGuidString));
                if (schema == null)
                    return default(T);

                var entity = element.GetEntity(schema);
                if (!entity.IsValid())
                    return default(T);

                string data = null;
                var mapData = entity.Get<IDictionary<string, string>>(DataFieldName);
                if (mapData.ContainsKey(key))
                    data = mapData[key];

                if (data == null)
                    return default(T);

                //+deserialize
                var xmlSerializer = new XmlSerializer(typeof(T));
                using (var stringReader = new StringReader(data))
                {
                    var result = default(T);

                    try
                    {
                        result = (T)xmlSerializer.Deserialize(stringReader);
                        return result;
                    }
                    catch (InvalidOperationException)
                    {
                        return result;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// Returns the whole string map, or an empty dictionary when the element, schema, entity or
        /// map is missing; the loop runs at most once.
        /// </summary>
        public static IDictionary<string, string> ReadDataDictionary_(string schemaGuidString, Element element)
        {
            IDictionary<string, string> data = new Dictionary<string, string>();

            while (element != null)
            {
                //-variable
                var schema = Schema.Lookup(new Guid(schemaGuidString));
                if (schema == null) return data;
                var entity = element.GetEntity(schema);
                if (!entity.IsValid()) return data;

                var mapData = entity.Get<IDictionary<string, string>>(DataFieldName);
                if (mapData == null) return data;

                return mapData;
            }

            return data;
        }

        /// <summary>
        /// Reads the simple string field and deserializes it into T; a missing schema or entity, or
        /// a null string, gives default(T).
        /// </summary>
        public static T ReadStringFieldFromElement<T>(string schemaGuidString, Element element)
        {
            while (element != null)
            {
                //+variable
                var schema = Schema.Lookup(new Guid(schemaGuidString));
                if (schema == null)
                    return default(T);

                var entity = element.GetEntity(schema);
                if (!entity.IsValid())
                    return default(T);

                var data = entity.Get<string>(DataFieldName);
                if (data == null)
                    return default(T);

                //+deserialize
                var xmlSerializer = new XmlSerializer(typeof(T));
                using (var stringReader = new StringReader(data))
                {
                    var result = default(T);

                    try
                    {
                        result = (T)xmlSerializer.Deserialize(stringReader);
                        return result;
                    }
                    catch (InvalidOperationException)
                    {
                        // Deserialization failures reported by XmlSerializer fall back to
                        // default(T) rather than reaching the caller.
                        return result;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// Returns an empty SortedDictionary for a missing storage, schema or entity, and otherwise
        /// the stored ElementId map. It creates nothing and opens no transaction.
        /// </summary>
        public static IDictionary<ElementId, string> GetDataMapFieldFromElement(Document document,
            string dataStorageName, string schemaGuidString)
        {
            var dataStorage = GetDataStorage(schemaGuidString, dataStorageName, document);
            if (dataStorage == null) return new SortedDictionary<ElementId, string>();

            var schema = Schema.Lookup(new Guid(schemaGuidString));
            if (schema == null) return new SortedDictionary<ElementId, string>();

            var entityCur = dataStorage.GetEntity(schema);
            if (!entityCur.IsValid()) return new SortedDictionary<ElementId, string>();

            return entityCur.Get<IDictionary<ElementId, string>>(DataFieldName);
        }

        /// <summary>
        /// Moves the value under keyOld to keyNew in the named storage's string map and does
        /// nothing when any part, including keyOld, is missing. An existing keyNew is overwritten:
        /// renaming A to B in {A:x, B:y} leaves {B:x}. An open Transaction is needed for the
        /// SubTransaction below.
        /// </summary>
        public static void RenameDataMapFieldKey(Document document, string schemaGuidString, string dataStorageName,
            string keyOld,
            string keyNew)
        {
            var dataStorage = GetDataStorage(schemaGuidString, dataStorageName, document);
            if (dataStorage == null) return;

            var schema = Schema.Lookup(new Guid(schemaGuidString));
            if (schema == null) return;

            var entityCur = dataStorage.GetEntity(schema);
            if (!entityCur.IsValid()) return;

            var preData = entityCur.Get<IDictionary<string, string>>(DataFieldName);
            var value = string.Empty;
            if (preData.ContainsKey(keyOld)) value = preData[keyOld];
            else return;

            // Removing before assigning keeps the case keyOld equal to keyNew working: the entry
            // is removed and then re-added with the same value.
            preData.Remove(keyOld);
            preData[keyNew] = value;

            using (var trans = new SubTransaction(document))
            {
                trans.Start();

                // Set and SetEntity write the edited map back onto the storage element within the
                // SubTransaction.
                entityCur.Set(DataFieldName, preData);
                dataStorage.SetEntity(entityCur);

                trans.Commit();
            }
        }

        /// <summary>
        /// Returns false when the storage, schema, entity or key is missing; returns true after the
        /// shortened map has been written back.
        /// </summary>
        public static bool DeleteDataMapFieldKey(Document document, string schemaGuidString, string dataStorageName,
            string key)
        {
            var dataStorage = GetDataStorage(schemaGuidString, dataStorageName, document);
            if (dataStorage == null) return false;

            var schema = Schema.Lookup(new Guid(schemaGuidString));
            if (schema == null) return false;

            var entityCur = dataStorage.GetEntity(schema);
            if (!entityCur.IsValid()) return false;

            var preData = entityCur.Get<IDictionary<string, string>>(DataFieldName);

            if (preData.ContainsKey(key))
            {
                if (!preData.Remove(key)) return false;
            }
            else
                return false;

            using (var trans = new SubTransaction(document))
            {
                trans.Start();

                entityCur.Set(DataFieldName, preData);
                dataStorage.SetEntity(entityCur);

                trans.Commit();
            }

            return true;
        }

        /// <summary>
        /// Writes onto any element inside its own SubTransaction, so an outer Transaction must be
        /// open. On failure the SubTransaction is rolled back and the exception is rethrown,
        /// whereas WriteMapFieldToElement returns false instead.
        /// </summary>
        public static bool WriteDataMapFieldToElement(string schemaName, string schemaGuidString, ElementId key,
            object data,
            Element element)
        {
            var result = false;
            if (element == null) return false;

            // The using declaration disposes the SubTransaction when the method returns, after
            // Commit or RollBack has run.
            using var trans = new SubTransaction(element.Document);
            trans.Start();

            try
            {
                Entity entity = null;
                // Uses the overload that takes the key before the GUID; a missing schema is built
                // and seeded under this same key before the real value overwrites it.
                if (CheckOrCreateSchema(ref entity, schemaName, key, schemaGuidString, element, data.GetType()))
                {
                    WriteDataMapFieldToElement(element, key, entity, data);
                    result = true;
                }

                trans.Commit();
            }
            catch (Exception)
            {
                trans.RollBack();
                throw;
            }

            return result;
        }

        /// <summary>
        /// String-key variant; the schema it builds or finds must hold a string-keyed map.
        /// </summary>
        public static bool WriteDataMapFieldToElement(string schemaName, string schemaGuidString, string key,
            object data,
            Element element)
        {
            var result = false;
            if (element == null) return false;

            using var trans = new SubTransaction(element.Document);
            trans.Start();

            try
            {
                Entity entity = null;
                if (CheckOrCreateSchema(ref entity, schemaName, key, schemaGuidString, element, data.GetType()))
                {
                    WriteDataMapFieldToElement(element, key, entity, data);
                    result = true;
                }

                trans.Commit();
            }
            catch (Exception)
            {
                trans.RollBack();
                throw;
            }

            return result;
        }

        /// <summary>
        /// Replaces the field with data as a whole, so any key absent from data is dropped; a
        /// missing schema is created with an empty map first.
        /// </summary>
        public static bool WriteDataMapFieldToElement(string schemaName, string schemaGuidString,
            IDictionary<string, string> data, Element element)
        {
            var result = false;
            if (element == null) return false;

            using var trans = new SubTransaction(element.Document);
            trans.Start();

            try
            {
                Entity entity = null;
                if (CheckOrCreateSchema(ref entity, schemaName, schemaGuidString, element))
                {
                    entity.Set(DataFieldName, data);
                    element.SetEntity(entity);
                    result = true;
                }

                trans.Commit();
            }
            catch (Exception)
            {
                trans.RollBack();
                throw;
            }

            return result;
        }

        /// <summary>
        /// Simple-field variant: it replaces the stored XML string with the serialization of data
        /// inside a SubTransaction, and rethrows on failure.
        /// </summary>
        public static bool WriteStringFieldToElement(string schemaName, string schemaGuidString, object data,
            Element element)
        {
            var result = false;

            if (element == null) return false;
            using (var trans = new SubTransaction(element.Document))
            {
                trans.Start();

                try
                {
                    Entity entity = null;
                    if (CheckOrCreateStringSchemaEntity(ref entity, schemaName, schemaGuidString, element, data.GetType()))
                    {
                        WriteDataFieldToElement(element, entity, data);
                        result = true;

                    }

                    trans.Commit();
                }
                catch (Exception)
                {
                    trans.RollBack();
                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the schema's entity from element; returns false when the element is null or the
        /// schema is not found, and otherwise returns DeleteEntity's result.
        /// </summary>
        public static bool DeleteDataFromElement(Element element, string strGuidSchema)
        {
            var result = false;

            while (element != null)
            {
                //-get schema
                Schema schema = Schema.Lookup(new Guid(strGuidSchema));
                if (schema == null) break;

                result = element.DeleteEntity(schema);
                break;
            }

            return result;
        }

        /// <summary>
        /// Scans every DataStorage in the document; a storage matches only if it carries a valid
        /// entity of the schema and its Name equals dataStorageName. The first match in collector
        /// order wins. For two storages named Cfg where only the second has the entity, the second
        /// is returned. When Schema.Lookup finds nothing, no scan happens and null is returned.
        /// </summary>
        public static DataStorage GetDataStorage(string schemaGuid, string dataStorageName, Document document)
        {
            Element element = null;

            // The outer loop runs once; its breaks act as early exits to the single return.
            while (true)
            {
                var schema = Schema.Lookup(new Guid(schemaGuid));
                if (schema == null) break;

                Entity entity = null;

                var filter = new ElementClassFilter(typeof(DataStorage));
                var it = new FilteredElementCollector(document)
                    .WherePasses(filter)
                    .GetElementIterator();

                while (it.MoveNext())
                {
                    var current = (DataStorage)it.Current;
                    entity = current.GetEntity(schema);
                    // Storages without this schema's entity are skipped even when their name
                    // matches.
                    if (entity == null || !entity.IsValid()) continue;
                    if (current.Name != dataStorageName) continue;

                    element = current;
                    break;
                }

                break;
            }

            return element as DataStorage;

        }

        /// <summary>
        /// Builds and registers the schema under schemaGuid with public read and write access and
        /// an ElementId-to-string map field. It then stores on element an entity whose map has one
        /// entry: key mapped to the XML of a new dataType instance. Failures roll back the
        /// SubTransaction and rethrow, so the Commit below is reached only on success.
        /// </summary>
        private static Schema CreateDataMapFieldSchema(string schemaName, string schemaGuid, ElementId key,
            Element element, Type dataType)
        {
            Schema schema = null;
            using (var trans = new SubTransaction(element.Document))
            {
                trans.Start();

                try
                {
                    //-schema
                    var schemaBuilder = new SchemaBuilder(new Guid(schemaGuid));
                    schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
                    schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
                    // The key type fixed here is ElementId; every reader of this schema must
                    // request IDictionary<ElementId, string>.
                    schemaBuilder.AddMapField(DataFieldName, typeof(ElementId), typeof(string))
                        .SetDocumentation("Constitute event's data");
                    schemaBuilder.SetSchemaName(schemaName);
                    schema = schemaBuilder.Finish();

                    //-create empty data
                    var entity = new Entity(schema);
                    // Activator needs a public parameterless constructor on dataType; the seed
                    // value is whatever that constructor produces.
                    var data = Activator.CreateInstance(dataType);

                    WriteDataMapFieldToElement(element, key, entity, data);
                }
                catch (Exception)
                {
                    trans.RollBack();
                    throw;
                }

                trans.Commit();
            }

            return schema;
        }

        /// <summary>
        /// Same steps as the ElementId version, except that the map is keyed by string.
        /// </summary>
        private static Schema CreateDataMapFieldSchema(string schemaName, string schemaGuid, string key,
            Element element, Type dataType)
        {
            Schema schema = null;
            using (var trans = new SubTransaction(element.Document))
            {
                trans.Start();

                try
                {
                    //-schema
                    var schemaBuilder = new SchemaBuilder(new Guid(schemaGuid));
                    schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
                    schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
                    schemaBuilder.AddMapField(DataFieldName, typeof(string), typeof(string))
                        .SetDocumentation("Constitute event's data");
                    schemaBuilder.SetSchemaName(schemaName);
                    schema = schemaBuilder.Finish();

                    //-create empty data
                    var entity = new Entity(schema);
                    var data = Activator.CreateInstance(dataType);

                    WriteDataMapFieldToElement(element, key, entity, data);
                }
                catch (Exception)
                {
                    trans.RollBack();
                    throw;
                }

                trans.Commit();
            }

            return schema;
        }

        /// <summary>
        /// Registers the string-map schema and stores an empty map on element, so later reads get
        /// an empty dictionary rather than a missing entity.
        /// </summary>
        private static Schema CreateMapStringSchemaEntity(string schemaName, string schemaGuid, Element element)
        {
            Schema schema = null;
            using (var trans = new SubTransaction(element.Document))
            {
                trans.Start();

                try
                {
                    //-schema
                    var schemaBuilder = new SchemaBuilder(new Guid(schemaGuid));
                    schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
                    schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
                    schemaBuilder.AddMapField(DataFieldName, typeof(string), typeof(string))
                        .SetDocumentation("Constitute event's data");
                    schemaBuilder.SetSchemaName(schemaName);
                    schema = schemaBuilder.Finish();

                    //-create empty data
                    var entity = new Entity(schema);

                    // The explicit empty dictionary gives the field a defined value before the
                    // entity is attached to element.
                    entity.Set<IDictionary<string, string>>(DataFieldName, new Dictionary<string,string>());

                    element.SetEntity(entity);
                }
                catch (Exception)
                {
                    trans.RollBack();
                    throw;
                }

                trans.Commit();
            }

            return schema;
        }

        /// <summary>
        /// Registers a schema with a single string field and seeds it with the XML of a
        /// default-constructed dataType.
        /// </summary>
        private static Schema CreateStringSchemaEntity(string schemaName, string schemaGuid, Element element,
            Type dataType)
        {
            Schema schema = null;
            using (var trans = new SubTransaction(element.Document))
            {
                trans.Start();

                try
                {
                    //-schema
                    var schemaBuilder = new SchemaBuilder(new Guid(schemaGuid));
                    schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
                    schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
                    schemaBuilder.AddSimpleField(DataFieldName, typeof(string))
                        .SetDocumentation("Constitute event's data");
                    schemaBuilder.SetSchemaName(schemaName);
                    schema = schemaBuilder.Finish();

                    //-create empty data
                    var entity = new Entity(schema);
                    var data = Activator.CreateInstance(dataType);

                    WriteDataFieldToElement(element, entity, data);
                }
                catch (Exception)
                {
                    trans.RollBack();
                    throw;
                }

                trans.Commit();
            }

            return schema;
        }


        /// <summary>
        /// Serializes data using its runtime type, reads the entity's current ElementId map,
        /// inserts or overwrites key, then puts the map back into the entity and the entity onto
        /// element. Other keys are kept. No transaction is opened here; callers provide one.
        /// </summary>
        private static void WriteDataMapFieldToElement(Element element, ElementId key, Entity entity, object data)
        {
            //-serialize
            var xmlSerializer = new XmlSerializer(data.GetType());
            using (var stringWriter = new StringWriter())
            {
                xmlSerializer.Serialize(stringWriter, data);

                //-get data
                var curData = entity.Get<IDictionary<ElementId, string>>(DataFieldName);

                //-insert or replace
                if (curData.ContainsKey(key))
                    curData[key] = stringWriter.ToString();
                else
                    curData.Add(key, stringWriter.ToString());

                //-write data
                entity.Set(DataFieldName, curData);

                // SetEntity is the step that stores the updated entity on the element; the edits
                // above only change the entity object.
                element.SetEntity(entity);
            }
        }

        /// <summary>
        /// String-key variant of the insert-or-replace above; the entity's schema must hold a
        /// string-keyed map.
        /// </summary>
        private static void WriteDataMapFieldToElement(Element element, string key, Entity entity, object data)
        {
            //-serialize
            var xmlSerializer = new XmlSerializer(data.GetType());
            using (var stringWriter = new StringWriter())
            {
                xmlSerializer.Serialize(stringWriter, data);

                //-get data
                var curData = entity.Get<IDictionary<string, string>>(DataFieldName);

                //-insert or replace
                if (curData.ContainsKey(key))
                    curData[key] = stringWriter.ToString();
                else
                    curData.Add(key, stringWriter.ToString());

                //-write data
                entity.Set(DataFieldName, curData);

                element.SetEntity(entity);
            }
        }


        /// <summary>
        /// Stores data as the full field value without serializing it; the entity's field must be a
        /// string-to-string map.
        /// </summary>
        private static void WriteDataFieldToElement(Element element, Entity entity, IDictionary<string, string> data)
        {
            entity.Set(DataFieldName, data);

            //-write entity to element
            element.SetEntity(entity);
        }

        /// <summary>
        /// Serializes dataWrite into one XML string and sets it as the simple field; the entity's
        /// schema must hold a string field, not a map.
        /// </summary>
        private static void WriteDataFieldToElement(Element element, Entity entity, object dataWrite)
        {
            //-serialize
            var xmlSerializer = new XmlSerializer(dataWrite.GetType());
            using (var stringWriter = new StringWriter())
            {
                xmlSerializer.Serialize(stringWriter, dataWrite);

                //-write data
                entity.Set(DataFieldName, stringWriter.ToString());

                //-write entity to element
                element.SetEntity(entity);
            }
        }

        /// <summary>
        /// Overload used by the ElementId WriteDataMapFieldToElement. It matches the one near the
        /// top except that the key comes before the GUID, and it likewise builds and seeds a
        /// missing schema.
        /// </summary>
        private static bool CheckOrCreateSchema(ref Entity entity, string schemaName, ElementId key,
            string schemaGuidString, Element element,
            Type dataType)
        {
            try
            {
                var schema = Schema.Lookup(new Guid(schemaGuidString));

                //-check
                if (schema == null)
                    schema = CreateDataMapFieldSchema(schemaName, schemaGuidString, key, element, dataType);
                if (schema == null) return false;

                entity = element.GetEntity(schema);
                if (!entity.IsValid())
                {
                    DeleteDataFromElement(element, schemaGuidString);
                    entity = new Entity(schema);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return true;
        }

        /// <summary>
        /// String-key overload; a missing schema is built with a string-keyed map and seeded under
        /// key.
        /// </summary>
        private static bool CheckOrCreateSchema(ref Entity entity, string schemaName, string key,
            string schemaGuidString, Element element,
            Type dataType)
        {
            try
            {
                var schema = Schema.Lookup(new Guid(schemaGuidString));

                // Check if the schema exists, create if not
                if (schema == null)
                    schema = CreateDataMapFieldSchema(schemaName, schemaGuidString, key, element, dataType);
                if (schema == null) return false;

                entity = element.GetEntity(schema);
                if (!entity.IsValid())
                {
                    DeleteDataFromElement(element, schemaGuidString);
                    entity = new Entity(schema);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return true;
        }

        /// <summary>
        /// Dictionary overload; a missing schema is built with an empty string map and no seeded
        /// entry.
        /// </summary>
        private static bool CheckOrCreateSchema(ref Entity entity, string schemaName, string schemaGuidString, Element element)
        {
            try
            {
                var schema = Schema.Lookup(new Guid(schemaGuidString));

                // Check if the schema exists, create if not
                if (schema == null)
                    schema = CreateMapStringSchemaEntity(schemaName, schemaGuidString, element);
                if (schema == null) return false;

                entity = element.GetEntity(schema);
                if (!entity.IsValid())
                {
                    DeleteDataFromElement(element, schemaGuidString);
                    entity = new Entity(schema);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return true;
        }

        /// <summary>
        /// Simple-field overload; it has no try block, so exceptions from lookup or creation go
        /// straight to the caller.
        /// </summary>
        private static bool CheckOrCreateStringSchemaEntity(ref Entity entity, string schemaName, string schemaGuidString, Element element, Type dataType)
        {
            Schema schema = Schema.Lookup(new Guid(schemaGuidString));

            //-check
            if (schema == null)
                schema = CreateStringSchemaEntity(schemaName, schemaGuidString, element, dataType);
            if (schema == null) return false;

            entity = element.GetEntity(schema);
            if (!entity.IsValid())
            {
                DeleteDataFromElement( element, schemaGuidString);
                entity = new Entity(schema);
            }

            return true;
        }

        /// <summary>
        /// Does not build a schema: it returns false when the GUID is not found, and otherwise
        /// returns through entity the element's valid entity or a new empty one.
        /// </summary>
        private static bool CheckOrResetEntity(ref Entity entity, string schemaGuidString, Element element)
        {
            try
            {
                var schema = Schema.Lookup(new Guid(schemaGuidString));
                if (schema == null) return false;

                entity = element.GetEntity(schema);
                if (!entity.IsValid())
                {
                    DeleteDataFromElement(element, schemaGuidString);
                    entity = new Entity(schema);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return true;
        }

    }
}
