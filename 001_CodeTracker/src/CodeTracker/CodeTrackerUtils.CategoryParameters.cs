/*
 * Builds lists of parameter descriptions (name, key, instance or type, data type) for Revit
 * categories, filter elements and element types, finds which model categories a parameter can
 * filter, lists usable Revit links, and fills an item's reference code fields from a parameter
 * value. Category lookups sample existing elements: one instance plus its type supply the
 * parameters, and a category with no elements falls back to the default parameter sets. Parameter
 * keys follow one scheme throughout: a shared parameter is keyed by its GUID and a built-in
 * parameter by its integer id as a string. The per-element GetParameters overload appends into a
 * caller's list, and the category methods build on it.
 */
namespace CodeTracker
{
  using Autodesk.Revit.DB;
  using Autodesk.Revit.DB.ExtensibleStorage;
  using Autodesk.Revit.UI.Selection;
  using CommonUtils;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Xml.Serialization;

  public static partial class CodeTrackerUtils
  {
    #region Parameters
    /// <summary>
    /// Find the available parameter based on the input category.
    /// </summary>
    /// <param name="Doc">Doc</param>
    /// <param name="value">int value for category or parameter filter ElementId</param>
    /// <returns>A list of available parameter data.</returns>
    public static List<ParameterData> GetParameters(Autodesk.Revit.DB.Document Doc, int value)
    {
      List<ParameterData> dataParam = new List<ParameterData>();
      List<BuiltInCategory> idcategories = new List<BuiltInCategory>();

      // A value below -1 is read as a built-in category. A non-negative value is looked up as an
      // element id. Anything that is neither falls to the default branch.
      int catID = value;
      if (catID < -1)
      {
        // Enum.TryParse accepts any numeric string, even one with no matching member, so IsDefined
        // is what rejects unknown negative values. Such a value leaves the list empty and the
        // method returns an empty result.
        if (Enum.TryParse(value.ToString(), true, out BuiltInCategory builtCategory) && Enum.IsDefined(typeof(BuiltInCategory), builtCategory))
        {
          idcategories.Add(builtCategory);
        }
      }
      else if (Doc.GetElement(new ElementId(value)) is ParameterFilterElement pe)
      {
        // Only the filter's categories that can be filtered are kept, and each category id's
        // integer is cast straight to BuiltInCategory.
        foreach (ElementId idcat in ParameterFilterUtilities.RemoveUnfilterableCategories(pe.GetCategories()))
        {
          BuiltInCategory BIC = (BuiltInCategory)idcat.IntegerValue;
          idcategories.Add(BIC);
        }
      }
      else
      {
        // Reached for -1, 0, or an id that is not a parameter filter. It combines the default
        // lists with shared text data taken from the document bindings, and returns without
        // removing duplicate names.
        List<ParameterData> specParams = GetSharedParameterData(Doc, Doc.ParameterBindings, Autodesk.Revit.DB.SpecTypeId.String.Text);
        dataParam.AddRange(GetStringParameterDefaults());
        dataParam.AddRange(GetInstanceParameterDefaults());
        dataParam.AddRange(specParams);
        dataParam = dataParam.OrderBy(x => x.Name).ToList();
        return dataParam;
      }

      foreach (BuiltInCategory idCat in idcategories)
      {
        List<ParameterData> specParams = GetCategoryParameters(Doc, idCat);
        dataParam.AddRange(specParams);
      }

      // Several categories can report the same parameter, so entries are grouped by name and the
      // first one in category order is kept. If two different parameters share a name, only one of
      // them survives.
      dataParam = dataParam.GroupBy(x => x.Name).Select(g => g.First()).OrderBy(x => x.Name).ToList();

      return dataParam;
    } // End of GetParameters

