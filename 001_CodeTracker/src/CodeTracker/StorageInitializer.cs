/*
 * Seeds a Revit document with default CodeTracker settings records. The constructor records which
 * of a fixed set of categories have placed instances, then, in its own transaction, makes sure the
 * global settings record is saved and seeds its group-by list only when that record was absent
 * before. InitDefaultStorage, called after construction, opens a second transaction, loads all
 * stored records into a dictionary once, and runs one helper per category group. Each helper
 * returns false when its category has no instances; otherwise it writes a default record only
 * under a key the dictionary lacks, so none of these helpers overwrites an existing record.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;

#endregion

namespace CodeTracker
{
    /// <summary>
    /// Holds the document and the category query that every helper reads. Both the constructor and
    /// InitDefaultStorage start a Transaction of their own, so neither can run while another
    /// transaction is already open on the document, which Revit does not allow.
    /// </summary>
    [SuppressMessage( "ReSharper", "MemberCanBeProtected.Global" )]
    [SuppressMessage( "ReSharper", "ClassCanBeSealed.Global" )]
    public class StorageInitializer
    {
        private Document Doc { get; set; }
        /// <summary>
        /// Holds one category id per matching element, not per category, so the same id repeats.
        /// The empty list is only a placeholder that the constructor replaces. Because Select is
        /// deferred, each Contains call in the helpers enumerates the collector again against the
        /// document as it stands at that moment.
        /// </summary>
        private IEnumerable<ElementId> CategoryElementIds { get; set; } = new List<ElementId>();

        public StorageInitializer( Document doc )
        {
            Doc = doc;

            // A helper's presence test can only succeed for a category listed here. A new helper
            // for another category needs its category added to this filter too.
            var elementMultiCategoryFilter = new ElementMulticategoryFilter( new List<BuiltInCategory>
            {
                BuiltInCategory.OST_ElectricalCircuit,
                BuiltInCategory.OST_Walls,
                BuiltInCategory.OST_ElectricalEquipment,
                BuiltInCategory.OST_Doors,
                BuiltInCategory.OST_Windows,
                BuiltInCategory.OST_PipingSystem,
                BuiltInCategory.OST_DuctSystem,
                BuiltInCategory.OST_CableTray,
                BuiltInCategory.OST_Conduit,
                BuiltInCategory.OST_Stairs,
                BuiltInCategory.OST_Ramps,
                BuiltInCategory.OST_CurtaSystem
            } );

            // Keeps instances only, since element types are excluded, and maps each to its
            // category id. For example, a model with three walls and one ramp yields the Walls id
            // three times and the Ramps id once. Contains then matches on ElementId equality.
            CategoryElementIds = new FilteredElementCollector( Doc )
                .WhereElementIsNotElementType()
                .WherePasses( elementMultiCategoryFilter )
                .Select( e => e.Category.Id );

            // Read before the transaction opens, as a plain existence test. The later call with
            // true may return a record even when none existed, so this flag is the only way to
            // tell a first run from a later one.
            var hadSettings =
                CodeTrackerStorageEx.GetSettings( Doc, CodeTrackerUtils._Global, false ) != null;

            // A started Revit transaction that is disposed without Commit is rolled back. If
            // anything below throws, the global record is left as it was.
            using ( Transaction tx = new Transaction( Doc, $"{nameof(StorageInitializer)} ctor" ) )
            {
                tx.Start();

                // The result is used without a null check, and the call is made inside the
                // transaction so that any change it makes to the document is allowed.
                var settings = CodeTrackerStorageEx.GetSettings( Doc, CodeTrackerUtils._Global, true );

                // Seeds the group-by list only on a first run, so a user's later edits to this
                // list survive each new construction.
                if ( !hadSettings )
                {
                    settings.IdGroupByRefCompTypeNo1X = new List<ParameterData>
                    {
                        new ParameterData
                        {
                            // ParameterKey stores the built-in parameter's integer value as a
                            // decimal string, which is how every built-in reference in this class
                            // is keyed. Name holds the label that LabelUtils returns for it.
                            Name = LabelUtils.GetLabelFor( BuiltInParameter.SYMBOL_FAMILY_AND_TYPE_NAMES_PARAM ),
                            ParameterKey = ( (int) BuiltInParameter.SYMBOL_FAMILY_AND_TYPE_NAMES_PARAM ).ToString(),
                            Instance = false,
                        },
                    };
                }

                // Saved whether or not the record already existed, so every construction rewrites
                // the global record inside this transaction.
                CodeTrackerStorageEx.SaveSettings( Doc, CodeTrackerUtils._Global, settings );
                tx.Commit();
            }
        }

        #region Methods

        /// <summary>
        /// Relies on CategoryElementIds set by the constructor. All helpers share one transaction,
        /// so their records are committed together, or all are rolled back if one of them throws
        /// before Commit.
        /// </summary>
        public void InitDefaultStorage()
        {
            using ( Transaction tx = new Transaction( Doc, $"{nameof(StorageInitializer)} Init" ) )
            {
                tx.Start();

                // The snapshot is read once and is not updated as helpers save. Each helper's
                // ContainsKey test therefore sees only the records that existed before this call.
                CodeTrackerStorageEx.GetAllSettings( Doc, out var dictionary );

                // The helpers' bool results are ignored. A category absent from the model simply
                // gets no default record.
                InitDefaultCableTraySettings( dictionary );
                InitDefaultCurtainWallSettings( dictionary );
                InitDefaultCurtainSystemSettings( dictionary );
                InitDefaultStairSettings( dictionary );
                InitDefaultRampSettings( dictionary );
                InitDefaultMepSettings( dictionary );

                tx.Commit();
            }
        }

        /// <summary>
        /// Writes one shared record for both cable trays and conduits. It returns false only when
        /// neither category has an instance.
        /// </summary>
        private bool InitDefaultCableTraySettings(
            IDictionary<string, CodeTrackerStorageEx> dict )
        {
            var builtInCategoryCableTray = new ElementId( BuiltInCategory.OST_CableTray );
            var builtInCategoryConduit = new ElementId( BuiltInCategory.OST_Conduit );
            // Either category alone is enough. A model with conduits but no cable trays still gets
            // the shared record.
            var inModel = CategoryElementIds.Contains( builtInCategoryCableTray )
                     || CategoryElementIds.Contains( builtInCategoryConduit );

            if ( !inModel )
            {
                return false;
            }

            // The key is the API class name "CableTrayConduitBase", so it stays the same whatever
            // language Revit's UI uses.
            var categoryName = typeof( CableTrayConduitBase ).Name;

            if ( !dict.ContainsKey( categoryName ) )
            {
                // -1 is not a category id. This record covers two categories, so it is marked by
                // IsCableTrayConduitCategory instead of a single SelectionId.
                var categoryItem = new CategoryItem
                {
                    SelectionId = -1,
                    IsCableTrayConduitCategory = true,
                    Name = categoryName
                };

                CodeTrackerStorageEx codeTrackerSetting;

                // The defaults use the service type as the primary system class, automatic
                // numbering for both primary system numbers and both component type numbers (with
                // the second of each itemized), no primary system component, and the type-level
                // number-of-products parameter as the component class.
                codeTrackerSetting = new CodeTrackerStorageEx
                {
                    IdRefPriSysClass = new ParameterData
                    {
                        Name = LabelUtils.GetLabelFor( BuiltInParameter.RBS_CTC_SERVICE_TYPE ),
                        ParameterKey =
                            ( (int) BuiltInParameter.RBS_CTC_SERVICE_TYPE ).ToString(),
                        Instance = true
                    },
                    IdRefPriSysNo1 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdRefPriSysNo2 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    ItemizeRefPriSysNo2 = true,
                    IdRefPriSysComp = new ParameterData
                    {
                        Name = CodeTrackerUtils._None,
                        Instance = true
                    },
                    IdRefCompClass = new ParameterData
                    {
                        Name = LabelUtils.GetLabelFor( BuiltInParameter.RBS_NUMBER_OF_PRODUCTS_PARAM ),
                        ParameterKey = ( (int) BuiltInParameter.RBS_NUMBER_OF_PRODUCTS_PARAM ).ToString(),
                        Instance = false
                    },
                    IdRefCompTypeNo1 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true,
                    },
                    IdRefCompTypeNo2 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true,
                    },
                    ItemizeRefCompTypeNo2 = true,
                    CategoryItem = categoryItem,
                };

                // Reached only when the key was missing from the snapshot, so an existing record
                // is kept as is.
                CodeTrackerStorageEx.SaveSettings( Doc, categoryName, codeTrackerSetting );
            }

            // True means the category is in the model, not that a record was written. An already
            // existing record also returns true.
            return true;
        }

        /// <summary>
        /// Writes the default record for stairs when stairs are placed and no record exists under
        /// the key "Stairs".
        /// </summary>
        private bool InitDefaultStairSettings( IDictionary<string, CodeTrackerStorageEx> dict )
        {
            var builtInCategory = new ElementId( BuiltInCategory.OST_Stairs );
            var inModel = CategoryElementIds.Contains( builtInCategory );

            if ( !inModel )
            {
                return false;
            }

            // Uses the API class name, "Stairs", rather than a display label, so the key does not
            // follow the UI language.
            var categoryName = typeof( Stairs ).Name;

            if ( !dict.ContainsKey( categoryName ) )
            {
                // SelectionId is the category's integer id, which equals the OST_Stairs enum
                // value.
                var categoryItem = new CategoryItem
                {
                    SelectionId = builtInCategory.IntegerValue,
                    Name = categoryName
                };

                // A type-level grouping parameter that is placed below in the first component type
                // number's group-by list.
                var parameterData = new ParameterData
                {
                    Name = LabelUtils.GetLabelFor( BuiltInParameter.IFC_TYPE_GUID ),
                    ParameterKey = ( (int) BuiltInParameter.IFC_TYPE_GUID ).ToString(),
                    Instance = false
                };

                // Numbers stair occurrences and the first component type number automatically, and
                // groups that type number by IFC type GUID without itemizing it. Types that share
                // a GUID therefore share a number. The second primary system number and the second
                // component type number are set to none, and dependents are included.
                CodeTrackerStorageEx codeTrackerSetting = new CodeTrackerStorageEx
                {
                    IncludeDependents = true,
                    IdRefPriSysNo1 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdGroupByRefPriSysNo1X = new List<ParameterData>(),
                    ItemizeRefPriSysNo1 = true,
                    IdRefPriSysNo2 = new ParameterData
                    {
                        Name = CodeTrackerUtils._None,
                        Instance = true,
                    },
                    IdGroupByRefPriSysNo2X = new List<ParameterData>(),
                    ItemizeRefPriSysNo2 = true,
                    IdRefPriSysComp = new ParameterData
                    {
                        Name = CodeTrackerUtils._None,
                        Instance = true,
                    },
                    IdRefCompOccNo = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true,
                    },
                    IdGroupByRefCompOccNoX = new List<ParameterData>(),
                    ItemizeRefCompOccNo = true,
                    IdRefCompTypeNo1 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true,
                    },
                    IdGroupByRefCompTypeNo1X = new List<ParameterData> { parameterData },
                    ItemizeRefCompTypeNo1 = false,
                    IdRefCompTypeNo2 = new ParameterData
                    {
                        Name = CodeTrackerUtils._None,
                        Instance = true,
                    },
                    IdGroupByRefCompTypeNo2X = new List<ParameterData>(),
                    ItemizeRefCompTypeNo2 = true,
                    CategoryItem = categoryItem,
                };

                CodeTrackerStorageEx.SaveSettings( Doc, categoryName, codeTrackerSetting );
            }

            return true;
        }

        /// <summary>
        /// Matches the stair defaults except that IncludeDependents is left at the class default.
        /// </summary>
        private bool InitDefaultRampSettings( IDictionary<string, CodeTrackerStorageEx> dict )
        {
            var builtInCategory = new ElementId( BuiltInCategory.OST_Ramps );
            var inModel = CategoryElementIds.Contains( builtInCategory );

            if ( !inModel )
            {
                return false;
            }

            // Keyed by the category's display label from LabelUtils, which follows the Revit UI
            // language, unlike the stairs key. A record saved under one language is not found by
            // ContainsKey under another.
            var categoryName = LabelUtils.GetLabelFor( BuiltInCategory.OST_Ramps );

            if ( !dict.ContainsKey( categoryName ) )
            {
                var categoryItem = new CategoryItem
                {
                    SelectionId = builtInCategory.IntegerValue,
                    Name = categoryName
                };

                var parameterData = new ParameterData
                {
                    Name = LabelUtils.GetLabelFor( BuiltInParameter.IFC_TYPE_GUID ),
                    ParameterKey = ( (int) BuiltInParameter.IFC_TYPE_GUID ).ToString(),
                    Instance = false
                };

                CodeTrackerStorageEx codeTrackerSetting = new CodeTrackerStorageEx
                {
                    IdRefPriSysNo1 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdGroupByRefPriSysNo1X = new List<ParameterData>(),
                    ItemizeRefPriSysNo1 = true,
                    IdRefPriSysNo2 = new ParameterData
                    {
                        Name = CodeTrackerUtils._None,
                        Instance = true,
                    },
                    IdGroupByRefPriSysNo2X = new List<ParameterData>(),
                    ItemizeRefPriSysNo2 = true,
                    IdRefPriSysComp = new ParameterData
                    {
                        Name = CodeTrackerUtils._None,
                        Instance = true,
                    },
                    IdRefCompOccNo = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true,
                    },
                    IdGroupByRefCompOccNoX = new List<ParameterData>(),
                    ItemizeRefCompOccNo = true,
                    IdRefCompTypeNo1 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true,
                    },
                    IdGroupByRefCompTypeNo1X = new List<ParameterData> { parameterData },
                    ItemizeRefCompTypeNo1 = false,
                    IdRefCompTypeNo2 = new ParameterData
                    {
                        Name = CodeTrackerUtils._None,
                        Instance = true,
                    },
                    IdGroupByRefCompTypeNo2X = new List<ParameterData>(),
                    ItemizeRefCompTypeNo2 = true,
                    CategoryItem = categoryItem,
                };

                CodeTrackerStorageEx.SaveSettings( Doc, categoryName, codeTrackerSetting );
            }

            return true;
        }

        /// <summary>
        /// The presence test checks for any wall instance, not specifically curtain walls, so a
        /// model with only basic walls still gets this record.
        /// </summary>
        private bool InitDefaultCurtainWallSettings( IDictionary<string, CodeTrackerStorageEx> dict )
        {
            var builtInCategory = new ElementId( BuiltInCategory.OST_Walls );
            var inModel = CategoryElementIds.Contains( builtInCategory );

            if ( !inModel )
            {
                return false;
            }

            // Keyed by a constant from CodeTrackerUtils, not by a category label or class name.
            if ( !dict.ContainsKey( CodeTrackerUtils._CurtainWalls ) )
            {
                // The cast gives the same integer as the Walls category id. IsCurtainCategory is
                // what separates this record from ordinary walls that share that id.
                var categoryItem = new CategoryItem
                {
                    SelectionId = (int) BuiltInCategory.OST_Walls,
                    IsCurtainCategory = true,
                    Name = CodeTrackerUtils._CurtainWalls
                };

                // Unlike stairs and ramps, both second numbers (primary system and component type)
                // are automatic, and no group-by parameter is seeded, so the first component type
                // number is neither itemized nor grouped.
                CodeTrackerStorageEx codeTrackerSetting = new CodeTrackerStorageEx
                {
                    IncludeDependents = true,
                    IdRefPriSysNo1 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdGroupByRefPriSysNo1X = new List<ParameterData>(),
                    ItemizeRefPriSysNo1 = true,
                    IdRefPriSysNo2 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdGroupByRefPriSysNo2X = new List<ParameterData>(),
                    ItemizeRefPriSysNo2 = true,
                    IdRefPriSysComp = new ParameterData
                    {
                        Name = CodeTrackerUtils._None,
                        Instance = true
                    },
                    IdRefCompOccNo = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdGroupByRefCompOccNoX = new List<ParameterData>(),
                    ItemizeRefCompOccNo = true,
                    IdRefCompTypeNo1 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdGroupByRefCompTypeNo1X = new List<ParameterData>(),
                    ItemizeRefCompTypeNo1 = false,
                    IdRefCompTypeNo2 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdGroupByRefCompTypeNo2X = new List<ParameterData>(),
                    ItemizeRefCompTypeNo2 = true,
                    CategoryItem = categoryItem,
                };

                CodeTrackerStorageEx.SaveSettings( Doc, CodeTrackerUtils._CurtainWalls, codeTrackerSetting );
            }

            return true;
        }

        /// <summary>
        /// Writes the curtain system record with the same numbering defaults as curtain walls,
        /// keyed by the category's display label.
        /// </summary>
        private bool InitDefaultCurtainSystemSettings( IDictionary<string, CodeTrackerStorageEx> dict )
        {
            var builtInCategory = new ElementId( BuiltInCategory.OST_CurtaSystem );
            var inModel = CategoryElementIds.Contains( builtInCategory );

            if ( !inModel )
            {
                return false;
            }

            var categoryName = LabelUtils.GetLabelFor( BuiltInCategory.OST_CurtaSystem );

            if ( !dict.ContainsKey( categoryName ) )
            {
                // The cast gives the same integer as the CurtaSystem category id.
                // IsCurtainCategory marks this record for the same curtain handling as the curtain
                // wall record.
                var categoryItem = new CategoryItem
                {
                    SelectionId = (int) BuiltInCategory.OST_CurtaSystem,
                    IsCurtainCategory = true,
                    Name = categoryName
                };

                CodeTrackerStorageEx codeTrackerSetting = new CodeTrackerStorageEx
                {
                    IncludeDependents = true,
                    IdRefPriSysNo1 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdGroupByRefPriSysNo1X = new List<ParameterData>(),
                    ItemizeRefPriSysNo1 = true,
                    IdRefPriSysNo2 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdGroupByRefPriSysNo2X = new List<ParameterData>(),
                    ItemizeRefPriSysNo2 = true,
                    IdRefPriSysComp = new ParameterData
                    {
                        Name = CodeTrackerUtils._None,
                        Instance = true
                    },
                    IdRefCompOccNo = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdGroupByRefCompOccNoX = new List<ParameterData>(),
                    ItemizeRefCompOccNo = true,
                    IdRefCompTypeNo1 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdGroupByRefCompTypeNo1X = new List<ParameterData>(),
                    ItemizeRefCompTypeNo1 = false,
                    IdRefCompTypeNo2 = new ParameterData
                    {
                        Name = CodeTrackerUtils._Auto,
                        Instance = true
                    },
                    IdGroupByRefCompTypeNo2X = new List<ParameterData>(),
                    ItemizeRefCompTypeNo2 = true,
                    CategoryItem = categoryItem,
                };

                CodeTrackerStorageEx.SaveSettings( Doc, categoryName, codeTrackerSetting );
            }

            return true;
        }

        /// <summary>
        /// Writes one record per electrical system type, all tied to the electrical circuit
        /// category. Each type's key is checked separately, so only the missing ones are added.
        /// </summary>
        private bool InitDefaultMepSettings( IDictionary<string, CodeTrackerStorageEx> dict )
        {
            var builtInCategory = new ElementId( BuiltInCategory.OST_ElectricalCircuit );
            var inModel = CategoryElementIds.Contains( builtInCategory );

            if ( !inModel )
            {
                return false;
            }

            // Enum.GetValues returns every value defined on ElectricalSystemType, so the set of
            // records follows the enum as defined in the Revit API the add-in is built against.
            var systemTypes = Enum.GetValues( typeof( ElectricalSystemType ) ).Cast<ElectricalSystemType>();
            var systemClassName = typeof( ElectricalSystem ).Name;

            foreach ( ElectricalSystemType sysType in systemTypes )
            {
                // These three values are skipped, so they never get a record of their own.
                if ( sysType == ElectricalSystemType.PowerUnBalanced
                     || sysType == ElectricalSystemType.PowerBalanced
                     || sysType == ElectricalSystemType.UndefinedSystemType )
                {
                    continue;
                }

                // The enum value's ToString gives its name. For example, ElectricalSystemType.Data
                // gives the key "ElectricalSystem.Data".
                var categoryName = systemClassName + "." + sysType;

                // An existing key moves on to the next type rather than leaving the loop, so
                // earlier records do not block later ones.
                if ( dict.ContainsKey( categoryName ) )
                {
                    continue;
                }

                // Every electrical record shares the circuit category id. IsCustomCircuitCategory
                // and the per-type Name are what tell them apart.
                var categoryItem = new CategoryItem
                {
                    SelectionId = (int) BuiltInCategory.OST_ElectricalCircuit,
                    IsCustomCircuitCategory = true,
                    Name = categoryName
                };

                // Uses the panel's system classification as the primary system class, subdivision
                // numbering as the first primary system number, and the panel name as the second.
                // The component type and occurrence fields are not set here.
                CodeTrackerStorageEx codeTrackerSettings = new CodeTrackerStorageEx
                {
                    IdRefPriSysClass = new ParameterData
                    {
                        Name = LabelUtils.GetLabelFor( BuiltInParameter.RBS_ELEC_PANEL_SYSTEM_CLASSIFICATION_PARAM ),
                        ParameterKey =
                            ( (int) BuiltInParameter.RBS_ELEC_PANEL_SYSTEM_CLASSIFICATION_PARAM ).ToString(),
                        Instance = true
                    },
                    IdRefPriSysNo1 = new ParameterData
                    {
                        Name = CodeTrackerUtils._SubDivision,
                        Instance = true
                    },
                    IdRefPriSysNo2 = new ParameterData
                    {
                        Name = LabelUtils.GetLabelFor( BuiltInParameter.RBS_ELEC_PANEL_NAME ),
                        ParameterKey = ( (int) BuiltInParameter.RBS_ELEC_PANEL_NAME ).ToString(),
                        Instance = true
                    },
                    IdRefPriSysComp = new ParameterData
                    {
                        Name = CodeTrackerUtils._None,
                        Instance = true,
                    },
                    CategoryItem = categoryItem,
                };

                CodeTrackerStorageEx.SaveSettings( Doc, categoryName, codeTrackerSettings );
            }

            // Returns true once circuits are present, even when every type was skipped or already
            // had a record.
            return true;
        }

        #endregion
    }
}
