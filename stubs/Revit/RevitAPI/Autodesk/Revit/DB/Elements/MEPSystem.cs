// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class MEPSystem : Element
    {
        // The elements on the system (the model file's <Member id> entries).
        internal readonly List<ElementId> Members = new List<ElementId>();

        protected internal MEPSystem() { }

        // The equipment that feeds the system (a circuit's panel) is its host in the model file.
        public FamilyInstance BaseEquipment => Document.GetElement(HostId) as FamilyInstance;

        internal ElementSet MemberSet()
        {
            var set = new ElementSet();
            foreach (ElementId id in Members)
                if (Document.GetElement(id) is Element e) set.Insert(e);
            return set;
        }
    }
}