    /// <summary>
    /// Get parameters of a category.
		/// </summary>
    /// <param name="doc">Document</param>
    /// <param name="bic">BuiltInCategory</param>
    /// <returns>A list of available parameter data.</returns>
    private static List<ParameterData> GetCategoryParameters(Autodesk.Revit.DB.Document doc, BuiltInCategory bic)
    {
      List<ParameterData> dataParam = new List<ParameterData>();
      FilteredElementCollector colElems
        = new FilteredElementCollector(doc)
          .WhereElementIsNotElementType()
          .OfCategoryId(new ElementId(bic));
      
      // A category with no placed elements has nothing to sample, so the string and instance
      // defaults stand in for its parameters.
      if (!colElems.Any())
      {
        dataParam.AddRange(GetStringParameterDefaults());
        dataParam.AddRange(GetInstanceParameterDefaults());
        dataParam = dataParam.OrderBy(x => x.Name).ToList();
        return dataParam;
      }

      Element tempElem = null;
      if (bic == BuiltInCategory.OST_Doors 
        || bic == BuiltInCategory.OST_Windows)
      {
        // For doors and windows, a family instance that has an MEP model is preferred as the
        // sample. Otherwise the first element collected is used.
        var mepInstances = colElems.Where(t => t is FamilyInstance)
                    .Cast<FamilyInstance>()
                    .Where(fin => fin.MEPModel != null);
        if (mepInstances.Any())
        {
          tempElem = mepInstances.First();
        }
        else
        {
          tempElem = colElems.FirstElement();
        }
      }
      else
      {
        tempElem = colElems.FirstElement();
      }

      // Instance parameters are added first, then those of the element's type. The type lookup
      // gives null when the element has no type, and the list overload then returns without adding
      // anything.
      GetParameters(dataParam, tempElem);

      ElementType tempElemType = doc.GetElement(tempElem.GetTypeId()) as ElementType;
      GetParameters(dataParam, tempElemType);

      BuiltInParameter typeParam = BuiltInParameter.ELEM_TYPE_PARAM;
      // The key is the enum's integer as a string, the same form the list overload produces for
      // built-in ids. That lets this check find a Type parameter already added from the sample
      // element, so it is only added when missing.
      string typeParamKey = ((int)typeParam).ToString();
      if (!dataParam.Where(t => t.ParameterKey == typeParamKey).Any())
      {
        ParameterData data = GetBuiltInData(typeParam, false, Autodesk.Revit.DB.SpecTypeId.String.Text);
        dataParam.Add(data);
      }

      BuiltInParameter familyParam = BuiltInParameter.ELEM_FAMILY_PARAM;
      string familyParamKey = ((int)familyParam).ToString();
      if (!dataParam.Where(t => t.ParameterKey == familyParamKey).Any())
      {
        ParameterData data = GetBuiltInData(familyParam, false, Autodesk.Revit.DB.SpecTypeId.String.Text);
        dataParam.Add(data);
      }

      return dataParam;
    }

    /// <summary>
    /// Get type parameters of a category.
    /// </summary>
    /// <param name="Doc">Document</param>
    /// <param name="bic">BuiltInCategory</param>
    /// <param name="typeId">ForgeTypeId</param>
    /// <returns>A list of available type parameters data.</returns>
    public static List<ParameterData> GetTypeParameters(Autodesk.Revit.DB.Document Doc, BuiltInCategory bic, Autodesk.Revit.DB.ForgeTypeId typeId)
    {
      List<ParameterData> dataParam = new List<ParameterData>();
      FilteredElementCollector colElems
        = new FilteredElementCollector(Doc)
          .WhereElementIsElementType()
          .OfCategoryId(new ElementId(bic));
      
      // With no element types in the category, only the string defaults are returned. Unlike the
      // instance lookup, the instance defaults are not included here.
      if (!colElems.Any())
      {
        dataParam.AddRange(GetStringParameterDefaults());
        dataParam = dataParam.OrderBy(x => x.Name).ToList();
        return dataParam;
      }

      List<ElementId> lstParameterId = new List<ElementId>();

      // Every element type in the category is scanned, not just one sample, so parameters that
      // only some types carry are still found.
      foreach (ElementType elementType in colElems)
      {
        ElementType et = elementType as ElementType;
        if (et is null)
        {
          continue;
        }

        foreach (Autodesk.Revit.DB.Parameter p in et.GetOrderedParameters().Where(x => x.Definition.GetDataType().Equals(typeId)))
        {
          // lstParameterId records each parameter id already handled, so a parameter seen on one
          // type is not added again from the next type.
          if (lstParameterId.Contains(p.Id))
          {
            continue;
          }

          // A parameter with a positive id that is not shared is recorded as seen but never added.
          // Built-in and shared parameters that are not read-only are added, keyed by
          // p.Id.ToString(), which is the element id and not a GUID.
          if ((p.Id.IntegerValue > 0) && !(Doc.GetElement(p.Id) is Autodesk.Revit.DB.SharedParameterElement))
          {
            lstParameterId.Add(p.Id);
          }
          else
          {
            if (p.IsReadOnly)
            {
              continue;
            }

            ParameterData pd = new ParameterData();
            pd.Name = p.Definition.Name;
            pd.ParameterKey = p.Id.ToString();
            pd.Instance = false;
            pd.ParameterType = p.Definition.GetDataType();
            dataParam.Add(pd);
            lstParameterId.Add(p.Id);
          }
        }
      }

      return dataParam.OrderBy(x => x.Name).ToList();
    }

