// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.DB
{
    // The MEP side of a family instance: its connectors (the model file gives none) and the circuits it is on.
    public class MEPModel
    {
        private readonly FamilyInstance _instance;

        internal MEPModel(FamilyInstance instance)
        {
            _instance = instance;
            ConnectorManager = new ConnectorManager();
        }

        public ConnectorManager ConnectorManager { get; }

        public ISet<ElectricalSystem> GetElectricalSystems() =>
            new HashSet<ElectricalSystem>(_instance.Document.AllElements().OfType<ElectricalSystem>().Where(s => s.Members.Contains(_instance.Id)));
    }

    public class ConnectorManager
    {
        internal ConnectorManager() { Connectors = new ConnectorSet(); }

        public ConnectorSet Connectors { get; }
    }

    public class ConnectorSet : IEnumerable
    {
        internal readonly List<Connector> Items = new List<Connector>();

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Connector
    {
        internal Connector() { }

        public Domain Domain { get; internal set; }

        public DuctSystemType DuctSystemType { get; internal set; }
    }

    // A duct, pipe, wire, cable tray or conduit: the system whose members hold it.
    public class MEPCurve : HostObject
    {
        protected internal MEPCurve() { }

        public MEPSystem MEPSystem => Document.AllElements().OfType<MEPSystem>().FirstOrDefault(s => s.Members.Contains(Id));
    }
}
