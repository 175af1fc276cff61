using Autodesk.Revit.DB;
using System.Xml.Serialization;

namespace CodeTracker
{
    /// <summary>
    /// A zone or target parameter: ParameterKey is a BuiltInParameter value (negative), a ParameterElement id, or -1 for none.
    /// </summary>
    public class ParameterItem
    {
        public ParameterItem()
        {
        }

        public ParameterItem(int parameterKey, string name)
        {
            ParameterKey = parameterKey;
            Name = name;
        }

        public int ParameterKey { get; set; }

        public string Name { get; set; }

        [XmlIgnore]
        public object Value { get; set; }

        [XmlIgnore]
        public StorageType StorageType { get; set; }

        /// <summary>The item itself, the value member of the grid's combo column.</summary>
        [XmlIgnore]
        public ParameterItem Self => this;

        public override bool Equals(object obj)
        {
            return obj is ParameterItem other && other.ParameterKey == ParameterKey;
        }

        public override int GetHashCode()
        {
            return ParameterKey.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