    /// <summary>
    /// Get type parameters of several categories.
    /// </summary>
    /// <param name="Doc">Document</param>
    /// <param name="bics">A set of BuiltInCategory.</param>
    /// <param name="typeId">ForgeTypeId</param>
    /// <returns>A list of available type parameters data.</returns>
    public static List<ParameterData> GetTypeParameters(Autodesk.Revit.DB.Document Doc, List<BuiltInCategory> bics, Autodesk.Revit.DB.ForgeTypeId typeId)
    {
      List<ParameterData> dataParam = new List<ParameterData>();
      // This does the same scan across several categories at once, but keys entries with the
      // scheme used elsewhere: the GUID for shared parameters and the integer id for built-in
      // ones.
      ElementMulticategoryFilter emf = new ElementMulticategoryFilter(bics);
      FilteredElementCollector colElems
        = new FilteredElementCollector(Doc)
          .WhereElementIsElementType()
          .WherePasses(emf);

      if (!colElems.Any())
      {
        dataParam.AddRange(GetStringParameterDefaults());
        dataParam = dataParam.OrderBy(x => x.Name).ToList();
        return dataParam;
      }

      List<ElementId> lstParameterId = new List<ElementId>();

      foreach (ElementType elementType in colElems)
      {
        ElementType et = elementType as ElementType;
        if (et is null)
        {
          continue;
        }

        foreach (Autodesk.Revit.DB.Parameter p in et.GetOrderedParameters().Where(x => x.Definition.GetDataType().Equals(typeId)))
        {
          // Read-only parameters are skipped before any key is built, so they are also never
          // recorded as seen.
          if (lstParameterId.Contains(p.Id) || p.IsReadOnly)
          {
            continue;
          }

          string strKey = "";
          if (p.Id.IntegerValue > 0)
          {
            SharedParameterElement pe = Doc.GetElement(p.Id) as SharedParameterElement;
            if (pe is not null)
            {
              strKey = pe.GuidValue.ToString();
            }
          }
          else
          {
            strKey = p.Id.IntegerValue.ToString();
          }

          // An empty key means a positive id that is not a shared parameter. Such parameters are
          // dropped without being recorded, so they are checked again on each later type.
          if (!string.IsNullOrEmpty(strKey))
          {
            ParameterData pd = new ParameterData();
            pd.Name = p.Definition.Name;
            pd.ParameterKey = strKey;
            pd.Instance = false;
            pd.ParameterType = p.Definition.GetDataType();
            dataParam.Add(pd);
            lstParameterId.Add(p.Id);
          }
        }
      }

      return dataParam.OrderBy(x => x.Name).ToList();
    }

