/*
 * Finds or creates shared parameter definitions and binds them to categories in a document's
 * binding map. The application's SharedParametersFilename is temporarily pointed at another file
 * and restored in a finally block. AttachSharedParameter reads the file beside the assembly and
 * creates a text-typed definition when the name is missing. It then either rebinds an existing
 * same-named map entry or inserts a new one. For instance bindings it tries to let values vary
 * between groups unless the data type is in NonVaryingParameterTypes. IsAvailable separately
 * reports whether a workshared element can be edited.
 */
using Autodesk.Revit.DB;
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace CommonUtils
{
    public class SharedParameterUtilManual
    {
        /// <summary>
        /// Matches the name exactly across every group of the given file and returns the first
        /// match's GUID, throwing when the file cannot be opened or no definition has that name.
        /// </summary>
        public static Guid GetParameterGUID(Document rvtDoc, string fileName, string parameterName)
        {
            // The application-wide setting is saved first so the finally block can put it back
            // even when an exception is thrown.
            string originalFileName = rvtDoc.Application.SharedParametersFilename;
            rvtDoc.Application.SharedParametersFilename = fileName;
            try
            {
                DefinitionFile spFile = rvtDoc.Application.OpenSharedParameterFile();
                if (spFile == null)
                {
                    throw new Exception("SharedParameterFile " + fileName + " not found");
                }
                // Flattens every group's definitions into one lazy sequence; the group is paired
                // in but then dropped, and Count and First each enumerate it again.
                var extDef = spFile.Groups.SelectMany(g => g.Definitions.Cast<ExternalDefinition>(), (g, d) => new { Group = g, Definition = d }).Where(item => item.Definition.Name == parameterName).Select(item => item.Definition);
                if (extDef == null || extDef.Count() < 1)
                {
                    throw new Exception("Definition " + parameterName + " not found");
                }
                return extDef.First().GUID;
            }
            finally
            {
                rvtDoc.Application.SharedParametersFilename = originalFileName;
            }
        }

        private static string GetCachedSharedParameterFile()
        {
            // Joins the loaded assembly's directory and the file name with a backslash.
            return Path.GetDirectoryName(typeof(SharedParameterUtilManual).Assembly.Location) + @"\SharedParametersFile.txt";
        }

        /// <summary>
        /// Data types for which AttachSharedParameter never calls SetAllowVaryBetweenGroups; the
        /// list is public and mutable, so changes affect later calls.
        /// </summary>
        public static List<ForgeTypeId> NonVaryingParameterTypes = new List<ForgeTypeId>()
        {
            SpecTypeId.Angle, SpecTypeId.Int.Integer, SpecTypeId.Slope, SpecTypeId.Number,
            SpecTypeId.Boolean.YesNo, SpecTypeId.Length,
        };

        /// <summary>
        /// Returns false when a same-named entry already exists, even after rebinding it, or when
        /// another user owns the new parameter element; otherwise it returns true once Insert has
        /// been called, whatever Insert returned.
        /// </summary>
        public static bool AttachSharedParameter(Document rvtDoc, string paramName, CategorySet paramCategories, BuiltInParameterGroup group, bool instanceBinding,
                                                 BindingMap map, bool userModifiable = true, bool visible = true)
        {
            string originalFileName = rvtDoc.Application.SharedParametersFilename;
            rvtDoc.Application.SharedParametersFilename = GetCachedSharedParameterFile();
            ExternalDefinition extDef;
            try
            {
                DefinitionFile spFile = rvtDoc.Application.OpenSharedParameterFile();
                if (spFile == null)
                {
                    throw new Exception("Shared parameter file not found");
                }

                var extDefs = spFile.Groups.SelectMany(g => g.Definitions.Cast<ExternalDefinition>(), (g, d) => new { Group = g, Definition = d })
                    .Where(item => item.Definition.Name == paramName).Select(item => item.Definition);

                // A missing name gets a new text definition with a fresh GUID in the file's first
                // group; First throws if the file has no groups.
                if (extDefs == null || extDefs.Count() < 1)
                {
                    ExternalDefinitionCreationOptions option = new ExternalDefinitionCreationOptions(paramName, SpecTypeId.String.Text);
                    option.UserModifiable = userModifiable;
                    option.Visible = visible;
                    option.GUID = Guid.NewGuid();
                    extDef = spFile.Groups.First().Definitions.Create(option) as ExternalDefinition;
                }
                else
                {
                    extDef = extDefs.First();
                }
            }
            finally
            {
                rvtDoc.Application.SharedParametersFilename = originalFileName;
            }

            Binding b = null;

            // The binding is built before scanning the map because both ReInsert and Insert use
            // it.
            if (instanceBinding)
            {
                b = rvtDoc.Application.Create.NewInstanceBinding(paramCategories);
            }
            else
            {
                b = rvtDoc.Application.Create.NewTypeBinding(paramCategories);
            }

            CategorySet cats = rvtDoc.Application.Create.NewCategorySet();

            DefinitionBindingMapIterator iterator = map.ForwardIterator();
            while (iterator.MoveNext())
            {
                // Existing entries match case-insensitively, whereas the file lookup above matches
                // exactly.
                if (paramName.Equals(iterator.Key.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    var existingBinding = (ElementBinding)iterator.Current;
                    InternalDefinition existingDefinition = iterator.Key as InternalDefinition ;

                    // Sorted id lists make category order irrelevant, so ids -2000011 and -2000014
                    // in either order both give "-2000014,-2000011".
                    var existingCategoryNamesHash = GetCategorySetHash(existingBinding.Categories);
                    var newCategoryNamesHash = GetCategorySetHash(paramCategories);

                    if (existingCategoryNamesHash != newCategoryNamesHash)
                    {
                        map.ReInsert(existingDefinition, b, group);
                    }

                    if (instanceBinding && !existingDefinition.VariesAcrossGroups 
                        && !NonVaryingParameterTypes.Contains(existingDefinition.GetDataType()))
                    {
                        // Failures here are swallowed so the rebinding above still stands.
                        try
                        {
                            existingDefinition.SetAllowVaryBetweenGroups(rvtDoc, true);
                        }
                        catch { }
                    }
                    return false;
                }
            }
            var setParameter = map.Insert(extDef, b, group);
            if (instanceBinding && setParameter == true)
            {
                // The definition's GUID finds the document element that Insert just created.
                SharedParameterElement spElem = SharedParameterElement.Lookup(rvtDoc, extDef.GUID);
                string owner = String.Empty;
                if (rvtDoc.IsWorkshared)
                {
                    // Ensure the parameter is editable
                    if (WorksharingUtils.GetCheckoutStatus(rvtDoc, spElem.Id, out owner) == CheckoutStatus.OwnedByOtherUser)
                    {
                        return false;
                    }
                }
                InternalDefinition updateDef = spElem.GetDefinition();
                try
                {
                    if (!updateDef.VariesAcrossGroups && !NonVaryingParameterTypes.Contains(updateDef.GetDataType()))
                    {
                        updateDef.SetAllowVaryBetweenGroups(rvtDoc, true);
                    }
                }
                catch
                { }

            }

            return true;
        }

        /// <summary>
        /// Non-workshared documents always return true. Workshared ones return false when central
        /// holds a newer or deleted copy, or when another user has the element checked out.
        /// </summary>
        public static bool IsAvailable(Document doc, ElementId elemId, out string message)
        {
            message = String.Empty;
            if (doc.IsWorkshared)
            {
                ModelUpdatesStatus modelStatus = WorksharingUtils.GetModelUpdatesStatus(doc, elemId);

                switch (modelStatus)
                {
                    case ModelUpdatesStatus.UpdatedInCentral:
                    case ModelUpdatesStatus.DeletedInCentral:
                        message += modelStatus.ToString() + @" in Central" + elemId.IntegerValue.ToString() + @", Please save coordinates first!";
                        return false;
                }

                // The out argument replaces message with the checkout owner, and the suffix is
                // then appended to it.
                if (WorksharingUtils.GetCheckoutStatus(doc, elemId, out message) == CheckoutStatus.OwnedByOtherUser)
                {
                    message = message + @" is requiring to modified";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds an order-free key from category ids with duplicates collapsed, so ids 3, 1, 3, 2
        /// give "1,2,3".
        /// </summary>
        private static string GetCategorySetHash(CategorySet a)
        {
            var hash = new SortedSet<int>();
            foreach (Category category in a)
            {
                hash.Add(category.Id.IntegerValue);
            }

            return string.Join(",", hash);
        }
    }

}
