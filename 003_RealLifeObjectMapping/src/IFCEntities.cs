/*
 * Holds one shared, initially empty list of schema entities.
 */
using System.Collections.Generic;

namespace RealLifeObjectMapping
{
    public partial class IFCEntities
    {
        /// <summary>
        /// Static and public, so every caller reads and changes the same list.
        /// </summary>
        public static List<IFCSchemaEntity> IFCSchema = new List<IFCSchemaEntity>();
    }
}
