/*
 * Part of a class holding one static, shared list of IFCSchemaEntity objects.
 */
using System.Collections.Generic;

namespace RealLifeObjectMapping
{
    public partial class RevitIFCEntities
    {
        /// <summary>
        /// Static, so shared by every instance; null until assigned.
        /// </summary>
        public static List<IFCSchemaEntity> IFCSchema;
        public RevitIFCEntities()
        {
        }
    }
}
