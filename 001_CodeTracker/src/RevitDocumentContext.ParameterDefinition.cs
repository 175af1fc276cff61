/*
 * Holds the settings for one Revit parameter definition: name, spec type, GUID, target categories,
 * description, boolean flags and parameter group. The constructor assigns each argument to a
 * matching property, and every argument after the GUID has a default.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

internal partial class RevitDocumentContext
{
    /// <summary>
    /// 参数映射配置类
    /// </summary>
    private partial class ParameterDefinition
    {
        private string name = string.Empty;
        /// <summary>
        /// Starts as the plain text spec, the same type a caller gets by passing
        /// SpecTypeId.String.Text.
        /// </summary>
        private ForgeTypeId dataType = SpecTypeId.String.Text;
        private Guid guid = Guid.Empty;
        /// <summary>
        /// Starts as an empty list, but the constructor assigns Categories from categoryIds, whose
        /// default is null.
        /// </summary>
        private List<ElementId> categories = new List<ElementId>();
        private string description = string.Empty;
        private bool userModifiable = true;
        private bool visible = true;
        private bool allowVaryBetweenGroups = true;
        private bool isInstance = true;
        private BuiltInParameterGroup parameterGroup = BuiltInParameterGroup.PG_DATA;

        public ParameterDefinition(string name, ForgeTypeId parameterType, Guid guid,
            List<ElementId> categoryIds = null, bool isInstance = true,
            string description = "", bool userModifiable = true, bool allowVaryBetweenGroups = true,
            bool enabled = false,
            bool visible = true,
            BuiltInParameterGroup builtInParameterGroup = BuiltInParameterGroup.PG_DATA)
        {
            Name = name;
            DataType = parameterType;
            Guid = guid;
            Categories = categoryIds;
            Description = description;
            UserModifiable = userModifiable;
            AllowVaryBetweenGroups = allowVaryBetweenGroups;
            // The enabled argument defaults to false, unlike every other boolean option here,
            // which defaults to true.
            Enabled = enabled;
            Visible = visible;
            IsInstance = isInstance;
            ParameterGroup = builtInParameterGroup;
        }
    }
}
