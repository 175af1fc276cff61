// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class RevitLinkType : ElementType
    {
        internal RevitLinkType() { }

        public bool LocallyUnloaded => false;

        public bool IsExternalFileReference() => true;

        // Loaded when an instance of this link type finds its model file.
        public ExternalFileReference GetExternalFileReference() =>
            new ExternalFileReference(Document.AllElements().OfType<RevitLinkInstance>().Any(l => l.GetTypeId() == Id && l.GetLinkDocument() != null)
                ? LinkedFileStatus.Loaded : LinkedFileStatus.NotFound);
    }

    public class ExternalFileReference
    {
        private readonly LinkedFileStatus _status;

        internal ExternalFileReference(LinkedFileStatus status) { _status = status; }

        public LinkedFileStatus GetLinkedFileStatus() => _status;
    }
}
