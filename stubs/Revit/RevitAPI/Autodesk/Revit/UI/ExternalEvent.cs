// Stands in for Autodesk Revit's API (RevitAPIUI.dll): see README.md.
using System;

namespace Autodesk.Revit.UI
{
    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);

        string GetName();
    }

    public enum ExternalEventRequest
    {
        Accepted = 0,
        Pending = 1,
        Denied = 2,
        TimedOut = 3,
    }

    // Raise runs the handler at once with the host's UIApplication (Revit runs it when it is idle).
    public class ExternalEvent : IDisposable
    {
        private readonly IExternalEventHandler _handler;

        private ExternalEvent(IExternalEventHandler handler) { _handler = handler; }

        public static ExternalEvent Create(IExternalEventHandler handler) => new ExternalEvent(handler);

        public ExternalEventRequest Raise()
        {
            _handler.Execute(Autodesk.Revit.StandIn.Session.Current);
            return ExternalEventRequest.Accepted;
        }

        public void Dispose() { }
    }
}
