using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace CodeTracker
{
    /// <summary>
    /// One element (or system) being classified, one row of the result grid: the parts of its TFM reference
    /// designation and the strings composed from them.
    /// </summary>
    public class CodeStructure
    {
        /// <summary>
        /// The previously stored classes are read once, here, so later changes to RefPriSysClass or
        /// RefCompClass leave the old values intact. A null element, or a missing parameter, leaves
        /// the matching old value null.
        /// </summary>
        public CodeStructure(CodeTrackerStorageEx settings, Element element, ElementType elementType)
        {
            Settings = settings;
            Element = element;
            ElementType = elementType;
            // Every row starts as its own system until it is attached to another row.
            System = this;
            if (element != null)
            {
                RefPriSysClassOld = element.get_Parameter(ParameterIds.RefPriSysClass)?.AsString();
                RefCompClassOld = element.get_Parameter(ParameterIds.RefCompClass)?.AsString();
            }
        }

        public CodeTrackerStorageEx Settings { get; }

        public Element Element { get; }

        public ElementType ElementType { get; }

        /// <summary>
        /// InvalidElementId, never null, when there is no element or no type.
        /// </summary>
        public ElementId IdInstance => Element?.Id ?? ElementId.InvalidElementId;

        public ElementId IdType => ElementType?.Id ?? ElementId.InvalidElementId;

        public ParameterStatus ParameterStatus { get; set; } = new ParameterStatus();

        /// <summary>The system row this element belongs to; the row itself when it is not a member.</summary>
        public CodeStructure System { get; set; }

        public List<CodeStructure> Members { get; set; } = new List<CodeStructure>();

        public bool IsMember { get; set; }

        public List<MEPSystem> MEPSystems { get; set; }

        public Material SignificantMaterial { get; set; }

        public bool SystemIsOverriden { get; set; }

        public bool ComponentIsOverriden { get; set; }

        public string RefComplex { get; set; }

        public string RefPriSysLoc { get; set; }

        public string RefPriSysComp { get; set; }

        public string RefPriSysClass { get; set; }

        public string RefPriSysNo1 { get; set; }

        public string RefPriSysNo2 { get; set; }

        public string RefCompClass { get; set; }

        public string RefCompOccNo { get; set; }

        public string RefCompTypeNo1 { get; set; }

        public string RefCompTypeNo2 { get; set; }

        public string RefCompClass2b { get; set; }

        public string RefPriSysClassPA { get; set; }

        public string RefPriSysCompPA { get; set; }

        public string RefPriSysLocPA { get; set; }

        /// <summary>Text appended to the reference string.</summary>
        public string PostRefString { get; set; }

        public string IfcProductType { get; set; }

        public string IfcPredefinedEnum { get; set; }

        /// <summary>The system class stored on the element before this run.</summary>
        public string RefPriSysClassOld { get; }

        /// <summary>The component class stored on the element before this run.</summary>
        public string RefCompClassOld { get; }

        /// <summary>
        /// These are composed on every read from the current parts, so they follow any part that is
        /// set afterwards.
        /// </summary>
        public string RefString => CodeTrackerUtils.CreateRefString(this);

        public string RefPriSysOcc => CodeTrackerUtils.CreateRefPriSysOcc(this);

        public string RefCompOcc => CodeTrackerUtils.CreateRefCompOcc(this);

        public string RefCompType => CodeTrackerUtils.RefCompType(this);

        public string RefStringHist1 => CodeTrackerUtils.RefStringHist1(this);

        public string RefStringHist2 => CodeTrackerUtils.RefStringHist2(this);

        public string FamilyAndType => CodeTrackerUtils.GetFamilyAndType(this);

        /// <summary>The IFC classification: the component class.</summary>
        public string ClassificationCode => RefCompClass;

        /// <summary>Sort key of the rows: system class and numbers.</summary>
        public string DisplayPriSys =>
            string.Join(".", new[] { RefPriSysClass, RefPriSysNo1, RefPriSysNo2 }.Where(s => !string.IsNullOrEmpty(s)));

        /// <summary>
        /// The system class is looked up in CodeItemSelectors.CodeLookup, while the two below use
        /// CodeItemSelectors2.RuleSetCodeMap.
        /// </summary>
        public string RefPriSysVisible => Visible(RefPriSysClass, CodeItemSelectors.CodeLookup);

        public string RefPriSysCompVisible => Visible(RefPriSysComp, CodeItemSelectors2.RuleSetCodeMap);

        public string RefCompClassVisible => Visible(RefCompClass, CodeItemSelectors2.RuleSetCodeMap);

        /// <summary>
        /// This is false rather than null when the element is not a family instance or has no MEP
        /// model or connector manager.
        /// </summary>
        public bool HasConnectors =>
            (Element as FamilyInstance)?.MEPModel?.ConnectorManager?.Connectors.Cast<Connector>().Any() == true;

        /// <summary>
        /// Check this before touching Element, because a deleted element is no longer a valid
        /// object.
        /// </summary>
        public bool Invalid => Element == null || !Element.IsValidObject;

        public bool IsExcluded => CodeTrackerUtils.IsExcluded(Element);

        /// <summary>The code with its description, when the code table knows it.</summary>
        private static string Visible(string code, Dictionary<string, string> table)
        {
            // An empty code skips the lookup, so a null key never reaches TryGetValue. The table
            // itself must not be null. A known code with a non-empty description gives the code,
            // one space, then the description; any other code comes back unchanged, null included.
            if (!string.IsNullOrEmpty(code) && table.TryGetValue(code, out string description) && !string.IsNullOrEmpty(description))
            {
                return code + " " + description;
            }
            return code;
        }
    }
}
