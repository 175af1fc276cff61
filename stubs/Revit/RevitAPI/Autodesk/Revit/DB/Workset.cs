// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class WorksetId
    {
        public WorksetId(int id) { IntegerValue = id; }

        public int IntegerValue { get; }

        public static WorksetId InvalidWorksetId => new WorksetId(-1);

        public override bool Equals(object obj) => obj is WorksetId other && other.IntegerValue == IntegerValue;

        public override int GetHashCode() => IntegerValue;
    }

    /// <summary>
    /// This Workset holds only a name, unlike Revit's, which also has Id, Kind and IsOpen.
    /// </summary>
    public class Workset
    {
        internal Workset(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    // The worksets of a document (the model file names none: an element's workset is the number in its Workset parameter).
    public class WorksetTable
    {
        internal readonly Dictionary<int, Workset> Worksets = new Dictionary<int, Workset>();

        internal WorksetTable() { }

        public Workset GetWorkset(WorksetId id) => id != null && Worksets.TryGetValue(id.IntegerValue, out var w) ? w : null;
    }
}