    /// <summary>
    /// Get available parameters for multiple categories.
    /// </summary>
    /// <param name="Doc">Document</param>
    /// <param name="bics">A set of BuiltInCategory.</param>
    /// <returns>A list of parameter data.</returns>
    public static List<ParameterData> GetParameters(Autodesk.Revit.DB.Document Doc, List<BuiltInCategory> bics)
    {
      List<ParameterData> dataParam = new List<ParameterData>();

      ElementMulticategoryFilter filter = new ElementMulticategoryFilter(bics);
      FilteredElementCollector colElems
        = new FilteredElementCollector(Doc)
          .WhereElementIsNotElementType()
          .WherePasses(filter);
      
      if (!colElems.Any())
      {
        dataParam.AddRange(GetStringParameterDefaults());
        dataParam.AddRange(GetInstanceParameterDefaults());
        dataParam = dataParam.OrderBy(x => x.Name).ToList();
        return dataParam;
      }

      // Only the first element found across all the given categories is sampled, so parameters
      // that exist only in the other categories do not appear. Nothing is removed by name here.
      Element tempElem = colElems.FirstElement();
      GetParameters(dataParam, tempElem);

      ElementType tempElemType = Doc.GetElement(tempElem.GetTypeId()) as ElementType;
      GetParameters(dataParam, tempElemType);

      // The Type and Family entries are built first so that their own ParameterKey is the value
      // compared against the collected keys.
      ParameterData pdTypeParam = GetBuiltInData(BuiltInParameter.ELEM_TYPE_PARAM, false, Autodesk.Revit.DB.SpecTypeId.String.Text);
      if (!dataParam.Where(t => t.ParameterKey == pdTypeParam.ParameterKey).Any())
      {
        dataParam.Add(pdTypeParam);
      }

      ParameterData pdFamilyParam = GetBuiltInData(BuiltInParameter.ELEM_FAMILY_PARAM, false, Autodesk.Revit.DB.SpecTypeId.String.Text);
      if (!dataParam.Where(t => t.ParameterKey == pdFamilyParam.ParameterKey).Any())
      {
        dataParam.Add(pdFamilyParam);
      }

      return dataParam.OrderBy(x => x.Name).ToList();
    }

    /// <summary>
    /// Add available parameters to the parameter list.
    /// </summary>
    /// <param name="data">The parameter list.</param>
    /// <param name="elem">The element.</param>
    public static void GetParameters(List<ParameterData> data, Element elem)
    {
      // A null element adds nothing, so callers can pass a type lookup result without checking it
      // first.
      if (elem is null)
      {
        return;
      }

      foreach (Autodesk.Revit.DB.Parameter x in elem.GetOrderedParameters())
      {
        string strKey = "";
        // Positive ids belong to parameter elements. Only shared ones are kept, keyed by GUID.
        // Non-positive ids are built-in parameters, keyed by their integer.
        if (x.Id.IntegerValue > 0)
        {
          Autodesk.Revit.DB.SharedParameterElement pe = elem.Document.GetElement(x.Id) as Autodesk.Revit.DB.SharedParameterElement;
          if (pe is null)
          {
            continue;
          }

          strKey = pe.GuidValue.ToString();
        }
        else
        {
          strKey = x.Id.IntegerValue.ToString();
          // A built-in parameter that is not text is kept only if it has a display value on this
          // element. Text built-ins are kept even when empty.
          if ((x.Definition.GetDataType() != Autodesk.Revit.DB.SpecTypeId.String.Text))
          {
            if (x.AsValueString() is null)
            {
              continue;
            }
          }
        }
        
        // Parameters whose names begin with the resource string looked up here are left out of the
        // list.
        if (x.Definition.Name.StartsWith(ResourceStrings.LookupString(111313)))
        {
          continue;
        }

        ParameterData pd = new ParameterData();
        pd.Name = x.Definition.Name;
        pd.ParameterKey = strKey;
        // The Instance flag comes from the element passed in: false for an ElementType and true
        // otherwise. Calling this once with the instance and once with its type therefore tags
        // each group correctly.
        pd.Instance = !(elem is ElementType);
        pd.ParameterType = x.Definition.GetDataType();
        data.Add(pd);
      }
    }
    #endregion

