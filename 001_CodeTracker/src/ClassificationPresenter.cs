/*
 * Runs one classification pass for the category selected in the code UI. Matching elements are
 * collected and wrapped as CodeStructure objects, and when dependents are included each system
 * gets its dependent elements attached as members. Each structure then receives system and
 * component codes and numbers, and the results are written back to shared parameters inside one
 * transaction before being listed in the view's grid. The constructor chooses the category's own
 * stored settings or falls back to the global entry. ActiveCategories is only filled by
 * ValidateActiveProject, and collection and the selectors depend on it, so that check must run
 * before RunClassification. Elements caught by other named filter settings or by the global
 * element filter are excluded before any classification.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using CodeTracker;
using CommonUtils;
using PA = Autodesk.Revit.DB.BuiltInParameter;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal class ClassificationPresenter
{
  /// <summary>
  /// Read from wall and floor types in AssignSignificantMaterial to get a material id; the value is
  /// cast from a raw integer, not taken from a named enum member.
  /// </summary>
  private const PA SignificantMaterialParameter = (PA)(-1005500);

  private Document document;
  private UIDocument uiDocument;
  private CodeTrackerStorageEx storage;
  private GlobalSettingsEx globalSettings;
  private CodeItemSelectors systemSelectors;
  private CodeItemSelectors2 componentSelectors;
  /// <summary>
  /// Stays empty until ValidateActiveProject succeeds; CollectStructures, BuildStructures and both
  /// selector sets read it.
  /// </summary>
  private List<Autodesk.Revit.DB.BuiltInCategory> activeCategories = new List<Autodesk.Revit.DB.BuiltInCategory>();
  private CategoryItem categoryItem;
  /// <summary>
  /// Column positions found by header text in FillGrid on every run; StyleCell treats -1 as a
  /// missing column and skips it.
  /// </summary>
  private int firstColumnIndex;
  private int refPriSysCompColumnIndex;
  private int refPriSysClassColumnIndex;
  private int refPriSysNo1ColumnIndex;
  private int refPriSysNo2ColumnIndex;
  private int refCompOccNoColumnIndex;
  private int refCompClassColumnIndex;
  private int refCompTypeNo1ColumnIndex;
  private int refCompTypeNo2ColumnIndex;
  /// <summary>
  /// One shared style instance, assigned whole to class cells whose code is unknown, so it replaces
  /// any font or colour set on that cell earlier.
  /// </summary>
  private DataGridViewCellStyle invalidCellStyle = new DataGridViewCellStyle()
  {
    Alignment = DataGridViewContentAlignment.MiddleLeft,
    BackColor = System.Drawing.Color.PaleVioletRed
  };
  /// <summary>
  /// Shared-parameter GUIDs that ClearParameters blanks on elements marked as excluded, so stale
  /// codes do not remain on them.
  /// </summary>
  private List<Guid> clearedParameterIds = new List<Guid>()
  {
    ParameterIds.RefString,
    ParameterIds.RefStringHist1,
    ParameterIds.RefStringHist2,
    ParameterIds.RefPriSysOcc,
    ParameterIds.RefPriSysComp,
    ParameterIds.RefPriSysClass,
    ParameterIds.RefPriSysNo1,
    ParameterIds.RefPriSysNo2,
    ParameterIds.RefCompOcc,
    ParameterIds.RefCompOccNo,
    ParameterIds.RefCompType,
    ParameterIds.RefCompClass,
    ParameterIds.RefCompTypeNo1,
    ParameterIds.RefCompTypeNo2
  };
  private DataGridView resultGrid;
  private string projectPath;
  private CodeUI codeView;
  private ProgressDialog progress;
  /// <summary>
  /// Keyed by element type id and filled only when a material is found, so types without a
  /// significant material are examined again on every structure of that type.
  /// </summary>
  private Dictionary<ElementId, Material> materialCache = new Dictionary<ElementId, Material>();
  /// <summary>
  /// Names of all stored settings except the global entry; BuildStructures uses it to tell whether
  /// an element's category is classified under its own settings.
  /// </summary>
  private List<string> settingNames = new List<string>();

  private Autodesk.Revit.DB.Document ActiveDocument
  {
    get
    {
      return this.document;
    }
    set
    {
      this.document = value;
    }
  }

  private UIDocument ActiveUIDocument
  {
    get
    {
      return this.uiDocument;
    }
    set
    {
      this.uiDocument = value;
    }
  }

  private CodeTrackerStorageEx Storage
  {
    get
    {
      return this.storage;
    }
    set
    {
      this.storage = value;
    }
  }

  private GlobalSettingsEx GlobalSettings
  {
    get
    {
      return this.globalSettings;
    }
    set
    {
      this.globalSettings = value;
    }
  }

  private CodeItemSelectors SystemSelectors
  {
    get
    {
      return this.systemSelectors;
    }
    set
    {
      this.systemSelectors = value;
    }
  }

  private CodeItemSelectors2 ComponentSelectors
  {
    get
    {
      return this.componentSelectors;
    }
    set
    {
      this.componentSelectors = value;
    }
  }

  private List<Autodesk.Revit.DB.BuiltInCategory> ActiveCategories
  {
    get
    {
      return this.activeCategories;
    }
    set
    {
      this.activeCategories = value;
    }
  }

  private CategoryItem CurrentCategory
  {
    get
    {
      return this.categoryItem;
    }
    set
    {
      this.categoryItem = value;
    }
  }

  private int FirstColumnIndex
  {
    get
    {
      return this.firstColumnIndex;
    }
    set
    {
      this.firstColumnIndex = value;
    }
  }

  private int RefPriSysCompColumnIndex
  {
    get
    {
      return this.refPriSysCompColumnIndex;
    }
    set
    {
      this.refPriSysCompColumnIndex = value;
    }
  }

  private int RefPriSysClassColumnIndex
  {
    get
    {
      return this.refPriSysClassColumnIndex;
    }
    set
    {
      this.refPriSysClassColumnIndex = value;
    }
  }

  private int RefPriSysNo1ColumnIndex
  {
    get
    {
      return this.refPriSysNo1ColumnIndex;
    }
    set
    {
      this.refPriSysNo1ColumnIndex = value;
    }
  }

  private int RefPriSysNo2ColumnIndex
  {
    get
    {
      return this.refPriSysNo2ColumnIndex;
    }
    set
    {
      this.refPriSysNo2ColumnIndex = value;
    }
  }

  private int RefCompOccNoColumnIndex
  {
    get
    {
      return this.refCompOccNoColumnIndex;
    }
    set
    {
      this.refCompOccNoColumnIndex = value;
    }
  }

  private int RefCompClassColumnIndex
  {
    get
    {
      return this.refCompClassColumnIndex;
    }
    set
    {
      this.refCompClassColumnIndex = value;
    }
  }

  private int RefCompTypeNo1ColumnIndex
  {
    get
    {
      return this.refCompTypeNo1ColumnIndex;
    }
    set
    {
      this.refCompTypeNo1ColumnIndex = value;
    }
  }

  private int RefCompTypeNo2ColumnIndex
  {
    get
    {
      return this.refCompTypeNo2ColumnIndex;
    }
    set
    {
      this.refCompTypeNo2ColumnIndex = value;
    }
  }

  private DataGridView ResultGrid
  {
    get
    {
      return this.resultGrid;
    }
    set
    {
      this.resultGrid = value;
    }
  }

  private string ProjectPath
  {
    get
    {
      return this.projectPath;
    }
    set
    {
      this.projectPath = value;
    }
  }

  private CodeUI CodeView
  {
    get
    {
      return this.codeView;
    }
    set
    {
      this.codeView = value;
    }
  }

  private ProgressDialog Progress
  {
    get
    {
      return this.progress;
    }
    set
    {
      this.progress = value;
    }
  }

  private Dictionary<ElementId, Material> MaterialCache
  {
    get
    {
      return this.materialCache;
    }
    set
    {
      this.materialCache = value;
    }
  }

  private List<string> SettingNames
  {
    get
    {
      return this.settingNames;
    }
    set
    {
      this.settingNames = value;
    }
  }

  /// <summary>
  /// Captures the document path so ValidateActiveProject can later detect a document switch, and
  /// resolves which stored settings drive this presenter.
  /// </summary>
  public ClassificationPresenter(UIDocument activeUIDocument, CodeUI codeUI, ProgressDialog progressDialog)
  {
    this.ActiveDocument = activeUIDocument.Document;
    this.ActiveUIDocument = activeUIDocument;
    this.CodeView = codeUI;
    this.ProjectPath = this.ActiveDocument.PathName;
    this.CurrentCategory = this.CodeView.CategoryItem;
    this.Progress = progressDialog;
    this.MaterialCache = new Dictionary<ElementId, Material>();
    string settingsName = this.CurrentCategory.Name;
    IDictionary<string, CodeTrackerStorageEx> settings;
    // If the settings cannot be read, the constructor stops here and Storage, GlobalSettings and
    // ResultGrid stay null.
    if (!CodeTrackerStorageEx.GetAllSettings(this.ActiveDocument, out settings))
      return;
    this.SettingNames = settings.Keys.Where(name => name != CodeTrackerUtils._Global).ToList();
    // Settings are looked up by category name; for example a category named like a stored entry
    // uses that entry, otherwise the global entry is used.
    if (settings.ContainsKey(this.CurrentCategory.Name))
    {
      this.Storage = settings[this.CurrentCategory.Name];
      settingsName = this.CurrentCategory.Name;
    }
    else
    {
      this.Storage = settings[CodeTrackerUtils._Global];
      // The global settings object gets the current category assigned, so later reads of
      // Storage.CategoryItem see this category and not the global one.
      this.Storage.CategoryItem = this.CurrentCategory;
      settingsName = CodeTrackerUtils._Global;
    }
    // Needed later by the component selectors and by the global element filter in
    // GetFilteredElementIds.
    this.GlobalSettings = GlobalSettingsEx.GetSettings(this.ActiveDocument, false);
    // Shows which settings entry, the category's own or the global one, is driving this run.
    codeUI.lbSettingsName.Text = settingsName;
    this.ResultGrid = this.CodeView.dataGridView1;
  }

  /// <summary>
  /// Returns false and shows a message when the document changed since construction, when no
  /// categories resolve from Storage, or when a curtain-panel-only category has no settings of its
  /// own.
  /// </summary>
  public bool ValidateActiveProject()
  {
    if (!CodeTrackerUtils.ActiveProjectUnChanged(this.ProjectPath, this.ActiveDocument.PathName))
    {
      // The selection is cleared so rows from the old project are not acted on.
      this.CodeView.SelectedRows = new List<DataGridViewRow>();
      System.Windows.Forms.MessageBox.Show(ResourceStrings.LookupString(107160), ResourceStrings.LookupString(107375));
      return false;
    }
    List<Autodesk.Revit.DB.BuiltInCategory> activeCategories;
    if (CodeTrackerUtils.GetCategories(this.ActiveDocument, this.Storage, out activeCategories))
    {
      this.ActiveCategories = activeCategories;
      // Curtain panels on their own can only be classified with settings stored under the category
      // label; the global fallback is refused for them.
      if (activeCategories.Count == 1 && activeCategories.First() == Autodesk.Revit.DB.BuiltInCategory.OST_CurtainWallPanels)
      {
        string labelFor = LabelUtils.GetLabelFor(Autodesk.Revit.DB.BuiltInCategory.OST_CurtainWallPanels);
        if (!this.SettingNames.Contains(labelFor))
        {
          System.Windows.Forms.MessageBox.Show(ResourceStrings.LookupString(112429) + labelFor, labelFor);
          return false;
        }
      }
    }
    else
    {
      System.Windows.Forms.MessageBox.Show(ResourceStrings.LookupString(112535));
      return false;
    }
    return true;
  }

  public bool RunClassification()
  {
    // The using block disposes the dialog on every exit path; assigning the field makes
    // WriteParameters see this dialog's cancel state.
    using (this.Progress = new ProgressDialog(string.Format(ResourceStrings.LookupString(112524)), string.Format(ResourceStrings.LookupString(110692)), 0, 1, 100, false, true))
    {
      try
      {
        Progress.UseTimer = true;
        Progress.RunDialog();
        Progress.ProgressTextPrefix = ResourceStrings.LookupString(110674);
        CodeView.SelectedRows = new List<DataGridViewRow>();
        // Both selector sets are rebuilt on each run, so changes to Storage, categories or
        // classification mode since the last run take effect.
        SystemSelectors = new CodeItemSelectors(ActiveDocument, Storage, ActiveCategories, CodeView.ClassificationMode);
        ComponentSelectors = new CodeItemSelectors2(ActiveDocument, Storage, GlobalSettings, ActiveCategories, CodeView.ClassificationMode);
        string projectClassificationParameter = string.Empty;
        string stringParameter;
        // Project-wide location code from Project Information; it stays empty when the parameter
        // is missing or blank and is passed to SetLocationData for every system.
        if (CodeTrackerUtils.GetNonEmptyParameterString(ActiveDocument.ProjectInformation.get_Parameter(ParameterIds.RefPriSysLoc), out stringParameter))
          projectClassificationParameter = stringParameter;
        ParameterWriter writer = new ParameterWriter(ActiveDocument, Storage);
        // Ids matched by other filter settings or the global filter; they are excluded from both
        // the top-level systems and their members.
        List<ElementId> categoryElementIds       = GetFilteredElementIds();
        var structures = CollectStructures(Storage, categoryElementIds);
        for (int systemIndex = 0; systemIndex < structures.Count(); ++systemIndex)
        {
          // Member attachment runs for all systems before any classification, so the
          // classification loop below sees complete member lists.
          if (this.Storage.IncludeDependents)
          {
            // For electrical circuits the members are the circuit's connected elements; a circuit
            // whose own id is in the excluded list gets none attached.
            if (this.Storage.CategoryItem.SelectionId == (int)Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalCircuit)
            {
              ElectricalSystem electricalSystem = structures[systemIndex].Element as ElectricalSystem;
              if (!categoryElementIds.Contains(electricalSystem.Id))
              {
                List<Autodesk.Revit.DB.Element> list = electricalSystem.Elements.Cast<Autodesk.Revit.DB.Element>().Select(element => element).ToList();
                List<CodeStructure> members = this.BuildStructures(categoryElementIds, list, true);
                structures[systemIndex].Members = members;
                // The member flag and back-link to the system are read later by the grid: grouping
                // uses System.IdInstance, GetRowValues reads the system's first number, and
                // StyleCell styles member rows differently.
                structures[systemIndex].Members.ForEach(member => member.IsMember = true);
                structures[systemIndex].Members.ForEach(member => member.System = structures[systemIndex]);
              }
            }
            else
            {
              // Dependents are limited to the categories in DependentCategories; the host's own id
              // is filtered out below so a system never lists itself as a member.
              IList<ElementId> dependentElements = structures[systemIndex].Element.GetDependentElements(new ElementMulticategoryFilter(CodeTrackerUtils.DependentCategories));
              if (dependentElements.Any())
              {
                List<Autodesk.Revit.DB.Element> list = new FilteredElementCollector(this.ActiveDocument, dependentElements).WhereElementIsNotElementType().Where(element => element.Id != structures[systemIndex].Element.Id).ToList();
                List<CodeStructure> members = this.BuildStructures(categoryElementIds, list, true);
                structures[systemIndex].Members = members;
                structures[systemIndex].Members.ForEach(member => member.IsMember = true);
                structures[systemIndex].Members.ForEach(member => member.System = structures[systemIndex]);
              }
            }
          }
        }
        // The progress bar counts systems, one increment each, regardless of how many members a
        // system has.
        Progress.ProgressMax       = structures.Count;
        Progress.ProgressText      = ResourceStrings.LookupString(110671);
        for (int index = 0; index < structures.Count(); ++index)
        {
          // Each system is located and classified first; its location, class, first number and
          // composite code are then copied to every member before the member's own component class
          // is computed.
          CodeTrackerUtils.SetLocationData(structures[index], projectClassificationParameter);
          ClassifySystem(structures[index]);
          ClassifyComponent(structures[index]);
          for (int memberIndex = 0; memberIndex < structures[index].Members.Count(); ++memberIndex)
          {
            // Cancelling returns before numbering and the final write, although codes already
            // cleared on excluded elements in BuildStructures stay committed.
            if (Progress.CancelPending)
              return false;
            structures[index].Members[memberIndex].RefPriSysLoc = structures[index].RefPriSysLoc;
            structures[index].Members[memberIndex].RefPriSysClass = structures[index].RefPriSysClass;
            structures[index].Members[memberIndex].RefPriSysNo1 = structures[index].RefPriSysNo1;
            structures[index].Members[memberIndex].RefPriSysComp = structures[index].RefPriSysComp;
            // Only electrical circuit members inherit the second system number; members of other
            // categories keep their own.
            if (Storage.CategoryItem.SelectionId == (int)Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalCircuit)
              structures[index].Members[memberIndex].RefPriSysNo2 = structures[index].RefPriSysNo2;
            ClassifyComponent(structures[index].Members[memberIndex]);
          }
          Progress.ProgressText = ResourceStrings.LookupString(110648);
          Progress.ProgressIncrement(1);
        }
        if (Progress.CancelPending)
          return false;
        // With ResetAll, NumberAll runs on systems and then members; otherwise system numbering
        // and component numbering run as separate passes, each on systems first and then on
        // members.
        if (CodeView.ResetAll)
        {
          writer.NumberAll(structures);
          writer.NumberAll(structures.SelectMany(structure => structure.Members));
        }
        else
        {
          writer.NumberSystems(structures, CodeView.ResetAll);
          writer.NumberSystems(structures.SelectMany(structure => structure.Members), CodeView.ResetAll);
          writer.NumberComponents(structures, CodeView.ResetAll);
          writer.NumberComponents(structures.SelectMany(structure => structure.Members), CodeView.ResetAll);
        }
        IEnumerable<CodeStructure> systemStructures = structures.AsEnumerable();
        IEnumerable<CodeStructure> memberStructures = structures.SelectMany(structure => structure.Members);
        // Union drops duplicates according to CodeStructure's equality, giving one sequence for
        // both the write and the grid.
        IEnumerable<CodeStructure> allStructures = systemStructures.Union(memberStructures);
        // All parameter writes share one transaction; Commit runs whatever WriteParameters
        // returns, so values written before a failing step remain.
        using (Autodesk.Revit.DB.Transaction transaction = new Autodesk.Revit.DB.Transaction(ActiveDocument, ResourceStrings.LookupString(110629)))
        {
          transaction.Start();
          WriteParameters(writer, allStructures);
          transaction.Commit();
        }
        // The grid is filled only after the commit, so it reflects what was written.
        FillGrid(allStructures);
      }
      catch (Exception ex)
      {
        // Any exception is shown to the user and ends the run with false; the finally block also
        // closes the dialog.
        System.Windows.Forms.MessageBox.Show(ex.Message);
        if (this.Progress != null)
          this.Progress.CloseIt();
        return false;
      }
      finally
      {
        if (this.Progress != null)
          this.Progress.CloseIt();
      }
    }
    return true;
  }

  /// <summary>
  /// True when dependents are included and the category is stairs, ramps, curtain walls (matched by
  /// name), curtain systems or electrical circuits; for example walls with dependents included give
  /// false.
  /// </summary>
  private bool IsHierarchyShown()
  {
    if (this.Storage.CategoryItem.SelectionId != (int)Autodesk.Revit.DB.BuiltInCategory.OST_Stairs && this.Storage.CategoryItem.SelectionId != (int)Autodesk.Revit.DB.BuiltInCategory.OST_Ramps && (this.Storage.CategoryItem.Name != CodeTrackerUtils._CurtainWalls && this.Storage.CategoryItem.SelectionId != (int)Autodesk.Revit.DB.BuiltInCategory.OST_CurtaSystem))
      return this.Storage.CategoryItem.SelectionId == (int)Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalCircuit && this.Storage.IncludeDependents;
    return this.Storage.IncludeDependents;
  }

  /// <summary>
  /// Runs the writer's three keep steps in a fixed order (system numbers, occurrence numbers, type
  /// numbers) and stops at the first that returns false, so later steps are skipped.
  /// </summary>
  private bool WriteParameters(ParameterWriter writer, IEnumerable<CodeStructure> structures)
  {
    if (this.Progress.CancelPending)
      return false;
    if (!writer.KeepSystemNumbers(structures, this.CodeView.ResetAll))
      return false;
    if (!writer.KeepOccurrenceNumbers(structures, this.CodeView.ResetAll))
      return false;
    if (!writer.KeepTypeNumbers(structures, this.CodeView.ResetAll))
      return false;
    return true;
  }

  private void ClassifySystem(CodeStructure structure)
  {
    // The significant material is set before the selectors run, so it is already present when they
    // examine the structure.
    this.AssignSignificantMaterial(structure);
    this.SystemSelectors.ApplyRefPriSysNumbers(structure);
    // A system class already present after ApplyRefPriSysNumbers is kept; selectors assign one
    // only when it is empty.
    if (string.IsNullOrEmpty(structure.RefPriSysClass))
      this.SystemSelectors.AssignSystemClass(structure);
    CodeTrackerUtils.GetRefPriSysClassPA(structure);
  }

  private void ClassifyComponent(CodeStructure structure)
  {
    // System-level parameters are applied first; a component class already present afterwards is
    // kept and only an empty one is classified by the selectors.
    this.ComponentSelectors.ApplySystemParameters(structure);
    string refCompClass = structure.RefCompClass;
    if (string.IsNullOrEmpty(refCompClass))
      this.ComponentSelectors.TryClassifyComponent(structure);
    CodeTrackerUtils.GetRefCompClass2b(structure);
    // The composite system/component code is filled only when empty, after the component class has
    // been settled.
    CodeTrackerUtils.SetRefPriSysCompIfEmpty(structure);
    CodeTrackerUtils.GetRefPriCompClassPA(structure);
  }

  private void FillGrid(IEnumerable<CodeStructure> structures)
  {
    DataGridViewRowCollection rows = this.ResultGrid.Rows;
    rows.Clear();
    IEnumerable<CodeStructure> source = structures;
    // With dependents, sorting is disabled so member rows stay directly under their system;
    // without them, rows are pre-sorted and the user may sort columns.
    if (this.Storage.IncludeDependents)
    {
      foreach (DataGridViewColumn column in this.CodeView.dataGridView1.Columns)
        column.SortMode = DataGridViewColumnSortMode.NotSortable;
    }
    else
    {
      foreach (DataGridViewColumn column in this.CodeView.dataGridView1.Columns)
        column.SortMode = DataGridViewColumnSortMode.Automatic;
      source = CodeTrackerUtils.SortData(source);
    }
    // Column positions are looked up by localized header text, so the visible layout decides which
    // cells StyleCell touches.
    this.FirstColumnIndex = CodeTrackerUtils.GetDataGridColumnIndex(this.ResultGrid, ResourceStrings.LookupString(36509));
    this.RefPriSysCompColumnIndex = CodeTrackerUtils.GetDataGridColumnIndex(this.ResultGrid, ResourceStrings.LookupString(107126));
    this.RefPriSysClassColumnIndex = CodeTrackerUtils.GetDataGridColumnIndex(this.ResultGrid, ResourceStrings.LookupString(107091));
    this.RefPriSysNo1ColumnIndex = CodeTrackerUtils.GetDataGridColumnIndex(this.ResultGrid, ResourceStrings.LookupString(107058));
    this.RefPriSysNo2ColumnIndex = CodeTrackerUtils.GetDataGridColumnIndex(this.ResultGrid, ResourceStrings.LookupString(107049));
    this.RefCompOccNoColumnIndex = CodeTrackerUtils.GetDataGridColumnIndex(this.ResultGrid, ResourceStrings.LookupString(107012));
    this.RefCompClassColumnIndex = CodeTrackerUtils.GetDataGridColumnIndex(this.ResultGrid, ResourceStrings.LookupString(107235));
    this.RefCompTypeNo1ColumnIndex = CodeTrackerUtils.GetDataGridColumnIndex(this.ResultGrid, ResourceStrings.LookupString(107230));
    this.RefCompTypeNo2ColumnIndex = CodeTrackerUtils.GetDataGridColumnIndex(this.ResultGrid, ResourceStrings.LookupString(107193));
    // Structures are grouped by the instance id of their owning system; the loop runs once per
    // group, adding the structure at that position in source followed by its members.
    IEnumerable<IGrouping<ElementId, CodeStructure>> groups = source.GroupBy(structure => structure.System.IdInstance);
    for (int groupIndex = 0; groupIndex < groups.Count(); ++groupIndex)
    {
      CodeStructure structure = source.ElementAt(groupIndex);
      this.AddRow(structure);
      for (int memberIndex = 0; memberIndex < structure.Members.Count; ++memberIndex)
        this.AddRow(structure.Members[memberIndex]);
    }
    this.ResultGrid.Refresh();
  }

  /// <summary>
  /// Structures that are invalid, excluded, or whose element is missing or deleted get no row.
  /// </summary>
  private void AddRow(CodeStructure structure)
  {
    if (structure.Invalid || structure.IsExcluded)
      return;
    if (structure.Element == null || !structure.Element.IsValidObject)
      return;
    DataGridViewRow newRow = this.CreateRow(structure);
    DataGridViewCellCollection cells = newRow.Cells;
    // The first two columns are styled with a fixed non-empty value, so on these cells only the
    // hierarchy rule or locked status sets the colour, never the empty-value white.
    this.StyleCell(cells, structure, 0, ResourceStrings.LookupString(110621), false, structure.IsMember);
    this.StyleCell(cells, structure, 1, ResourceStrings.LookupString(110621), false, structure.IsMember);
    // Only the system columns use italics for member rows; component columns pass false and stay
    // upright.
    this.StyleCell(cells, structure, this.RefPriSysCompColumnIndex, structure.RefPriSysComp, structure.ParameterStatus.RefPriSysCompLocked, structure.IsMember);
    this.StyleCell(cells, structure, this.RefPriSysClassColumnIndex, structure.RefPriSysClass, structure.ParameterStatus.RefPriSysClassLocked, structure.IsMember);
    this.StyleCell(cells, structure, this.RefPriSysNo1ColumnIndex, structure.RefPriSysNo1, structure.ParameterStatus.RefPriSysNo1Locked, structure.IsMember);
    this.StyleCell(cells, structure, this.RefPriSysNo2ColumnIndex, structure.RefPriSysNo2, structure.ParameterStatus.RefPriSysNo2Locked, false);
    this.StyleCell(cells, structure, this.RefCompOccNoColumnIndex, structure.RefCompOccNo, structure.ParameterStatus.RefCompOccNoLocked, false);
    this.StyleCell(cells, structure, this.RefCompClassColumnIndex, structure.RefCompClass, structure.ParameterStatus.RefCompClassLocked, false);
    this.StyleCell(cells, structure, this.RefCompTypeNo1ColumnIndex, structure.RefCompTypeNo1, structure.ParameterStatus.RefCompTypeNo1Locked, false);
    this.StyleCell(cells, structure, this.RefCompTypeNo2ColumnIndex, structure.RefCompTypeNo2, structure.ParameterStatus.RefCompTypeNo2Locked, false);
    // Class codes not found in the selectors' lookup tables are highlighted, overriding the colour
    // and italics set above.
    if (!string.IsNullOrEmpty(structure.RefPriSysClass) && !CodeItemSelectors.CodeLookup.ContainsKey(structure.RefPriSysClass))
      cells[this.RefPriSysClassColumnIndex].Style = this.invalidCellStyle;
    if (!string.IsNullOrEmpty(structure.RefCompClass) && !CodeItemSelectors2.RuleSetCodeMap.ContainsKey(structure.RefCompClass))
      cells[this.RefCompClassColumnIndex].Style = this.invalidCellStyle;
    this.ResultGrid.Rows.Add(newRow);
  }

  /// <summary>
  /// Colour rules in order: an empty value gives white; a top-level row while hierarchy is shown
  /// gives light grey; otherwise locked values are light grey and unlocked ones white. For example
  /// a member row with a locked value is grey, and an empty locked value is white.
  /// </summary>
  private void StyleCell(DataGridViewCellCollection cells, CodeStructure structure, int columnIndex, string value, bool locked, bool italic = false)
  {
    if (columnIndex == -1)
      return;
    // A new italic font is created per styled cell, based on the default control font.
    if (italic)
      cells[columnIndex].Style.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont, System.Drawing.FontStyle.Italic);
    if (string.IsNullOrEmpty(value))
      cells[columnIndex].Style.BackColor = System.Drawing.Color.White;
    else if (this.IsHierarchyShown() && !structure.IsMember)
      cells[columnIndex].Style.BackColor = System.Drawing.Color.LightGray;
    else
      cells[columnIndex].Style.BackColor = locked ? System.Drawing.Color.LightGray : System.Drawing.Color.White;
  }

  private DataGridViewRow CreateRow(CodeStructure structure)
  {
    // Tag keeps the structure so each grid row can be mapped back to its CodeStructure.
    string[] values = this.GetRowValues(structure);
    DataGridViewRow newRow = new DataGridViewRow()
    {
      Tag = structure
    };
    newRow.CreateCells(this.ResultGrid, values);
    return newRow;
  }

  /// <summary>
  /// CreateCells fills cells by position, so this order must match the grid's column layout; each
  /// optional value is left out when its setting is named None, and later values shift left by one.
  /// </summary>
  private string[] GetRowValues(CodeStructure structure)
  {
    List<string> stringList = new List<string>();
    stringList.Add(structure.FamilyAndType);
    stringList.Add(structure.RefString);
    if (this.Storage.IdRefPriSysComp.Name != CodeTrackerUtils._None)
    {
      stringList.Add(structure.RefPriSysCompVisible);
    }
    stringList.Add(structure.RefPriSysVisible);
    if (this.Storage.IdRefPriSysNo1.Name != CodeTrackerUtils._None)
      stringList.Add(structure.System.RefPriSysNo1);
    if (this.Storage.IdRefPriSysNo2.Name != CodeTrackerUtils._None)
      stringList.Add(structure.RefPriSysNo2);
    if (this.Storage.IdRefCompOccNo.Name != CodeTrackerUtils._None)
      stringList.Add(structure.RefCompOccNo);
    stringList.Add(structure.RefCompClassVisible);
    if (this.Storage.IdRefCompTypeNo1.Name != CodeTrackerUtils._None)
      stringList.Add(structure.RefCompTypeNo1);
    if (this.Storage.IdRefCompTypeNo2.Name != CodeTrackerUtils._None)
      stringList.Add(structure.RefCompTypeNo2);
    return stringList.ToArray();
  }

  private void AssignSignificantMaterial(CodeStructure structure)
  {
    // Elements with no type get no significant material.
    if (structure.ElementType == null)
      return;
    if (this.MaterialCache.ContainsKey(structure.ElementType.Id))
    {
      structure.SignificantMaterial = this.MaterialCache[structure.ElementType.Id];
    }
    else
    {
      Material material = null;
      // Wall and floor types read the material from the parameter only; if it is missing or not a
      // material, nothing is set and nothing is cached.
      if (structure.ElementType is WallType || structure.ElementType is FloorType)
      {
        ElementId materialId;
        if (CodeTrackerUtils.GetParameterValueAsElementId(structure.ElementType, SignificantMaterialParameter, out materialId) && this.ActiveDocument.GetElement(materialId) is Material parameterMaterial)
        {
          structure.SignificantMaterial = parameterMaterial;
          this.MaterialCache.Add(structure.ElementType.Id, parameterMaterial);
          return;
        }
      }
      else
      {
        if (structure.ElementType is CeilingType ||
            (structure.ElementType is RoofType || structure.ElementType is BuildingPadType))
        {
          CompoundStructure compoundStructure;
          if (CodeTrackerUtils.GetCompoundStructure(structure.ElementType, out compoundStructure))
          {
            // The last compound layer is used: with three layers, LayerCount - 1 gives index 2.
            ElementId materialId = compoundStructure.GetMaterialId(compoundStructure.LayerCount - 1);
            material = this.ActiveDocument.GetElement(materialId) as Material;
          }
        }
        if (material != null)
        {
          structure.SignificantMaterial = material;
          this.MaterialCache.Add(structure.ElementType.Id, material);
        }
      }
    }
  }

  /// <summary>
  /// A parameter filter stored for the category's selection id takes precedence; otherwise the
  /// element source depends on the active categories before BuildStructures removes excluded ids.
  /// </summary>
  private List<CodeStructure> CollectStructures(CodeTrackerStorageEx settings, List<ElementId> excludedIds)
  {
    List<Autodesk.Revit.DB.Element> source = new List<Autodesk.Revit.DB.Element>();
    ParameterFilterElement filterElement;
    if (CodeTrackerUtils.GetParameterFilterElement(this.ActiveDocument, settings.CategoryItem.SelectionId, out filterElement))
    {
      source = CodeTrackerUtils.GetElementsByFilter(filterElement);
    }
    else
    {
      int count = this.ActiveCategories.Count;
      // For curtain systems, roofs whose type family name equals the looked-up string are
      // collected together with the curtain system elements.
      if (count == 1 && this.ActiveCategories.Contains(Autodesk.Revit.DB.BuiltInCategory.OST_CurtaSystem))
      {
        ElementCategoryFilter elementFilter = new ElementCategoryFilter(Autodesk.Revit.DB.BuiltInCategory.OST_Roofs);
        foreach (Autodesk.Revit.DB.Element container in new FilteredElementCollector(this.ActiveDocument).WhereElementIsNotElementType().WherePasses(elementFilter))
        {
          if (this.ActiveDocument.GetElement(container.GetTypeId()) is RoofType roofType && roofType.FamilyName == ResourceStrings.LookupString(35227))
            source.Add(container);
        }
        foreach (Autodesk.Revit.DB.Element element in new FilteredElementCollector(this.ActiveDocument).WhereElementIsNotElementType().OfCategoryId(new ElementId(Autodesk.Revit.DB.BuiltInCategory.OST_CurtaSystem)))
          source.Add(element);
      }
      else if (this.ActiveCategories.Count == 1 && this.ActiveCategories.Contains(Autodesk.Revit.DB.BuiltInCategory.OST_Roofs))
      {
        ElementCategoryFilter elementFilter = new ElementCategoryFilter(Autodesk.Revit.DB.BuiltInCategory.OST_Roofs);
        foreach (Autodesk.Revit.DB.Element container in new FilteredElementCollector(this.ActiveDocument).WhereElementIsNotElementType().WherePasses(elementFilter))
        {
          if (this.ActiveDocument.GetElement(container.GetTypeId()) is RoofType roofType && roofType.FamilyName != ResourceStrings.LookupString(35227))
            source.Add(container);
        }
      }
      else if (settings.CategoryItem.SelectionId == (int)Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalCircuit)
      {
        // The system type is the trimmed text after a ':' or '.'; for example "Circuits: Data"
        // gives "Data", and a name that does not split into exactly two parts gives an empty
        // string, which selects every system.
        string[] nameParts = this.Storage.CategoryItem.Name.Split(':', '.').ToArray();
        string systemTypeName = nameParts.Count() == 2 ? nameParts[1].Trim() : string.Empty;
        source = this.GetElectricalSystems(systemTypeName);
      }
      else
      {
        ElementMulticategoryFilter elementFilter = new ElementMulticategoryFilter(this.ActiveCategories);
        source = new FilteredElementCollector(this.ActiveDocument).WhereElementIsNotElementType().WherePasses(elementFilter).ToList();
      }
    }
    return this.BuildStructures(excludedIds, source);
  }

  /// <summary>
  /// When asMembers is true, elements whose category has its own settings are skipped, since those
  /// are classified separately; at top level, curtain members are kept only when their category has
  /// settings.
  /// </summary>
  private List<CodeStructure> BuildStructures(List<ElementId> excludedIds, List<Autodesk.Revit.DB.Element> elements, bool asMembers = false)
  {
    List<Autodesk.Revit.DB.Element> source = new List<Autodesk.Revit.DB.Element>();
    // The transaction exists because ClearParameters may write to excluded elements while they are
    // being filtered.
    using (Autodesk.Revit.DB.Transaction transaction = new Autodesk.Revit.DB.Transaction(this.ActiveDocument, ResourceStrings.LookupString(110595)))
    {
      transaction.Start();
      foreach (Autodesk.Revit.DB.Element element in elements)
      {
        if (!excludedIds.Contains(element.Id))
        {
          // Elements marked as excluded get their codes blanked and are never turned into
          // structures.
          if (CodeTrackerUtils.IsExcluded(element))
          {
            this.ClearParameters(element);
          }
          else
          {
            // Elements in a non-primary design option are skipped; elements with no design option
            // belong to the main model and are kept.
            if (element.DesignOption != null && !element.DesignOption.IsPrimary || this.IsIgnoredCurtainPanel(element))
              continue;
            bool isCurtainMember = CodeTrackerUtils.IsCurtainMember(element);
            bool hasOwnSettings = this.SettingNames.Contains(element.Category.Name);
            if (asMembers)
            {
              if (hasOwnSettings)
                continue;
            }
            else if (isCurtainMember && !hasOwnSettings)
              continue;
            // Ordinary walls are split by kind: curtain walls are kept only under the curtain
            // walls category and all others only outside it.
            if (element is Autodesk.Revit.DB.Wall && !isCurtainMember)
            {
              bool isCurtainWall = false;
              Autodesk.Revit.DB.Wall wall = element as Autodesk.Revit.DB.Wall;
              if (wall != null && WallKind.Curtain == wall.WallType.Kind)
                isCurtainWall = true;
              if (this.CurrentCategory.Name == CodeTrackerUtils._CurtainWalls)
              {
                if (isCurtainWall)
                  source.Add(element);
              }
              else if (!isCurtainWall)
                source.Add(element);
            }
            else
            {
              if (element.Category.Id == new ElementId(Autodesk.Revit.DB.BuiltInCategory.OST_Walls))
              {
                // Wall-category family instances are dropped when classifying curtain walls.
                if (element is FamilyInstance && this.CurrentCategory.Name == CodeTrackerUtils._CurtainWalls)
                  continue;
              }
              else if (this.ActiveCategories.First() == Autodesk.Revit.DB.BuiltInCategory.OST_CurtainWallPanels)
              {
                // When curtain panels are the first active category, only panels, walls and direct
                // shapes are kept, and those whose type family matches the looked-up string are
                // dropped.
                if (!(element is Autodesk.Revit.DB.Panel) && !(element is Autodesk.Revit.DB.Wall) && !(element is DirectShape))
                  continue;
                if (this.ActiveDocument.GetElement(element.GetTypeId()) is Autodesk.Revit.DB.ElementType elementType && elementType.FamilyName == ResourceStrings.LookupString(106603))
                  continue;
              }
              source.Add(element);
            }
          }
        }
      }
      transaction.Commit();
    }
    return source.Select(this.CreateStructure).ToList();
  }

  /// <summary>
  /// Only curtain panel elements can be ignored: those whose type family or type name equals one of
  /// two looked-up strings; elements without a type are never ignored.
  /// </summary>
  private bool IsIgnoredCurtainPanel(Autodesk.Revit.DB.Element element)
  {
    if (element == null || element.Category.Id != new ElementId(Autodesk.Revit.DB.BuiltInCategory.OST_CurtainWallPanels))
      return false;
    Autodesk.Revit.DB.ElementType elementType = this.ActiveDocument.GetElement(element.GetTypeId()) as Autodesk.Revit.DB.ElementType;
    if (elementType == null)
      return false;
    if (elementType.FamilyName == ResourceStrings.LookupString(106603))
      return true;
    return elementType.Name == ResourceStrings.LookupString(110604);
  }

  /// <summary>
  /// Ids caught by other filter-prefixed settings (each filter's rules combined with its
  /// categories) and by the global element filter are merged, and duplicates are removed.
  /// </summary>
  private List<ElementId> GetFilteredElementIds()
  {
    List<ElementId> elementIdList = new List<ElementId>();
    IDictionary<string, CodeTrackerStorageEx> settings;
    if (CodeTrackerStorageEx.GetAllSettings(this.ActiveDocument, out settings))
    {
      foreach (KeyValuePair<string, CodeTrackerStorageEx> keyValuePair in settings.Where(entry => entry.Key.StartsWith(CodeTrackerUtils._FilterPrefix)))
      {
        // The current category's own filter entry is skipped so its elements are not excluded from
        // themselves.
        if (!(keyValuePair.Key == this.Storage.CategoryItem.Name) && keyValuePair.Value.CategoryItem != null)
        {
          List<Autodesk.Revit.DB.BuiltInCategory> builtInCategories;
          ParameterFilterElement parameterFilter;
          if (CodeTrackerUtils.GetFilterCategories(this.ActiveDocument, keyValuePair.Value.CategoryItem.SelectionId, out builtInCategories, out parameterFilter))
          {
            ElementMulticategoryFilter categoryFilter = new ElementMulticategoryFilter(builtInCategories);
            LogicalAndFilter combinedFilter = new LogicalAndFilter(parameterFilter.GetElementFilter(), categoryFilter);
            FilteredElementCollector collector = new FilteredElementCollector(this.ActiveDocument).WhereElementIsNotElementType().WherePasses(combinedFilter);
            if (collector.Any())
              elementIdList.AddRange(collector.ToElementIds());
          }
        }
      }
      elementIdList = elementIdList.Distinct().ToList();
    }
    List<Autodesk.Revit.DB.BuiltInCategory> globalCategories;
    ParameterFilterElement globalFilter;
    if (CodeTrackerUtils.GetFilterCategories(this.ActiveDocument, this.GlobalSettings.IdElementFilter, out globalCategories, out globalFilter))
    {
      ElementMulticategoryFilter categoryFilter = new ElementMulticategoryFilter(globalCategories);
      ElementFilter elementFilter = globalFilter.GetElementFilter();
      // Chaining two WherePasses calls requires an element to pass both the category filter and
      // the rule filter.
      FilteredElementCollector collector = new FilteredElementCollector(this.ActiveDocument).WhereElementIsNotElementType().WherePasses(categoryFilter).WherePasses(elementFilter);
      if (collector.Any())
        elementIdList.AddRange(collector.ToElementIds());
    }
    return elementIdList.Distinct().ToList();
  }

  /// <summary>
  /// Unavailable elements are left untouched; each listed parameter on the others is set to an
  /// empty string.
  /// </summary>
  private void ClearParameters(Autodesk.Revit.DB.Element element)
  {
    string availabilityMessage;
    if (!SharedParameterFactory.ElementIsAvailable(element, out availabilityMessage))
      return;
    foreach (Guid parameterId in this.clearedParameterIds)
      SharedParameterFactory.SetStringParameter("", element, parameterId);
  }

  private List<Autodesk.Revit.DB.Element> GetElectricalSystems(string systemTypeName)
  {
    Autodesk.Revit.DB.Electrical.ElectricalSystemType systemType;
    // Enum.TryParse also accepts numeric strings, so IsDefined rejects values with no named
    // member; a failed parse, an undefined value or UndefinedSystemType all fall back to every
    // electrical system.
    if (System.Enum.TryParse<Autodesk.Revit.DB.Electrical.ElectricalSystemType>(systemTypeName, true, out systemType) && System.Enum.IsDefined(typeof (Autodesk.Revit.DB.Electrical.ElectricalSystemType), systemType) && systemType != Autodesk.Revit.DB.Electrical.ElectricalSystemType.UndefinedSystemType)
      return new FilteredElementCollector(this.ActiveUIDocument.Document).WhereElementIsNotElementType().OfClass(typeof (Autodesk.Revit.DB.Electrical.ElectricalSystem)).Cast<Autodesk.Revit.DB.Electrical.ElectricalSystem>().Where(system => system.SystemType == systemType).Select<Autodesk.Revit.DB.Electrical.ElectricalSystem, Autodesk.Revit.DB.Element>(system => system).ToList();
    return new FilteredElementCollector(this.ActiveUIDocument.Document).WhereElementIsNotElementType().OfClass(typeof (Autodesk.Revit.DB.Electrical.ElectricalSystem)).Cast<Autodesk.Revit.DB.Electrical.ElectricalSystem>().Select<Autodesk.Revit.DB.Electrical.ElectricalSystem, Autodesk.Revit.DB.Element>(system => system).ToList();
  }

  private CodeStructure CreateStructure(Autodesk.Revit.DB.Element element)
  {
    // For elements with no type, GetElement returns null and the structure is created with a null
    // type, which AssignSignificantMaterial then skips.
    Autodesk.Revit.DB.Element elementType = this.ActiveDocument.GetElement(element.GetTypeId());
    return new CodeStructure(this.Storage, element, elementType as Autodesk.Revit.DB.ElementType);
  }
}
