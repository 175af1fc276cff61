// Stands in for the Revit host program: see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;

namespace RevitHost
{
    // RevitHost.exe <model.xml> <addin.dll> <Namespace.CommandClass> [--select id,id] [--save out.xml]
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            var positional = new List<string>();
            string select = null, saveAs = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--select" && i + 1 < args.Length) select = args[++i];
                else if (args[i] == "--save" && i + 1 < args.Length) saveAs = args[++i];
                else positional.Add(args[i]);
            }
            if (positional.Count != 3)
            {
                Console.Error.WriteLine("usage: RevitHost.exe <model.xml> <addin.dll> <Namespace.CommandClass> [--select id,id] [--save out.xml]");
                return 2;
            }

            Document document = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(positional[0]);
            var selection = (select ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => new ElementId(long.Parse(s.Trim()))).ToList();
            ExternalCommandData data = Session.Activate(document, selection);

            Assembly addin = Assembly.LoadFrom(positional[1]);
            // The add-in's dependencies come from its folder, whichever version its resources name (as Revit loads them).
            string addinFolder = System.IO.Path.GetDirectoryName(addin.Location);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string path = System.IO.Path.Combine(addinFolder, new AssemblyName(e.Name).Name + ".dll");
                return System.IO.File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
            Type type = addin.GetType(positional[2], true);
            var command = (IExternalCommand)Activator.CreateInstance(type);

            string message = string.Empty;
            var elements = new ElementSet();
            Result result;
            try
            {
                result = command.Execute(data, ref message, elements);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                result = Result.Cancelled;
            }
            catch (Exception ex)
            {
                // Revit reports a command that throws as failed, with the exception's text.
                result = Result.Failed;
                message = ex.ToString();
            }

            // A modeless window of the add-in keeps the host's message loop running until it closes.
            if (System.Windows.Forms.Application.OpenForms.Count > 0)
            {
                var context = new ApplicationContext();
                // Unlike Revit, whose message loop keeps running, this host stops its loop once
                // the add-in's last open form has closed.
                System.Windows.Forms.Application.Idle += (s, e) => { if (System.Windows.Forms.Application.OpenForms.Count == 0) context.ExitThread(); };
                System.Windows.Forms.Application.Run(context);
            }

            Console.WriteLine("Result: " + result);
            if (!string.IsNullOrEmpty(message)) Console.WriteLine("Message: " + message);
            foreach (Element e in elements) Console.WriteLine("Element: " + e.Id + " " + e.Name);
            Console.WriteLine("Selection: " + string.Join(",", data.Application.ActiveUIDocument.Selection.GetElementIds()));

            // Unlike Revit, which leaves saving to the user, the host saves the model itself after
            // the command: to the --save file, or in place when the model was modified.
            if (saveAs != null) document.SaveAs(saveAs);
            else if (document.IsModified) document.Save();
            return result == Result.Failed ? 1 : 0;
        }
    }
}