    #region Filter
    /// <summary>
    /// Searches for filterable categories (all components that are not System Types) that the filter parameter's values can be assigned to.
    /// </summary>
    /// <param name="doc">Document</param>
    /// <param name="idParameter">ElementId of parameter defined in Document.</param>
    /// <returns>A list of ElementId of the filterable categories found for the parameter.</returns>
    public static List<ElementId> GetAllFilterableCategories(Autodesk.Revit.DB.Document doc, ElementId idParameter)
    {
      List<ElementId> lstCategoryId = new List<ElementId>();
      // An invalid parameter id adds walls, electrical fixtures and duct terminals up front. The
      // category scan below still runs after that.
      if (idParameter == ElementId.InvalidElementId)
      {
        lstCategoryId.Add(new ElementId(BuiltInCategory.OST_Walls));
        lstCategoryId.Add(new ElementId(BuiltInCategory.OST_ElectricalFixtures));
        lstCategoryId.Add(new ElementId(BuiltInCategory.OST_DuctTerminal));
      }

      foreach (ElementId idCat in ParameterFilterUtilities.GetAllFilterableCategories())
      {
        Category catSrv = Category.GetCategory(doc, idCat);
        // Only model categories are considered, and those listed in ExcludedCategoryIds are
        // skipped.
        if (catSrv is null || (catSrv.CategoryType != CategoryType.Model) || ExcludedCategoryIds.Contains(idCat))
        {
          continue;
        }

        ICollection<ElementId> cats = new List<ElementId>() {idCat};
        IList<ElementId> pars = new List<ElementId>() {idParameter};

        // Each category is tested on its own with the single parameter. The category is accepted
        // only when Revit reports no inapplicable parameters for that pair.
        if (ParameterFilterUtilities.GetInapplicableParameters(doc, cats, pars).Any())
        {
          continue;
        }

        lstCategoryId.Add(idCat);
      }

      return lstCategoryId;
    }

    /// <summary>
    /// Searches for filterable categories (all components that are not System Types) that the filter parameters' values can be assigned to.
    /// </summary>
    /// <param name="doc">Document</param> 
    /// <param name="idParameters">The list of ElementId of parameters defined in Document.</param>
    /// <returns>A list of ElementId of the filterable categories found for the parameters.</returns>
    public static List<ElementId> GetAllFilterableCategories(Autodesk.Revit.DB.Document doc, List<ElementId> idParameters)
    {
      List<ElementId> lstCategoryId = new List<ElementId>();
      foreach (ElementId idParameter in idParameters)
      {
        if (idParameter == ElementId.InvalidElementId)
        {
          lstCategoryId.Add(new ElementId(BuiltInCategory.OST_Walls));
          lstCategoryId.Add(new ElementId(BuiltInCategory.OST_ElectricalFixtures));
          lstCategoryId.Add(new ElementId(BuiltInCategory.OST_DuctTerminal));
        }

        foreach (ElementId idCat in ParameterFilterUtilities.GetAllFilterableCategories())
        {
          Category catSrv = Category.GetCategory(doc, idCat);
          if (catSrv is null || (catSrv.CategoryType != CategoryType.Model) || ExcludedCategoryIds.Contains(idCat))
          {
            continue;
          }

          ICollection<ElementId> cats = new List<ElementId>() { idCat };
          IList<ElementId> pars = new List<ElementId>() { idParameter };

          if (ParameterFilterUtilities.GetInapplicableParameters(doc, cats, pars).Any())
          {
            continue;
          }

          lstCategoryId.Add(idCat);
        }
      }

      // The same category can be found for several parameters or added by the fixed list, so
      // Distinct keeps one copy of each id in first-seen order.
      return lstCategoryId.Distinct().ToList();
    }
    #endregion

