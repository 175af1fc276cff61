/////////////////////////////////////////////////////////////////////////////
#region Namespaces
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
#endregion
internal partial class RevitDocumentContext
{
    private partial class ParameterDefinition
    {
        private bool enabled;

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

        public ForgeTypeId DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                dataType = value;
            }
        }

        public Guid Guid
        {
            get
            {
                return guid;
            }
            set
            {
                guid = value;
            }
        }

        public List<ElementId> Categories
        {
            get
            {
                return categories;
            }
            set
            {
                categories = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public bool UserModifiable
        {
            get
            {
                return userModifiable;
            }
            set
            {
                userModifiable = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        public bool AllowVaryBetweenGroups
        {
            get
            {
                return allowVaryBetweenGroups;
            }
            set
            {
                allowVaryBetweenGroups = value;
            }
        }

        public bool IsInstance
        {
            get
            {
                return isInstance;
            }
            set
            {
                isInstance = value;
            }
        }

        public BuiltInParameterGroup ParameterGroup
        {
            get
            {
                return parameterGroup;
            }
            set
            {
                parameterGroup = value;
            }
        }
    }

    /// <summary>
    /// Data types for which LoadSharedParameters leaves the "vary between groups" setting alone.
    /// Instance parameters of these types never get SetAllowVaryBetweenGroups called, even when the
    /// requested flag differs from the document's.
    /// </summary>
    private static readonly List<ForgeTypeId> nonVaryingTypes = new List<ForgeTypeId>() {
        SpecTypeId.Angle,
        SpecTypeId.Int.Integer,
        SpecTypeId.Slope,
        SpecTypeId.Number,
        SpecTypeId.Boolean.YesNo,
        SpecTypeId.Length
    };
    /// <summary>
    /// Checks Entries as a whole before anything touches the document. It returns false on the
    /// first failed rule: a repeated Name, a repeated Guid, or any Guid equal to Guid.Empty. Only
    /// then does it bind everything through LoadSharedParameters.
    /// </summary>
    public bool ValidateParameters()
    {
        //verify that all parameter definitions are unique.
        int a = Entries.Select(sparamDef => sparamDef.Name).Distinct().Count();
        // Example: names {"Width", "Height", "Width"} give a = 2 and b = 3, so validation stops
        // here.
        int b = Entries.Count();
        if (a != b)
        {
            return false;
        }

        // The query is lazy, so Count() and Contains() below each enumerate Entries again.
        IEnumerable<Guid> guids = Entries.Select(sparamDef => sparamDef.Guid).Distinct();

        if (guids.Count() != Entries.Count)
        {
            return false;
        }

        if (guids.Contains(Guid.Empty))
        {
            return false;
        }

        // Passing the default file name makes GetSharedParameterFilePath name the file after the
        // executing assembly.
        return LoadSharedParameters(Document, Entries, "");
    }

    /// <summary>
    /// Builds one single-category schedule for each category that has visible shared parameters
    /// bound to it whose Guid appears in boundParameters. It scans the document's binding map once
    /// and groups parameter element ids by category. Then it creates the schedules and their
    /// instance fields inside one transaction.
    /// </summary>
    public bool CreateCategorySchedules()
    {
        BindingMap a = Document.ParameterBindings;
        // Guids of the parameters this class binds. The lookup below uses them to skip any other
        // shared parameters in the project.
        IEnumerable<Guid> b = boundParameters.Select(spec => spec.Guid);

        // Category id -> ids of the ParameterElements to add as fields in that category's
        // schedule.
        Dictionary<ElementId, List<ElementId>> sparamInstByCategory = new Dictionary<ElementId, List<ElementId>>();

        //Get all shared parameters in the file
        DefinitionBindingMapIterator iter = a.ForwardIterator();
        while (iter.MoveNext())
        {
            // Only element bindings to internal definitions are considered. Other binding or key
            // types are skipped silently.
            ElementBinding elemBinding = iter.Current as ElementBinding;
            if (elemBinding != null)
            {
                if (iter.Key is InternalDefinition)
                {
                    InternalDefinition sparamDef = iter.Key as InternalDefinition;
                    if (sparamDef.Visible)
                    {
                        if (Document.GetElement(sparamDef.Id) is ParameterElement paramElem)
                        {
                            if (paramElem is SharedParameterElement)
                            {
                                SharedParameterElement sparamElem = paramElem as SharedParameterElement;
                                // A parameter bound to several categories is added to the list of
                                // each one. Example: a binding to Walls and Doors appends the same
                                // id under both keys.
                                if (b.Contains(sparamElem.GuidValue))
                                {
                                    foreach (Category item in elemBinding.Categories)
                                    {
                                        // The first parameter seen for a category creates its
                                        // list, and later ones append to it.
                                        if (sparamInstByCategory.ContainsKey(item.Id))
                                        {
                                            sparamInstByCategory[item.Id].Add(paramElem.Id);
                                        }
                                        else
                                        {
                                            sparamInstByCategory.Add(item.Id, new List<ElementId>() { paramElem.Id });
                                        }
                                    }
                                }

                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
        }

        // Requires at least one AreaScheme in the document, because First() throws on an empty
        // collection. The first scheme found is the one used for any Areas schedule.
        AreaScheme areaScheme = new FilteredElementCollector(Document).OfClass(typeof(AreaScheme)).Cast<AreaScheme>().First();
        // All schedules are created and committed together. An exception inside the using block
        // disposes the transaction before Commit, so none of them are kept.
        using (Transaction trans = new Transaction(Document, "Load shared parameters into schedule"))
        {
            trans.Start();
            foreach (var item in sparamInstByCategory)
            {
                // Categories that cannot be scheduled are skipped, so their collected parameters
                // get no schedule.
                if (ViewSchedule.IsValidCategoryForSchedule(item.Key))
                {
                    ViewSchedule schedule = null;
                    // An Areas schedule must be tied to an area scheme, so it uses the overload
                    // that takes the scheme id.
                    if (item.Key.Equals(new ElementId(BuiltInCategory.OST_Areas)))
                    {
                        schedule = ViewSchedule.CreateSchedule(Document, item.Key, areaScheme.Id);
                    }
                    else
                    {
                        schedule = ViewSchedule.CreateSchedule(Document, item.Key);
                    }

                    foreach (ElementId pId in item.Value)
                    {
                        // Each parameter becomes an instance field in the same order it was
                        // collected from the binding map.
                        schedule.Definition.AddField(ScheduleFieldType.Instance, pId);
                    }

                }
                else
                {
                    continue;
                }
            }
            trans.Commit();
        }

        // Returns true whenever the code runs through without an exception, even if no schedule
        // was created.
        return true;

    }

    /// <summary>
    /// Ensures two named multi-category schedules exist. One lists bound shared parameters whose
    /// names appear in categoryMap's value lists, and the other lists the rest of boundParameters.
    /// A schedule that already exists under either name is left as it is, so the fields are filled
    /// only when a schedule is first created.
    /// </summary>
    public bool SyncSchedules()
    {
        // Every parameter name mentioned in any categoryMap value, flattened into one list.
        List<string> scheduleParameterNames = categoryMap.SelectMany(entry => entry.Value).ToList();

        BindingMap a = Document.ParameterBindings;
        IEnumerable<Guid> guids = boundParameters.Select(spec => spec.Guid);
        // Splits boundParameters by name. Example: bound {"Width", "Mark"} with "Width" in
        // categoryMap puts Width's Guid in b and leaves Mark's in guids. b stays lazy, while guids
        // is made into a list by ToList.
        IEnumerable<Guid> b = boundParameters.Where(spec => scheduleParameterNames.Contains(spec.Name)).Select(spec => spec.Guid);
        guids = guids.Except(b).ToList();

        //Get all shared parameters in the file
        DefinitionBindingMapIterator iter = a.ForwardIterator();
        List<ElementId> sparamsUsedInSchedules = new List<ElementId>();
        List<ElementId> sparamsNotUsedInSchedules = new List<ElementId>();
        // Walks the binding map with the same filters as CreateCategorySchedules, but sorts each
        // id into one of two lists instead of grouping by category.
        while (iter.MoveNext())
        {
            ElementBinding elemBinding = iter.Current as ElementBinding;
            if (elemBinding != null)
            {
                if (iter.Key is InternalDefinition)
                {
                    InternalDefinition sparamDef = iter.Key as InternalDefinition;
                    if (sparamDef.Visible)
                    {
                        if (Document.GetElement(sparamDef.Id) is ParameterElement paramElem)
                        {
                            if (paramElem is SharedParameterElement)
                            {
                                SharedParameterElement sparamElem = paramElem as SharedParameterElement;
                                // A Guid in b always wins. The else-if only takes parameters left
                                // in guids, and shared parameters outside boundParameters land in
                                // neither list.
                                if (b.Contains(sparamElem.GuidValue))
                                {
                                    sparamsUsedInSchedules.Add(paramElem.Id);
                                }
                                else if (guids.Contains(sparamElem.GuidValue))
                                {
                                    sparamsNotUsedInSchedules.Add(paramElem.Id);
                                }

                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
        }

        // These collector queries are lazy. They run when Any() is called inside the transaction,
        // and they match names exactly, including case.
        IEnumerable<ViewSchedule> schedulesThatCantShowSparamsUsedInSchedules =
            new FilteredElementCollector(Document)
            .WhereElementIsNotElementType()
            .OfClass(typeof(ViewSchedule))
            .Cast<ViewSchedule>()
            .Where(schedule => !schedule.IsTemplate)
            .Where(schedule => schedule.Name == "Instance Parameters used in Schedules");

        IEnumerable<ViewSchedule> schedulesThatCantShowSparamsNotUsedInSchedules =
            new FilteredElementCollector(Document)
                    .WhereElementIsNotElementType()
                    .OfClass(typeof(ViewSchedule))
                    .Cast<ViewSchedule>()
                    .Where(schedule => !schedule.IsTemplate)
                    .Where(schedule => schedule.Name == "Instance Parameters not used in Schedules");

        using (Transaction trans = new Transaction(Document, "Load shared parameters into schedule"))
        {
            trans.Start();
            //Create sparams used in schedules schedule
            if (!schedulesThatCantShowSparamsUsedInSchedules.Any())
            {
                // Passing InvalidElementId as the category creates a multi-category schedule.
                ViewSchedule sparamsUsedInScheduleSchedule = ViewSchedule.CreateSchedule(Document, ElementId.InvalidElementId);
                sparamsUsedInScheduleSchedule.Name = "Instance Parameters used in Schedules";
                // Only ids the new schedule reports as schedulable are added. Parameters bound to
                // categories a multi-category schedule cannot show are dropped without notice.
                IEnumerable<ElementId> viewSchedulableFields = sparamsUsedInScheduleSchedule.Definition.GetSchedulableFields().Select(field => field.ParameterId);
                foreach (ElementId sparamId in sparamsUsedInSchedules)
                {
                    if (viewSchedulableFields.Contains(sparamId))
                    {
                        _ = sparamsUsedInScheduleSchedule.Definition.AddField(ScheduleFieldType.Instance, sparamId);
                    }
                }
            }

            //Create sparams not used in schedules schedule
            if (!schedulesThatCantShowSparamsNotUsedInSchedules.Any())
            {
                ViewSchedule sparamsNotUsedInScheduleSchedule = ViewSchedule.CreateSchedule(Document, ElementId.InvalidElementId);
                sparamsNotUsedInScheduleSchedule.Name = "Instance Parameters not used in Schedules";
                IEnumerable<ElementId> viewSchedulableFields = sparamsNotUsedInScheduleSchedule.Definition.GetSchedulableFields().Select(field => field.ParameterId);
                foreach (ElementId sparamId in sparamsNotUsedInSchedules)
                {
                    if (viewSchedulableFields.Contains(sparamId))
                    {
                        _ = sparamsNotUsedInScheduleSchedule.Definition.AddField(ScheduleFieldType.Instance, sparamId);
                    }
                }
            }

            trans.Commit();
        }

        // Returns true unless an exception escapes, whether or not either schedule was created.
        return true;

    }

    /// <summary>
    /// Binds each listed definition to the project through a temporary shared parameter file. It
    /// first points the application at that file and creates or checks the external definitions.
    /// Then it binds every definition, as instance or type, to its categories and applies the
    /// vary-between-groups flag. Family documents are refused. The application's previous shared
    /// parameter file is restored on every exit path.
    /// </summary>
    private bool LoadSharedParameters(Document a_doc, List<ParameterDefinition> a_sharedParameterList, string a_fileName = "")
    {
        if (a_doc.IsFamilyDocument)
        {
            return false;
        }

        // DocumentTitle is reused to hold the path of the temporary shared parameter file, and
        // PrepareSharedParameterFile recomputes the same path.
        DocumentTitle = GetSharedParameterFilePath(a_fileName);
        BindingMap b;
        using (Transaction trans = new Transaction(a_doc, "Add shared parameter"))
        {
            _ = trans.Start();
            b = a_doc.ParameterBindings;

            // The finally block below puts this name back, so the user's own shared parameter file
            // setting survives early returns and exceptions.
            string originalFileName = a_doc.Application.SharedParametersFilename;
            try
            {
                DefinitionFile file;
                DefinitionGroup tempGrp;
                if (!File.Exists(DocumentTitle))//In order for Revit to create a shared parameter that the user can edit (vs. a project parameter)
                {                                 //We need to create an initial text file with the Revit header
                    // The new file already holds every requested definition, so
                    // CollectExistingDefinitions then finds each one and creates nothing.
                    _ = PrepareSharedParameterFile(a_doc.Application, a_sharedParameterList, out _, DocumentTitle);
                    a_doc.Application.SharedParametersFilename = DocumentTitle;
                    file = a_doc.Application.OpenSharedParameterFile();
                }
                else//If shared parameter txt file already exists
                {
                    a_doc.Application.SharedParametersFilename = DocumentTitle;
                    file = a_doc.Application.OpenSharedParameterFile();
                }

                // A false result means the file has duplicate names or GUIDs across groups, or an
                // entry whose type, flags, GUID or name conflicts with the request.
                if (CollectExistingDefinitions(file, a_sharedParameterList) == false)
                {
                    _ = TaskDialog.Show("SharedParameterFile_Error", "Source path does not match or currently linked to a different Shared Parameter File");
                    // Returning inside the using block skips Commit, so disposing the started
                    // transaction rolls back, and the finally block still restores the file name.
                    return false;
                }

                // tempGrp is null when the file has no group named groupName, which sends every
                // lookup to the fallback below.
                tempGrp = file.Groups[groupName];
                foreach (ParameterDefinition sparamDef in a_sharedParameterList)
                {
                    // Falls back to searching all groups by name or GUID. First() throws if no
                    // definition matches, although CollectExistingDefinitions has normally created
                    // any missing ones by this point.
                    ExternalDefinition tempDef = tempGrp?.Definitions[sparamDef.Name] as ExternalDefinition
                        ?? file.Groups.Cast<DefinitionGroup>().SelectMany(defGroup => defGroup.Definitions.Cast<ExternalDefinition>()).First(d => d.Name == sparamDef.Name || d.GUID == sparamDef.Guid);
                    ElementBinding ecm;
                    // The binding kind decides whether the parameter lives on each element or on
                    // its type. Categories that refuse bound parameters are filtered out in
                    // BuildCategorySet.
                    if (sparamDef.IsInstance)
                    {
                        ecm = a_doc.Application.Create.NewInstanceBinding(BuildCategorySet(a_doc, sparamDef.Categories));
                    }
                    else
                    {
                        ecm = a_doc.Application.Create.NewTypeBinding(BuildCategorySet(a_doc, sparamDef.Categories));
                    }

                    SharedParameterElement b_sharedParameter = ResolveSharedParameter(a_doc, sparamDef, tempDef, ecm, b);
                    if (b_sharedParameter == null)
                    {
                        // A failed binding stops the whole load without committing, so bindings
                        // already made for earlier definitions in this call are rolled back as
                        // well.
                        return false;
                    }
                    if (sparamDef.IsInstance)
                    {
                        InternalDefinition b_definition = b_sharedParameter.GetDefinition();
                        try//Setting "Vary Across Groups" may fail for some parameters, so errors are ignored
                        {
                            // The call happens only when the document's setting differs from the
                            // requested one and the data type is not in nonVaryingTypes. Any
                            // exception it throws is swallowed, so the flag may stay unchanged
                            // without any signal.
                            if (b_definition.VariesAcrossGroups != sparamDef.AllowVaryBetweenGroups
                                && !nonVaryingTypes.Contains(b_definition.GetDataType()))
                            {
                                b_definition.SetAllowVaryBetweenGroups(a_doc, sparamDef.AllowVaryBetweenGroups);
                            }
                        }
                        catch { }
                    }
                }
            }
            finally
            {
                // Runs even after the early returns above, before the using block disposes the
                // transaction.
                a_doc.Application.SharedParametersFilename = originalFileName;
            }
            // Commits only once every definition in the list has been resolved and bound.
            _ = trans.Commit();
        }
        return true;
    }

    /// <summary>
    /// Makes sure defFromFile is bound in a_bmap with exactly the requested categories, and returns
    /// the resulting SharedParameterElement or null. There are four cases: the element is absent,
    /// so insert it; its data type differs, so delete it and insert again; it exists but is
    /// unbound, so insert; it is bound to other categories, so ReInsert. When the categories
    /// already match, it returns the existing element.
    /// </summary>
    private SharedParameterElement ResolveSharedParameter(Document a_doc, ParameterDefinition a_sparamDef, ExternalDefinition defFromFile, ElementBinding ecm, BindingMap a_bmap)
    {
        // Lookups after binding use a_sparamDef.Guid. For definitions that were already in the
        // file, CollectExistingDefinitions requires that Guid to equal defFromFile.GUID.
        SharedParameterElement sparamElem = SharedParameterElement.Lookup(a_doc, defFromFile.GUID);

        if (sparamElem != null)
        {
            InternalDefinition existingDef = sparamElem.GetDefinition();

            // Check if data type differs - if so, delete and recreate
            if (existingDef.GetDataType() != defFromFile.GetDataType())
            {
                // Deleting the element also removes its binding and the values stored in it.
                // Regenerate runs before the fresh Insert.
                a_doc.Delete(sparamElem.Id);
                a_doc.Regenerate();
                _ = a_bmap.Insert(defFromFile, ecm, a_sparamDef.ParameterGroup);
                return SharedParameterElement.Lookup(a_doc, a_sparamDef.Guid);
            }

            // Indexing the map by the existing definition yields null when the parameter exists in
            // the project but has no binding.
            ElementBinding existingBinding = a_bmap[existingDef] as ElementBinding;
            if (existingBinding == null)
            {
                // Instance exists but not bound - just add the binding
                _ = a_bmap.Insert(defFromFile, ecm, a_sparamDef.ParameterGroup);
                return SharedParameterElement.Lookup(a_doc, a_sparamDef.Guid);
            }

            // Instance is bound - compare the bound categories with the requested ones
            List<ElementId> existingCategoryIds = new List<ElementId>();
            // Copies the bound categories into ids so they can be compared with the requested
            // list.
            foreach (Category cat in existingBinding.Categories)
            {
                existingCategoryIds.Add(cat.Id);
            }

            // A two-way Except makes this a set comparison that ignores order and repeats.
            // Example: bound {Walls, Doors} against requested {Doors, Walls} returns the element
            // unchanged. Requested {Walls} leaves Doors in the first Except, which leads to
            // ReInsert. A failed ReInsert returns null, and LoadSharedParameters then returns
            // false.
            if (!existingCategoryIds.Except(a_sparamDef.Categories).Any() && !a_sparamDef.Categories.Except(existingCategoryIds).Any())
            {
                return sparamElem;
            }

            // Categories need updating
            return a_bmap.ReInsert(defFromFile, ecm, a_sparamDef.ParameterGroup)
                ? sparamElem : null;
        }

        // A parameter that is not yet in the project is created by binding its external
        // definition.
        _ = a_bmap.Insert(defFromFile, ecm, a_sparamDef.ParameterGroup);

        return SharedParameterElement.Lookup(a_doc, a_sparamDef.Guid);
    }

    /// <summary>
    /// Example: an assembly file MyAddin.dll with the default argument gives &lt;temp
    /// folder&gt;\MyAddin.txt, while a_fileName "Params" gives &lt;temp folder&gt;\Params.txt.
    /// </summary>
    private string GetSharedParameterFilePath(string a_fileName = "")
    {
        string executingAssemblyName = Path.GetFileNameWithoutExtension(new FileInfo(Assembly.GetExecutingAssembly().Location).Name);
        string fileName = a_fileName == "" ? executingAssemblyName : a_fileName;
        return Path.Combine(Path.GetTempPath(), fileName + ".txt");
    }

    /// <summary>
    /// Writes a fresh shared parameter file holding all requested definitions. It points the
    /// application at the file, creates the definitions, then restores the previous file name. The
    /// result is always true, and the out list receives the created definitions.
    /// </summary>
    private bool PrepareSharedParameterFile(Autodesk.Revit.ApplicationServices.Application a_app, List<ParameterDefinition> a_sharedParameterList, out List<ExternalDefinition> a_definitionList, string a_fileName = "")
    {
        DocumentTitle = GetSharedParameterFilePath(a_fileName);
        string origSharedParameterFile = a_app.SharedParametersFilename;

        // The application has to point at the file before OpenSharedParameterFile can read it.
        a_app.SharedParametersFilename = DocumentTitle;
        //-- Make sure the file exists 
        new StreamWriter(DocumentTitle, false).Close();
        // The StreamWriter above overwrote any existing content with an empty file before it is
        // opened here.
        DefinitionFile file = a_app.OpenSharedParameterFile();
        CreateExternalDefinitions(file, a_sharedParameterList, out a_definitionList);
        //Restore the original shared parameter file
        a_app.SharedParametersFilename = origSharedParameterFile;
        return true;
    }

    /// <summary>
    /// Adds one external definition per entry to the group named groupName, creating that group
    /// when it is absent. The out list receives each created definition in input order.
    /// </summary>
    private void CreateExternalDefinitions(DefinitionFile a_file, List<ParameterDefinition> a_sharedParameterList, out List<ExternalDefinition> a_definitionList)
    {
        a_definitionList = new List<ExternalDefinition>();

        DefinitionGroup defGrp = a_file.Groups[groupName];
        if (defGrp == null)
        {
            defGrp = a_file.Groups.Create(groupName);
        }

        // Each new definition takes its name, type, GUID, description, visibility and
        // user-modifiable flag from the entry. An empty input list adds nothing.
        foreach (ParameterDefinition param in a_sharedParameterList)
        {
            ExternalDefinitionCreationOptions option = new ExternalDefinitionCreationOptions(param.Name,
                   param.DataType)
            {
                UserModifiable = param.UserModifiable,
                GUID = param.Guid,
                Description = param.Description,
                Visible = param.Visible
            };
            a_definitionList.Add(defGrp.Definitions.Create(option) as ExternalDefinition);
        }
    }
    /// <summary>
    /// Checks the opened file against the requested definitions and adds the ones it lacks. It
    /// returns false when the file's definitions repeat a name or GUID across groups, or when a
    /// matching entry disagrees with the request. Example: "Width" present in two groups makes
    /// ToDictionary throw, so the result is false.
    /// </summary>
    bool CollectExistingDefinitions(DefinitionFile a_file, List<ParameterDefinition> a_sharedParameterList)
    {
        List<ParameterDefinition> additionalSharedParams = new List<ParameterDefinition>();

        // A lazy sequence over every group, enumerated separately by each ToDictionary call.
        IEnumerable<ExternalDefinition> extDefs = a_file.Groups.Cast<DefinitionGroup>().SelectMany(defGroup => defGroup.Definitions.Cast<ExternalDefinition>());
        Dictionary<string, ExternalDefinition> nameToExternalDef = new Dictionary<string, ExternalDefinition>();
        Dictionary<Guid, ExternalDefinition> GuidToExternalDef = new Dictionary<Guid, ExternalDefinition>();
        try
        {
            // ToDictionary throws on a duplicate key, and the catch turns that into false.
            nameToExternalDef = extDefs.ToDictionary(sparamDef => sparamDef.Name);
            GuidToExternalDef = extDefs.ToDictionary(sparamDef => sparamDef.GUID);

        }
        catch
        {
            return false;
        }

        // Matching by name is tried first, and by GUID only when the name is absent. Either way
        // the full definition must agree, so a name hit with a different GUID fails.
        for (int i = 0; i < a_sharedParameterList.Count; i++)
        {
            if (nameToExternalDef.ContainsKey(a_sharedParameterList[i].Name))
            {
                if (!DefinitionMatches(nameToExternalDef[a_sharedParameterList[i].Name],
                    a_sharedParameterList[i]))
                {
                    return false;
                }
            }
            else if (GuidToExternalDef.ContainsKey(a_sharedParameterList[i].Guid))
            {
                if (!DefinitionMatches(GuidToExternalDef[a_sharedParameterList[i].Guid],
                    a_sharedParameterList[i]))
                {
                    return false;
                }
            }
            else
            {
                additionalSharedParams.Add(a_sharedParameterList[i]);
            }
        }

        // Only the unmatched entries are created, all in groupName's group. Nothing is written
        // when every entry already matched.
        CreateExternalDefinitions(a_file, additionalSharedParams, out List<ExternalDefinition> _);
        return true;
    }

    /// <summary>
    /// True only when data type, user-modifiable flag, visibility, GUID and name all agree.
    /// Description is not compared, so a changed description never causes a mismatch.
    /// </summary>
    private bool DefinitionMatches(ExternalDefinition a_externalDef, ParameterDefinition sharedParamDataWantedByPipeline)
    {
        if (a_externalDef.GetDataType() != sharedParamDataWantedByPipeline.DataType)
        {
            return false;
        }

        if (a_externalDef.UserModifiable != sharedParamDataWantedByPipeline.UserModifiable)
        {
            return false;
        }

        if (a_externalDef.Visible != sharedParamDataWantedByPipeline.Visible)
        {
            return false;
        }

        // GUIDs are compared through their string forms.
        if (a_externalDef.GUID.ToString() != sharedParamDataWantedByPipeline.Guid.ToString())
        {
            return false;
        }

        if (a_externalDef.Name != sharedParamDataWantedByPipeline.Name)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Turns category ids into the CategorySet that bindings need. Ids whose category does not
    /// allow bound parameters are skipped, and an empty list gives an empty set.
    /// </summary>
    CategorySet BuildCategorySet(Document a_doc, List<ElementId> a_catIds)
    {
        CategorySet catset = new CategorySet();

        foreach (ElementId id in a_catIds)
        {
            Category cat = Category.GetCategory(a_doc, id);

            if (!cat.AllowsBoundParameters)
            {
                continue;
            }

            _ = catset.Insert(cat);
        }
        return catset;
    }
}
