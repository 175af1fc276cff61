// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    // The application as an external application sees it at start-up: the stand-in keeps the handlers it is given.
    public class ControlledApplication
    {
        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;

        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated;
    }
}