    #region Others
    // Sorting.
    public static List<CodeStructure> SortData(IEnumerable<CodeStructure> data)
    {
      // OrderBy is a stable sort, so items that SortByStringComparer treats as equal keep their
      // input order.
      var sorted = data.OrderBy(n => n.DisplayPriSys, new SortByStringComparer()).ToList();
      return sorted;
    }
    
    // Getting linked documents.
    public static IList<RevitLinkInstance> GetRVTLinkedInstances(Autodesk.Revit.DB.Document doc)
    {
      var allLinks = new FilteredElementCollector(doc).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>();
      IList<RevitLinkInstance> avalLinks = new List<RevitLinkInstance>();
      foreach (RevitLinkInstance item in allLinks)
      {
        // A link with no loaded document is skipped first, since the status checks below are only
        // needed for links that do have a document.
        Autodesk.Revit.DB.Document linkDoc = item.GetLinkDocument();
        if (linkDoc is null)
        {
          continue;
        }

        RevitLinkType rvtLinkType = doc.GetElement(item.GetTypeId()) as RevitLinkType;
        // The link type must exist and must not be unloaded locally. When it is an external file
        // reference, a status of NotFound or Unloaded also excludes the instance.
        if (!(rvtLinkType is null) && !rvtLinkType.LocallyUnloaded)
        {
          if (rvtLinkType.IsExternalFileReference())
          {
            LinkedFileStatus status = rvtLinkType.GetExternalFileReference().GetLinkedFileStatus();
            if (status.Equals(LinkedFileStatus.NotFound))
            {
              continue;
            }
            if (status.Equals(LinkedFileStatus.Unloaded))
            {
              continue;
            }
          }

          avalLinks.Add(item);
        }
      }

      return avalLinks;
    }

    // Determine the inherit priority level of reference data.
    public static void GetRefPriSys(CodeStructure item, CodeTrackerStorageEx settings)
    {
      ParameterData paramData = settings.IdRefPriSysClass;
      // If the configured parameter is a type parameter but the item has no element type,
      // DefaultPriSysClassData is read instead, because the configured parameter would have
      // nothing to be read from.
      if ((!settings.IdRefPriSysClass.Instance) && (item.ElementType is null))
      {
        paramData = DefaultPriSysClassData;
      }
      string strSysCode;
      // If no value can be read, the item is left exactly as it was.
      if (!GetParameterDataValue(item, PropertyId.RefPriSysClass, paramData, out strSysCode))
      {
        return;
      }

      string PriSysClass = "";
      string RefPriSysNo1 = "";
      string RefPriSysNo2 = "";
      // The value is split into a class code and two sub-numbers. Nothing is set unless the split
      // succeeds and the class is a known key in CodeItemSelectors.CodeLookup.
      if (DecomposeString(strSysCode, out PriSysClass, out RefPriSysNo1, out RefPriSysNo2))
      {
        if (CodeItemSelectors.CodeLookup.ContainsKey(PriSysClass))
        {
          item.RefPriSysClass = PriSysClass;
          item.ParameterStatus.RefPriSysClassLocked = true;

          // The sub-numbers are only applied when the settings name _SubDivision for them, and the
          // second is nested inside the first. For example, a first part of six characters fails
          // the five-character limit, so neither number is set, but the class stays set and
          // locked.
          if (settings.IdRefPriSysNo1.Name == _SubDivision)
          {
            if (RefPriSysNo1.Length <= 5)
            {
              item.RefPriSysNo1 = RefPriSysNo1;
              // The lock flags are set only for non-empty parts. An empty first number is still
              // copied onto the item but stays unlocked.
              item.ParameterStatus.RefPriSysNo1Locked = !string.IsNullOrEmpty(RefPriSysNo1);

              if (settings.IdRefPriSysNo2.Name == _SubDivision)
              {
                if (RefPriSysNo2.Length <= 5)
                {
                  item.RefPriSysNo2 = RefPriSysNo2;
                  item.ParameterStatus.RefPriSysNo2Locked = !string.IsNullOrEmpty(RefPriSysNo2);
                }
              }
            }
          }
        }
      }
    }
    #endregion
  }
}
