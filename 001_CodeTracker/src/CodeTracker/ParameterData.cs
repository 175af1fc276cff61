using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CodeTracker
{
    /// <summary>
    /// Points at one Revit parameter chosen in the settings: a shared parameter by its Guid string,
    /// a built-in parameter by its number, or one of the names _Auto, _None, _SubDivision without a key.
    /// </summary>
    public class ParameterData
    {
        public string Name { get; set; }

        public string ParameterKey { get; set; }

        public bool Instance { get; set; }

        [XmlIgnore]
        public ForgeTypeId ParameterType { get; set; }

        public List<int> Categories { get; set; } = new List<int>();

        /// <summary>No parameter is chosen.</summary>
        public bool NotSet => string.IsNullOrEmpty(ParameterKey);

        public override string ToString()
        {
            return Name;
        }
    }
}
