using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
namespace CodeTracker
{
    /// <summary>
    /// Stores string values on Revit elements through extensible storage, using one schema with six
    /// string fields under a fixed GUID.
    /// </summary>
    public class LocalStorageEx{
        internal readonly string internalLabel="CodeTrackerVersion";
        /// <summary>
        /// This field records the owning element's UniqueId. Set writes it on every call, and Get
        /// rejects any entity whose stored id differs.
        /// </summary>
        public const string fieldNameElemId = "ElemId";
        public const string fldNameRefPriSysNo1 = "SysNo1";
        public const string fldNameRefPriSysNo2 = "SysNo2";
        public const string fldNameRefCompOccNo = "CompOcc";
        public const string fldNameRefCompTypeNo1 = "CompNo1";
        public const string fldNameRefCompTypeNo2 = "CompNo2";
        /// <summary>
        /// Schema.Lookup finds the schema by this fixed GUID. getSchema builds a schema with the
        /// same id only when that lookup fails.
        /// </summary>
        private static Guid schemaId = new Guid("D2004C47-FA4B-4796-B155-098B32ED83C5");
        /// <summary>
        /// Every getSchema call reassigns this cache. Set and Get call GetField on it, so getEntity
        /// must run first.
        /// </summary>
        private Schema schema;


        private Schema Schema { get => schema; set => schema = value; }

        public void Set(Element element, string fieldName, string value)
        {
            // A SubTransaction needs a Transaction already open on the document, so callers must
            // start one before calling Set.
            using (SubTransaction subT = new SubTransaction(element.Document))
            {
                subT.Start();
                // Passing true makes getSchema build the schema when none is registered, so Set
                // also works on a fresh document.
                Entity entity = getEntity(element, true);
                Field field = Schema.GetField(fieldName);
                entity.Set(field, value);
                Field fieldElemID = Schema.GetField(fieldNameElemId);
                // Stamping the UniqueId lets Get detect an entity that does not belong to this
                // element.
                entity.Set(fieldElemID, element.UniqueId);
                element.SetEntity(entity);
                subT.Commit();

            }



        }
        public bool Get(Element element, string fieldName, out string value)
        {
            value = string.Empty;
            if (element == null)
            {
                return false;
            }
            if (!element.IsValidObject)
            {
                return false;
            }
            // Passing false creates no schema. If none is registered, getEntity returns null and
            // Get reports false.
            Entity entity = getEntity(element, false);
            if (entity == null)
            {
                return false;
            }
            Field fieldElemId = Schema.GetField(fieldNameElemId);
            if (fieldElemId == null)
            {
                return false;
            }
            string id = entity.Get<string>(fieldElemId);
            if (element.UniqueId != id)
            {
                return false;
            }
            Field field = Schema.GetField(fieldName);
            // Any exception while reading is swallowed and leaves value empty, so the method
            // returns false.
            try
            {

                value = entity.Get<string>(field);
            }
            catch (Exception ex)
            {

            }

            // A stored empty string is reported the same way as a missing value.
            return !string.IsNullOrEmpty(value);

        }
        /// <summary>
        /// returns the element's valid entity, or a new one when createNew is set
        /// </summary>
        /// <param name="element"></param>
        /// <param name="createNew"></param>
        /// <returns></returns>
        private Entity getEntity(Element element, bool createNew)
        {
            Schema schemaEx = getSchema(createNew);
            // This reads the property that getSchema has just set. Null means no schema is
            // registered and none was built.
            if (Schema != null)
            {
                Entity entity = element.GetEntity(Schema);
                if (entity != null)
                {
                    if (entity.IsValid())
                    {
                        return entity;
                    }
                }
            }
            // An existing entity that is not valid is not reused; a blank entity is returned in
            // its place, so its old fields are lost.
            if (createNew)
            {
                return new Entity(Schema);
            }
            return null;
        }

        private Schema getSchema(bool newInstance)
        {
            // Lookup runs on every call and overwrites the cached Schema, even with null.
            Schema = Schema.Lookup(schemaId);
            if (Schema != null)
            {
                return Schema;
            }
            if (newInstance)
            {
                SchemaBuilder newSchema = new SchemaBuilder(schemaId);
                // Every field is a string, which matches the Entity.Get<string> reads in Get and
                // the string values written by Set.
                newSchema.SetSchemaName("CodeTracker_V2");
                newSchema.AddSimpleField(fieldNameElemId, typeof(string));
                newSchema.AddSimpleField(fldNameRefPriSysNo1, typeof(string));
                newSchema.AddSimpleField(fldNameRefPriSysNo2, typeof(string));
                newSchema.AddSimpleField(fldNameRefCompOccNo, typeof(string));
                newSchema.AddSimpleField(fldNameRefCompTypeNo1, typeof(string));
                newSchema.AddSimpleField(fldNameRefCompTypeNo2, typeof(string));
                Schema = newSchema.Finish();
                return Schema;
            }
            return null;
        }





    }

}
