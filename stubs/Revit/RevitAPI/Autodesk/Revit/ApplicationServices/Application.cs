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

        public string VersionNumber => "2024";

        public string VersionName => "Autodesk Revit 2024";

        public string VersionBuild => "24.0.0.0";

        public string SubVersionNumber => "2024.0";

        public string Username { get; set; } = Environment.UserName;

        public string Language => "English_USA";

        public double ShortCurveTolerance => 1.0 / 12 / 256 * 0.6;

        public double VertexTolerance => 0.0005233832795;

        public DefinitionFile OpenSharedParameterFile() => DefinitionFile.Open(SharedParametersFilename);

        public Document OpenDocumentFile(string fileName) => Autodesk.Revit.StandIn.ModelFile.Open(fileName, this);

        public Document NewProjectDocument(string templateFileName) => Autodesk.Revit.StandIn.ModelFile.NewDocument(this);
    }

    public class DocumentSet : System.Collections.IEnumerable
    {
        private readonly System.Collections.Generic.List<Document> _items = new System.Collections.Generic.List<Document>();

        public int Size => _items.Count;

        public bool IsEmpty => _items.Count == 0;

        public bool Insert(Document item)
        {
            if (_items.Contains(item)) return false;
            _items.Add(item);
            return true;
        }

        public bool Erase(Document item) => _items.Remove(item);

        public bool Contains(Document item) => _items.Contains(item);

        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
