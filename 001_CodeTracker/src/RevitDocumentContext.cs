/*
 * Holds state tied to a Revit Document: its title, parameter definitions and bound shared
 * parameters. Private properties simply read and write the matching backing fields.
 */
using System.Collections.Generic;
using CommonUtils;

internal partial class RevitDocumentContext
{
    private List<ParameterDefinition> entryList;
    private Autodesk.Revit.DB.Document document;
    private string documentTitle;
    private readonly string groupName;
    private Dictionary<string, List<string>> categoryMap;
    private List<SharedParameterSpec> boundParameters;
    /// <summary>
    /// The getter returns the stored list itself, not a copy, so callers that modify it also change
    /// entryList.
    /// </summary>
    private List<ParameterDefinition> Entries
    {
        get { return entryList; }
        set { entryList = value; }
    }
    private Autodesk.Revit.DB.Document Document
    {
        get { return document; }
        set { document = value; }
    }
    private string DocumentTitle
    {
        get { return documentTitle; }
        set { documentTitle = value; }
    }
}
