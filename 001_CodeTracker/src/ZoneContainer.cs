using System.Collections.Generic;
using Autodesk.Revit.DB;

/// <summary>
/// A zone element and the elements contained in it.
/// </summary>
internal class ZoneContainer
{
    public Element TheZone { get; set; }

    public List<Element> ElementsInZone { get; } = new List<Element>();
}
