// Stands in for Autodesk Revit's API (RevitAPIUI.dll): see README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType
    {
        Nothing = 0,
        Element = 1,
        PointOnElement = 2,
        Edge = 3,
        Face = 4,
        LinkedElement = 5,
        Subelement = 6,
    }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);

        bool AllowReference(Reference reference, XYZ position);
    }

    // The user's picks are element ids read from standard input; an empty line or the end of input is the user's Esc.
    public class Selection
    {
        private readonly Document _document;
        private List<ElementId> _selected = new List<ElementId>();

        internal Selection(Document document) { _document = document; }

        public ICollection<ElementId> GetElementIds() => _selected.ToList();

        public void SetElementIds(ICollection<ElementId> elementIds) => _selected = elementIds.ToList();

        public Reference PickObject(ObjectType objectType) => PickObject(objectType, null, string.Empty);

        public Reference PickObject(ObjectType objectType, string statusPrompt) => PickObject(objectType, null, statusPrompt);

        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter) => PickObject(objectType, selectionFilter, string.Empty);

        /// <summary>
        /// The object type is ignored, so every pick is a whole element and AllowReference is never
        /// called, while Revit picks faces, edges or points for those types.
        /// </summary>
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            while (true)
            {
                List<Element> picked = Read(selectionFilter, statusPrompt + " (one element id; empty = Esc)");
                if (picked.Count > 0) return new Reference(picked[0]);
            }
        }

        private List<Element> Read(ISelectionFilter filter, string prompt)
        {
            Console.WriteLine("[Pick] " + prompt);
            string line = Console.In.ReadLine();
            if (string.IsNullOrWhiteSpace(line))
                throw new Autodesk.Revit.Exceptions.OperationCanceledException("The user aborted the pick operation.");
            var picked = new List<Element>();
            foreach (string part in line.Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Element e = long.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out long id) ? _document.GetElement(new ElementId(id)) : null;
                if (e == null || (filter != null && !filter.AllowElement(e)))
                {
                    Console.WriteLine("[Pick] " + part + " cannot be picked.");
                    continue;
                }
                picked.Add(e);
            }
            return picked;
        }
    }
}
