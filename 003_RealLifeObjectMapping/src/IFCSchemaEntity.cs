namespace RealLifeObjectMapping
{
    /// <summary>
    /// An IFC entity (Code) of a schema domain, or an entity with its predefined type
    /// </summary>
    public class IFCSchemaEntity
    {
        public string Domain { get; set; }
        public string Code { get; set; }
        public string PredefinedType { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public string Version { get; set; }
        public string DataTag { get; set; }

        public IFCSchemaEntity()
        { }

        public IFCSchemaEntity(string entity, string predefinedType)
        {
            Code = entity;
            PredefinedType = predefinedType;
        }
    }
}
