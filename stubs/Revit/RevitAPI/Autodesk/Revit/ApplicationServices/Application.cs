// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public Application()
        {
            Documents = new DocumentSet();
            Create = new Autodesk.Revit.Creation.Application();
        }

        public DocumentSet Documents { get; }

        public Autodesk.Revit.Creation.Application Create { get; }

        public string SharedParametersFilename { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to the operating-system user name here; Revit gives the user name set in its
        /// own options.
        /// </summary>
        public string Username { get; set; } = Environment.UserName;

        public double ShortCurveTolerance => 1.0 / 12 / 256 * 0.6;

        public DefinitionFile OpenSharedParameterFile() => DefinitionFile.Open(SharedParametersFilename);

        public Document OpenDocumentFile(string fileName) => Autodesk.Revit.StandIn.ModelFile.Open(fileName, this);
    }

    public class DocumentSet : System.Collections.IEnumerable
    {
        private readonly System.Collections.Generic.List<Document> _items = new System.Collections.Generic.List<Document>();

        public bool Insert(Document item)
        {
            if (_items.Contains(item)) return false;
            _items.Add(item);
            return true;
        }

        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
