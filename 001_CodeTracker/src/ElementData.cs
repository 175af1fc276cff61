using Autodesk.Revit.DB;

/// <summary>
/// An element found inside a zone and the point by which it was located.
/// </summary>
internal class ElementData
{
    public ElementData(Element element, XYZ point)
    {
        Element = element;
        Point = point;
    }

    public Element Element { get; }

    public XYZ Point { get; }
}
