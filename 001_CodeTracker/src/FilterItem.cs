/*
 * Pairs a Revit parameter filter, or just a name, with display text, and ToString returns that
 * name.
 */
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

internal class FilterItem
{
    private string name;

    private ParameterFilterElement filterElement;

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public ParameterFilterElement FilterElement
    {
        get
        {
            return filterElement;
        }

        set
        {
            filterElement = value;
        }
    }

    public FilterItem(ParameterFilterElement filter)
    {
        FilterElement = filter;
        // The filter's name is read once here, and this class never refreshes it from the filter
        // afterwards.
        Name = filter.Name;
    }

    /// <summary>
    /// Items built from a name alone leave FilterElement null.
    /// </summary>
    public FilterItem(string itemName)
    {
        Name = itemName;
    }

    public override string ToString()
    {
        return Name;
    }
}
