/*
 * Assigns sequential, zero-padded numbers to the CodeStructure parts whose setting is _Auto, and
 * stores each element's numbers so a later run can reuse them. Items are grouped into scopes built
 * from their parent parts. Each public Number* method calls Number once per part, parents before
 * children, because a child's scope string contains the parent's number. The Keep methods write
 * the current numbers to Storage, and GetKeptNumber reads them back during a later Number call.
 * Items marked Invalid are skipped in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using CommonUtils;

namespace CodeTracker
{
    /// <summary>
    /// Numbers the parts of the designation that the settings leave to _Auto (system numbers, component occurrence
    /// and type numbers) and keeps each element's numbers in its LocalStorageEx entity. A kept number comes back in
    /// the next run while the element's TFM parameter still holds it (a reset or an override clears the parameter).
    /// </summary>
    public class ParameterWriter
    {
        private Document Doc { get; set; }
        private CodeTrackerStorageEx Settings { get; set; }
        /// <summary>
        /// One LocalStorageEx per writer: Number reads kept values through it, and Keep writes
        /// them.
        /// </summary>
        private LocalStorageEx Storage { get; set; } = new LocalStorageEx();

        public ParameterWriter(Document doc, CodeTrackerStorageEx settings)
        {
            Doc = doc;
            Settings = settings;
        }

        /// <summary>numbers every part anew</summary>
        public void NumberAll(IEnumerable<CodeStructure> structures)
        {
            // Systems come first because the occurrence number's scope contains RefPriSysNo1 and
            // RefPriSysNo2, so those must be set before NumberComponents runs.
            NumberSystems(structures, true);
            NumberComponents(structures, true);
        }

        /// <summary>system numbers: RefPriSysNo1 within the system class, RefPriSysNo2 within RefPriSysNo1</summary>
        public void NumberSystems(IEnumerable<CodeStructure> structures, bool resetAll)
        {
            // Enumerated once so both calls work on the same objects, which lets the second call
            // see the RefPriSysNo1 values the first one set.
            var items = structures.ToList();
            Number(items, Settings.IdRefPriSysNo1, Settings.IdGroupByRefPriSysNo1X, Settings.ItemizeRefPriSysNo1,
                Settings.StartInRefPriSysNo1, Settings.DigitsRefPriSysNo1, LocalStorageEx.fldNameRefPriSysNo1, ParameterIds.RefPriSysNo1,
                c => Scope(c.RefPriSysClass, c.RefPriSysComp), c => c.RefPriSysNo1, (c, v) => c.RefPriSysNo1 = v, resetAll);
            // The scope is null while RefPriSysNo1 is empty, so items without a first number get
            // no second number.
            Number(items, Settings.IdRefPriSysNo2, Settings.IdGroupByRefPriSysNo2X, Settings.ItemizeRefPriSysNo2,
                Settings.StartInRefPriSysNo2, Settings.DigitsRefPriSysNo2, LocalStorageEx.fldNameRefPriSysNo2, ParameterIds.RefPriSysNo2,
                c => Scope(c.RefPriSysNo1, c.RefPriSysComp, c.RefPriSysClass), c => c.RefPriSysNo2, (c, v) => c.RefPriSysNo2 = v, resetAll);
        }

        /// <summary>component numbers: RefCompOccNo within the system and component class, then the type numbers</summary>
        public void NumberComponents(IEnumerable<CodeStructure> structures, bool resetAll)
        {
            var items = structures.ToList();
            Number(items, Settings.IdRefCompOccNo, Settings.IdGroupByRefCompOccNoX, Settings.ItemizeRefCompOccNo,
                Settings.StartInRefCompOccNo, Settings.DigitsRefCompOccNo, LocalStorageEx.fldNameRefCompOccNo, ParameterIds.RefCompOccNo,
                c => Scope(c.RefCompClass, c.RefPriSysComp, c.RefPriSysClass, c.RefPriSysNo1, c.RefPriSysNo2), c => c.RefCompOccNo, (c, v) => c.RefCompOccNo = v, resetAll);
            // Type scopes use only the component class and RefCompTypeNo1, so they do not depend
            // on the occurrence numbers set just above.
            NumberTypes(items, resetAll);
        }

        /// <summary>type numbers: RefCompTypeNo1 within the component class, RefCompTypeNo2 within RefCompTypeNo1</summary>
        public void NumberTypes(IEnumerable<CodeStructure> structures, bool resetAll)
        {
            var items = structures.ToList();
            Number(items, Settings.IdRefCompTypeNo1, Settings.IdGroupByRefCompTypeNo1X, Settings.ItemizeRefCompTypeNo1,
                Settings.StartInRefCompTypeNo1, Settings.DigitsRefCompTypeNo1, LocalStorageEx.fldNameRefCompTypeNo1, ParameterIds.RefCompTypeNo1,
                c => Scope(c.RefCompClass), c => c.RefCompTypeNo1, (c, v) => c.RefCompTypeNo1 = v, resetAll);
            Number(items, Settings.IdRefCompTypeNo2, Settings.IdGroupByRefCompTypeNo2X, Settings.ItemizeRefCompTypeNo2,
                Settings.StartInRefCompTypeNo2, Settings.DigitsRefCompTypeNo2, LocalStorageEx.fldNameRefCompTypeNo2, ParameterIds.RefCompTypeNo2,
                c => Scope(c.RefCompTypeNo1, c.RefCompClass), c => c.RefCompTypeNo2, (c, v) => c.RefCompTypeNo2 = v, resetAll);
        }

        /// <summary>keeps the system numbers</summary>
        public bool KeepSystemNumbers(IEnumerable<CodeStructure> structures, bool resetAll)
        {
            // Each Keep does nothing for a part whose setting is not _Auto.
            return Keep(structures, Settings.IdRefPriSysNo1, LocalStorageEx.fldNameRefPriSysNo1, c => c.RefPriSysNo1)
                && Keep(structures, Settings.IdRefPriSysNo2, LocalStorageEx.fldNameRefPriSysNo2, c => c.RefPriSysNo2);
        }

        /// <summary>keeps the component occurrence numbers</summary>
        public bool KeepOccurrenceNumbers(IEnumerable<CodeStructure> structures, bool resetAll)
        {
            return Keep(structures, Settings.IdRefCompOccNo, LocalStorageEx.fldNameRefCompOccNo, c => c.RefCompOccNo);
        }

        /// <summary>keeps the type numbers</summary>
        public bool KeepTypeNumbers(IEnumerable<CodeStructure> structures, bool resetAll)
        {
            return Keep(structures, Settings.IdRefCompTypeNo1, LocalStorageEx.fldNameRefCompTypeNo1, c => c.RefCompTypeNo1)
                && Keep(structures, Settings.IdRefCompTypeNo2, LocalStorageEx.fldNameRefCompTypeNo2, c => c.RefCompTypeNo2);
        }

        /// <summary>the numbering scope: null (not numbered) while the part numbered within is empty</summary>
        private static string Scope(string within, params string[] parents)
        {
            // For example, Scope("B", "S", "C") gives "S|C|B", and Scope("B") with no parents
            // gives "|B". A null parent joins as an empty string.
            if (string.IsNullOrEmpty(within))
                return null;
            return string.Join("|", parents) + "|" + within;
        }

        private void Number(List<CodeStructure> items, ParameterData data, List<ParameterData> groupBy, bool itemize, int startIn, int digits,
            string fieldName, Guid parameterId, Func<CodeStructure, string> scopeOf, Func<CodeStructure, string> get, Action<CodeStructure, string> set, bool resetAll)
        {
            // Parts set to anything other than _Auto keep whatever values they already hold.
            if (data == null || data.Name != CodeTrackerUtils._Auto)
                return;
            // Items with a null scope are left untouched. Each remaining scope is numbered on its
            // own, so the same number can recur in different scopes.
            foreach (var scope in items.Where(c => !c.Invalid && scopeOf(c) != null).GroupBy(scopeOf))
            {
                if (resetAll)
                {
                    // A reset clears every value first, so every item in the scope takes the
                    // unnumbered path below.
                    foreach (var c in scope)
                        set(c, string.Empty);
                }
                // Numbers already present in the scope are reserved so that new ones never repeat
                // them.
                var used = new HashSet<string>(scope.Select(get).Where(v => !string.IsNullOrEmpty(v)));
                var groups = new Dictionary<string, string>();
                // Maps each group-by value to a number already held in that group; if a group
                // holds several numbers, the last one enumerated wins.
                foreach (var c in scope.Where(c => !string.IsNullOrEmpty(get(c))))
                    groups[GroupKey(c, groupBy)] = get(c);
                foreach (var c in scope.Where(c => string.IsNullOrEmpty(get(c))))
                {
                    string key = GroupKey(c, groupBy);
                    // Without itemizing, items that share a group key share one number: two items
                    // keyed "DN50" both get the number the first one received.
                    if (!itemize && groups.TryGetValue(key, out var number))
                    {
                        set(c, number);
                        continue;
                    }
                    // A kept number is reused only when it is still valid for this element and not
                    // already taken in the scope; otherwise the lowest free number from startIn is
                    // used.
                    if (resetAll || !GetKeptNumber(c, fieldName, parameterId, out number) || used.Contains(number))
                        number = NextNumber(used, startIn, digits);
                    used.Add(number);
                    // Recording the group lets later items with the same key reuse this number.
                    groups[key] = number;
                    set(c, number);
                }
            }
        }

        private static string GroupKey(CodeStructure c, List<ParameterData> groupBy)
        {
            // A missing group-by list or an unreadable value gives the empty key, so all such
            // items fall into one shared group.
            if (groupBy == null || !CodeTrackerUtils.GetParameterDataValue(c, groupBy, out var value))
                return string.Empty;
            return value;
        }

        private static string NextNumber(HashSet<string> used, int startIn, int digits)
        {
            // With startIn 1, digits 3 and used {"001","002"}, the result is "003". PadLeft never
            // truncates, so 1000 stays "1000".
            int n = startIn;
            while (used.Contains(n.ToString().PadLeft(digits, '0')))
                n++;
            return n.ToString().PadLeft(digits, '0');
        }

        private bool GetKeptNumber(CodeStructure c, string fieldName, Guid parameterId, out string number)
        {
            number = string.Empty;
            if (!Storage.Get(c.Element, fieldName, out var kept))
                return false;
            // The comparison is exact text, so "01" stored against a parameter showing "1" is not
            // kept.
            if (!CodeTrackerUtils.GetNonEmptyParameterString(c.Element.get_Parameter(parameterId), out var current) || current != kept)
                return false;
            number = kept;
            return true;
        }

        private bool Keep(IEnumerable<CodeStructure> structures, ParameterData data, string fieldName, Func<CodeStructure, string> get)
        {
            // A part that is not numbered automatically stores nothing and reports true, so the
            // caller's && chain goes on to the next part.
            if (data == null || data.Name != CodeTrackerUtils._Auto)
                return true;
            foreach (var c in structures.Where(c => !c.Invalid))
            {
                // Only available elements are written, and others keep their previous stored
                // value. A null number is stored as an empty string.
                if (SharedParameterFactory.ElementIsAvailable(c.Element, out _))
                    Storage.Set(c.Element, fieldName, get(c) ?? string.Empty);
            }
            return true;
        }
    }
}
