// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.DB.Events
{
    public class DocumentOpenedEventArgs : EventArgs
    {
        public DocumentOpenedEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
    }

    public class DocumentCreatedEventArgs : EventArgs
    {
        public DocumentCreatedEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
    }
}
