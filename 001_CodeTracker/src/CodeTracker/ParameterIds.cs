/*
 * Holds the fixed Guids of the TFM shared parameters and groups them, with their names, specs and
 * binding kinds, into three private lists. An instance is tied to one document, and its bind
 * methods pass a slice of those lists to BindParameters. BindParameters finds the entries not yet
 * bound and writes their definitions into an emptied temporary shared-parameter file. It then
 * inserts all the bindings in one transaction and finally restores the application's own
 * shared-parameter file. Because BindParameters starts its own Transaction, a caller must not hold
 * an open transaction on the document when something is missing, since Revit allows only one at a
 * time.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CodeTracker
{
    /// <summary>
    /// The TFM shared parameters (their fixed Guids, names and types), and the calls that bind them into a document.
    /// </summary>
    public class ParameterIds
    {
        /// <summary>
        /// Each Guid becomes the GUID of the definition that BindParameters creates. IsBound finds
        /// parameters by Guid alone, so a changed value makes a parameter already in a document
        /// look unbound, and the next bind call tries to bind it again.
        /// </summary>
        public static readonly Guid RefComplex = new Guid("fb095c70-1753-4e81-9ead-6e8e7e68e01a");
        public static readonly Guid RefPriSysLoc = new Guid("2a58a382-3abb-494b-8abc-f2cfd7bb5fd1");
        public static readonly Guid RefPriSysComp = new Guid("a45ca0b7-78a4-4dbf-948f-ae434dbd442e");
        public static readonly Guid RefPriSysClass = new Guid("933beed3-d1a1-4e37-bf3d-861d982d06b1");
        public static readonly Guid RefPriSysNo1 = new Guid("0cfc9e9e-e865-48cb-95bb-4126c8800dec");
        public static readonly Guid RefPriSysNo2 = new Guid("ba9df185-3e17-4074-b7b0-6f8585861b5c");
        public static readonly Guid RefCompClass = new Guid("8e6a5801-aab6-4ff2-8d75-7613780c9245");
        public static readonly Guid RefCompOccNo = new Guid("8e341016-db52-488e-bd18-7e00b05fccdf");
        public static readonly Guid RefCompTypeNo1 = new Guid("e3ae2971-5b08-4370-9c6b-04caaff6e845");
        public static readonly Guid RefCompTypeNo2 = new Guid("75fb9fa9-0a85-4885-9df9-e2433e1b1cf1");
        public static readonly Guid RefString = new Guid("a3721010-50d3-4237-b9b0-57501e756fcd");
        /// <summary>
        /// The occurrence and type reference fields belong to CodeParameters like the ones above,
        /// so BindTFMParameters binds them and IsTFMProjectParameterExist checks them.
        /// </summary>
        public static readonly Guid RefPriSysOcc = new Guid("75ff09b0-cbb1-42f0-97ac-128a955efa29");
        public static readonly Guid RefCompOcc = new Guid("7d7e38ab-d014-4323-8e17-d221f26ca644");
        public static readonly Guid RefCompType = new Guid("d9357dd5-c143-489d-9a99-c58f20addb23");
        public static readonly Guid RefStringHist1 = new Guid("d291caa0-5eb0-4d61-9845-db95a5671459");
        public static readonly Guid RefStringHist2 = new Guid("5cc3a793-e08f-4f0b-a16a-61e4d1be9318");
        /// <summary>checked by the user (Yes/No)</summary>
        public static readonly Guid TFM_Checked = new Guid("84b163f4-83f1-4321-b004-b74999d75892");
        /// <summary>override of the system class, number 1 and 2</summary>
        public static readonly Guid RefPriSysOverride = new Guid("92d09347-5d9b-415c-abcb-fb72fefed73e");
        /// <summary>override of the component class, type number 1 and 2</summary>
        public static readonly Guid RefCompOverride = new Guid("dcc4bfa0-b62e-453f-83d1-09ce3452c43f");
        /// <summary>
        /// The excluded pair is bound differently: the instance flag gets an instance binding,
        /// while the type flag and the exclusion code get type bindings in CodeParameters.
        /// </summary>
        public static readonly Guid ExcludedInstance = new Guid("034189ba-6475-4cb0-9dde-0f5940fcbfb2");
        public static readonly Guid ExcludedType = new Guid("600168af-7172-4bac-ae85-ee5a13bb37be");
        public static readonly Guid ExclusionCode = new Guid("5848aa51-4121-45fd-9d8c-e2f52ade5a37");
        /// <summary>IFC reference</summary>
        public static readonly Guid IfcReference = new Guid("39f68df6-c90f-4819-8b42-10825c79cdd0");
        /// <summary>IFC name</summary>
        public static readonly Guid IfcName = new Guid("3c28e972-2b04-4f45-9690-9360f079905e");
        /// <summary>IFC presentation layer</summary>
        public static readonly Guid IfcPresentationLayer = new Guid("661db330-38c2-4f3a-808d-93eca5b4772a");
        /// <summary>IFC classification</summary>
        public static readonly Guid ClassificationCode = new Guid("dbe07bc0-c8a7-4376-bf2b-a830e0679641");
        /// <summary>
        /// ProjectAcronym is the only entry of kind Project, so GetCategories binds it to project
        /// information alone and to none of the model categories.
        /// </summary>
        public static readonly Guid ProjectAcronym = new Guid("8910823d-72eb-4787-8888-91c38e85ceac");
        /// <summary>
        /// From here the manual-code fields belong to OtherParameters. TFM_Manual_Types is the only
        /// entry of that list with a type binding.
        /// </summary>
        public static readonly Guid TFM_Category = new Guid("1185473c-4c91-4739-92f1-cd7a8ec8933a");
        public static readonly Guid TFM_Manual = new Guid("3e2579df-0dc7-4882-8961-7f5f7f847ab1");
        public static readonly Guid TFM_Manual_Text = new Guid("89a7e92b-7fbe-41ab-a31d-2677a14a9ca9");
        public static readonly Guid TFM_Manual_Split = new Guid("dc401f86-bf84-4616-a922-e956859de876");
        public static readonly Guid TFM_Manual_Split_Notes = new Guid("9c1590c3-7da8-4e69-9f69-dd8b1937f5f8");
        public static readonly Guid TFM_Manual_Types = new Guid("e34c22f9-a4c7-44db-94bf-af6cd3b7d043");
        /// <summary>
        /// The definition created for this Guid is named IfcExportAs in TagParameters, not
        /// IfcOverride, and that name is the one a document shows.
        /// </summary>
        public static readonly Guid IfcOverride = new Guid("cee8e45f-a8bc-4d91-b733-598a41814cfa");
        /// <summary>
        /// TagParameters gives every one of these payment and mission fields, including TFIsPaid
        /// and TFHasWarning, the Text spec, so they hold strings rather than numbers or Yes/No
        /// values.
        /// </summary>
        public static readonly Guid TFMissionID = new Guid("ef7232e2-be55-4a16-9712-c7aa32600b48");
        public static readonly Guid TFMissionIDCounter = new Guid("197deebd-e71d-4589-ab1b-150629049304");
        public static readonly Guid TFMissionName = new Guid("af43eced-1953-4ade-a78c-6e55e863b08b");
        public static readonly Guid TFPaymentInfoCategory = new Guid("1025278c-7e1d-48bd-b39c-8f0d6f777f4b");
        public static readonly Guid TFPaymentInfoGroup = new Guid("5d0aa0c7-db07-4361-887f-4d54ba197735");
        public static readonly Guid TFPaymentInfoItem = new Guid("cb16181d-80b0-4486-9668-585966cdb4e4");
        public static readonly Guid TFPaymentInfoOverrideReason = new Guid("9326583a-e83c-4404-964b-7e7fb06b9948");
        public static readonly Guid TFPaymentInfoUnit = new Guid("ce9aba87-6bf4-442b-a250-e868f9f8514c");
        public static readonly Guid TFPaymentInfoPrice = new Guid("3c28440a-bd40-41dd-977a-8b2443d465f5");
        public static readonly Guid TFPayoutInfoOperator = new Guid("201b35f9-594c-4fcd-a6b4-7b5393337f3d");
        public static readonly Guid TFPaymentInfoCalculated = new Guid("9c1f2763-1e06-44c0-b1ca-5adf3074ba5d");
        public static readonly Guid TFIsPaid = new Guid("d9145258-e462-45cd-b3ef-cf6fac551b01");
        public static readonly Guid TFHasWarning = new Guid("68e4d868-3ac0-41c3-8185-b52b3f73d4b0");
        public static readonly Guid TFPaymentInfoCounter = new Guid("14159917-76b2-4f6d-b08d-1fc21b1efd69");
        /// <summary>
        /// The geometry fields and the ones below up to NGA_Global_SR_Possible belong to
        /// OtherParameters with the Text spec and instance binding.
        /// </summary>
        public static readonly Guid GEOMETRY_AREA_PARAM = new Guid("2d13acf2-b493-4832-b2ed-714dcadab065");
        public static readonly Guid GEOMETRY_PERIMETER_PARAM = new Guid("60750e4d-b22f-477c-9479-891945daf81d");
        public static readonly Guid GEOMETRY_MARK_PARAM = new Guid("6b4c13c8-31b1-4853-9539-0f37616ab691");
        public static readonly Guid GEOMETRY_TYPE_PARAM = new Guid("209fe504-8e92-431f-83f3-095133bca923");
        public static readonly Guid NGS = new Guid("974d9c6d-5a6d-4a08-aa42-2fc9c8ae9a75");
        public static readonly Guid Project_Number = new Guid("a4554a32-ba20-4d66-ac2f-6f3ddababeb1");
        public static readonly Guid SequenceID = new Guid("47719113-5224-45e5-828d-acbeed267301");
        public static readonly Guid Parameter_Set = new Guid("708a3810-c16b-45ef-bd9e-b85863865b39");
        public static readonly Guid NGA_Global_SR_Possible = new Guid("1db2792d-4c52-4aaf-8fcd-be016642c3f3");
        /// <summary>MMI (model maturity index) level, set by the MMI Status buttons</summary>
        public static readonly Guid MMI = new Guid("c9f1d5a2-3b7e-4e0a-9a61-5d2f8e4b7c13");

        /// <summary>
        /// Chooses the binding. Type gives a type binding. Instance and Project both give instance
        /// bindings, and Project differs only in its category set, which GetCategories limits to
        /// project information.
        /// </summary>
        private enum BindingKind
        {
            Instance,
            Type,
            Project,
        }

        /// <summary>
        /// Immutable description of one shared parameter. Guid, Name and Spec go into the
        /// ExternalDefinitionCreationOptions, and Kind picks the binding and the categories.
        /// </summary>
        private class TFMParameter
        {
            public TFMParameter(Guid guid, string name, ForgeTypeId spec, BindingKind kind)
            {
                Guid = guid;
                Name = name;
                Spec = spec;
                Kind = kind;
            }

            public Guid Guid { get; }
            public string Name { get; }
            public ForgeTypeId Spec { get; }
            public BindingKind Kind { get; }
        }

        /// <summary>The parameters the classification reads and writes.</summary>
        private static readonly List<TFMParameter> CodeParameters = new List<TFMParameter>
        {
            new TFMParameter(RefComplex, "TFM_RefComplex", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefPriSysLoc, "TFM_RefPriSysLoc", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefPriSysComp, "TFM_RefPriSysComp", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefPriSysClass, "TFM_RefPriSysClass", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefPriSysNo1, "TFM_RefPriSysNo1", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefPriSysNo2, "TFM_RefPriSysNo2", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefCompClass, "TFM_RefCompClass", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefCompOccNo, "TFM_RefCompOccNo", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefCompTypeNo1, "TFM_RefCompTypeNo1", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefCompTypeNo2, "TFM_RefCompTypeNo2", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefString, "TFM_RefString", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefPriSysOcc, "TFM_RefPriSysOcc", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefCompOcc, "TFM_RefCompOcc", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefCompType, "TFM_RefCompType", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefStringHist1, "TFM_RefStringHist1", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefStringHist2, "TFM_RefStringHist2", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFM_Checked, "TFM_Checked", SpecTypeId.Boolean.YesNo, BindingKind.Instance),
            new TFMParameter(RefPriSysOverride, "TFM_RefPriSysOverride", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(RefCompOverride, "TFM_RefCompOverride", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(ExcludedInstance, "TFM_Excluded", SpecTypeId.Boolean.YesNo, BindingKind.Instance),
            new TFMParameter(ExcludedType, "TFM_Excluded_Types", SpecTypeId.Boolean.YesNo, BindingKind.Type),
            new TFMParameter(ExclusionCode, "TFM_ExclusionCode", SpecTypeId.String.Text, BindingKind.Type),
            new TFMParameter(IfcReference, "IfcReference", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(IfcName, "IfcName", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(IfcPresentationLayer, "IfcPresentationLayer", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(ClassificationCode, "ClassificationCode", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(ProjectAcronym, "TFM_ProjectAcronym", SpecTypeId.String.Text, BindingKind.Project),
        };

        /// <summary>The parameters the tagging commands write.</summary>
        private static readonly List<TFMParameter> TagParameters = new List<TFMParameter>
        {
            new TFMParameter(IfcOverride, "IfcExportAs", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFMissionID, "TFMissionID", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFMissionIDCounter, "TFMissionIDCounter", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFMissionName, "TFMissionName", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFPaymentInfoCategory, "TFPaymentInfoCategory", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFPaymentInfoGroup, "TFPaymentInfoGroup", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFPaymentInfoItem, "TFPaymentInfoItem", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFPaymentInfoOverrideReason, "TFPaymentInfoOverrideReason", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFPaymentInfoUnit, "TFPaymentInfoUnit", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFPaymentInfoPrice, "TFPaymentInfoPrice", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFPayoutInfoOperator, "TFPayoutInfoOperator", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFPaymentInfoCalculated, "TFPaymentInfoCalculated", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFIsPaid, "TFIsPaid", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFHasWarning, "TFHasWarning", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFPaymentInfoCounter, "TFPaymentInfoCounter", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(MMI, "MMI", SpecTypeId.String.Text, BindingKind.Instance),
        };

        /// <summary>The parameters of manual codes and of other tools.</summary>
        private static readonly List<TFMParameter> OtherParameters = new List<TFMParameter>
        {
            new TFMParameter(TFM_Category, "TFM_Category", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFM_Manual, "TFM_Manual", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFM_Manual_Text, "TFM_Manual_Text", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFM_Manual_Split, "TFM_Manual_Split", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFM_Manual_Split_Notes, "TFM_Manual_Split_Notes", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(TFM_Manual_Types, "TFM_Manual_Types", SpecTypeId.String.Text, BindingKind.Type),
            new TFMParameter(GEOMETRY_AREA_PARAM, "GEOMETRY_AREA_PARAM", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(GEOMETRY_PERIMETER_PARAM, "GEOMETRY_PERIMETER_PARAM", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(GEOMETRY_MARK_PARAM, "GEOMETRY_MARK_PARAM", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(GEOMETRY_TYPE_PARAM, "GEOMETRY_TYPE_PARAM", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(NGS, "NGS", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(Project_Number, "Project_Number", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(SequenceID, "SequenceID", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(Parameter_Set, "Parameter_Set", SpecTypeId.String.Text, BindingKind.Instance),
            new TFMParameter(NGA_Global_SR_Possible, "NGA_Global_SR_Possible", SpecTypeId.String.Text, BindingKind.Instance),
        };

        /// <summary>
        /// Every instance method looks up, binds and opens its transaction in this one document.
        /// </summary>
        public ParameterIds(Document doc)
        {
            Document = doc;
        }

        public Document Document { get; }

        /// <summary>The Guids of all TFM shared parameters.</summary>
        public static IEnumerable<Guid> AllSharedParamGUIDs =>
            CodeParameters.Concat(TagParameters).Concat(OtherParameters).Select(p => p.Guid);

        /// <summary>Makes sure that the TFM code parameters are bound (for the schedules).</summary>
        public bool BindTFMParameters()
        {
            // Returns true at once when all CodeParameters are bound; otherwise binds the missing
            // ones and returns false if any Insert failed.
            return BindParameters(CodeParameters);
        }

        /// <summary>Makes sure that the location parameters of the zone division are bound.</summary>
        public bool BindLocationParameters()
        {
            // Binds at most two entries of CodeParameters. RefPriSysLoc also gets the
            // project-information category, so it can be set on the project as well.
            return BindParameters(CodeParameters.Where(p => p.Guid == RefComplex || p.Guid == RefPriSysLoc));
        }

        /// <summary>Makes sure that the parameters of the tagging commands are bound.</summary>
        public bool HasTFMProjectParameters()
        {
            // Binds the TagParameters list, with the same result rules as BindTFMParameters; it
            // creates parameters rather than only checking for them.
            return BindParameters(TagParameters);
        }

        /// <summary>Tells whether all TFM code parameters are bound in the document.</summary>
        public bool IsTFMProjectParameterExist()
        {
            // Only checks and never writes. It is true only when every CodeParameters entry has
            // both a shared parameter element and a binding in the document.
            return CodeParameters.All(p => IsBound(p.Guid));
        }

        /// <summary>
        /// Both steps are needed: a shared parameter element found in the document whose definition
        /// has no entry in ParameterBindings still counts as unbound.
        /// </summary>
        private bool IsBound(Guid guid)
        {
            SharedParameterElement sharedParameter = SharedParameterElement.Lookup(Document, guid);
            return sharedParameter != null && Document.ParameterBindings[sharedParameter.GetDefinition()] != null;
        }

        /// <summary>Binds the parameters that are not bound yet, through a shared-parameter file of their own.</summary>
        private bool BindParameters(IEnumerable<TFMParameter> parameters)
        {
            // The missing set is taken before anything changes. When it is empty, the
            // shared-parameter file and the transaction are never touched, so repeated calls after
            // a successful bind do no work.
            var missing = parameters.Where(p => !IsBound(p.Guid)).ToList();
            if (!missing.Any())
            {
                return true;
            }
            Application app = Document.Application;
            // Kept so the finally block can hand the user's shared-parameter file setting back to
            // the application, whatever happens in between.
            string originalFile = app.SharedParametersFilename;
            string file = Path.Combine(Path.GetTempPath(), "TFMSharedParameters.txt");
            // Opening the StreamWriter with append false creates or empties the temporary file.
            // Each call therefore starts from a file holding no groups before it creates the TFM
            // group.
            new StreamWriter(file, false).Close();
            // Accumulated with &=, so one failed Insert makes the result false while the other
            // bindings are still inserted and committed. For example, with three missing entries
            // and a false second Insert, the first and third are bound and false is returned.
            bool bound = true;
            try
            {
                // OpenSharedParameterFile opens the file named by SharedParametersFilename, so the
                // switch must come first for the definitions to go into the temporary file.
                app.SharedParametersFilename = file;
                DefinitionGroup group = app.OpenSharedParameterFile().Groups.Create("TFM");
                using (Transaction t = new Transaction(Document, "Bind TFM Parameters"))
                {
                    t.Start();
                    foreach (TFMParameter parameter in missing)
                    {
                        // Setting GUID makes the definition carry the fixed Guid, which is what
                        // IsBound looks up on later calls.
                        var options = new ExternalDefinitionCreationOptions(parameter.Name, parameter.Spec) { GUID = parameter.Guid };
                        Definition definition = group.Definitions.Create(options);
                        CategorySet categories = GetCategories(app, parameter);
                        Binding binding = parameter.Kind == BindingKind.Type
                            ? (Binding)app.Create.NewTypeBinding(categories)
                            : app.Create.NewInstanceBinding(categories);
                        // ParameterBindings.Insert reports success as a bool and does not throw on
                        // failure, so its result is all that marks a failed binding.
                        bound &= Document.ParameterBindings.Insert(definition, binding);
                    }
                    // One commit covers all missing parameters together.
                    t.Commit();
                }
            }
            finally
            {
                // Runs even when creating definitions or the transaction throws, so the
                // application is never left pointing at the temporary file.
                app.SharedParametersFilename = originalFile;
            }
            return bound;
        }

        /// <summary>
        /// Builds the category set. Instance and Type entries get CodeTrackerUtils.ValidCategories,
        /// Project entries get only project information, and RefPriSysLoc gets both.
        /// </summary>
        private CategorySet GetCategories(Application app, TFMParameter parameter)
        {
            var builtInCategories = new List<BuiltInCategory>();
            if (parameter.Kind != BindingKind.Project)
            {
                builtInCategories.AddRange(CodeTrackerUtils.ValidCategories);
            }
            if (parameter.Kind == BindingKind.Project || parameter.Guid == RefPriSysLoc)
            {
                builtInCategories.Add(BuiltInCategory.OST_ProjectInformation);
            }
            CategorySet categories = app.Create.NewCategorySet();
            // Distinct keeps project information from being inserted twice if ValidCategories
            // already contains it.
            foreach (BuiltInCategory builtInCategory in builtInCategories.Distinct())
            {
                // A built-in category unknown to this document gives null and is left out, so the
                // set can hold fewer categories than the list.
                Category category = Category.GetCategory(Document, new ElementId(builtInCategory));
                if (category != null)
                {
                    categories.Insert(category);
                }
            }
            return categories;
        }
    }
}
