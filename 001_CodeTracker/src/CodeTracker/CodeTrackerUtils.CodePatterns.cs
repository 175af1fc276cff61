/*
 * Breaks name strings into short code parts and checks candidate codes by length and whitespace,
 * and collects shared parameters from a Revit binding map. Parsing works in one of three ways:
 * splitting on brackets and spaces, cutting at letter/digit boundaries, or trying regex patterns
 * looked up from ResourceStrings in a fixed order. DecomposeString passes its first token to
 * SplitLeadingToken, and GetComponentSubTypePattern_ runs each token through
 * ReplaceIllegalCharacters and then TryGetShortToken. The three Revit methods each walk a
 * BindingMap with its forward iterator and filter entries by bound categories, definition kind,
 * data type and binding kind. The only shared state is the read-only separatorText set, used to
 * trim leading separators.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CodeTracker
{
    public static partial class CodeTrackerUtils
    {
        /// <summary>the characters that separate the tokens of a name</summary>
        private static readonly string separatorText = " -_.,;:/\\";

        /// <summary>
        /// Extracts either two or three codes from supplied string based on value following 
        /// equals "=" sign. 
        /// </summary>
        /// <param name="text">string to parse</param>
        /// <param name="s0">code type as specified in systems manual</param>
        /// <param name="s1">unit code</param>
        /// <param name="s2">variation (may be null)</param>
        /// <returns></returns>
        public static bool DecomposeString(string text, out string s0, out string s1, out string s2)
        {
            // All three outputs start empty, so every false return leaves them as empty strings
            // rather than null; text itself must not be null.
            s0 = s1 = s2 = string.Empty;

            // Only the piece after the first '=' (and before any second '=') is kept; with no '='
            // the whole text is used, so "Type=AB(12)[x]" and "AB(12)[x]" parse the same.
            string[] parts = text.Split('=');

            if (parts.Count() > 1)
            {
              text = parts[1];
            }
            // Everything from the first space on is discarded, so a text that begins with a space
            // becomes empty and the method later returns false.
            text = text.Split(' ')[0];
            Regex pattern = new Regex("[ ()[\\]{}]");
            // No spaces remain at this point, so in practice this splits only on round, square and
            // curly brackets.
            string[] items = pattern.Split(text);
            if (items.Count() == 0)
                return false;
            // Brackets that sit next to each other or at either end produce empty pieces; these
            // are dropped here so they do not become codes.
            IEnumerable<string> tokens = items.Where(x => !string.IsNullOrWhiteSpace(x));

            List<string> list = new List<string>();
            for (int i = 0; i < tokens.Count(); i++)
            {
                string item = tokens.ElementAt(i);
                if (i == 0)
                {
                    string first, rest;
                    // When the first token splits into two tokens, both go into the list ahead of
                    // the remaining tokens, which shifts s1 to the second half of that token.
                    if (SplitLeadingToken(item, out first, out rest))
                    {
                        list.Add(first);
                        list.Add(rest);
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                else
                    list.Add(item);
            }

            // Reached when no token survives, for example with empty input or input that starts
            // with a space after the '='.
            if (list.Count == 0)
                return false;

            s0 = list[0];

            // With a single token only s0 is set and s1 and s2 stay empty; the same holds for s2
            // when exactly two tokens exist.
            if (list.Count() == 1)
                return true;

            s1 = list[1];

            if (list.Count == 2)
            {
                return true;
            }

            // s2 is not built from the third token; it is everything in text after the first
            // occurrence of s1. For "AB(12)[x]", s1 is "12", which is found at 3, so index is 5
            // and s2 starts as ")[x]".
            int index = text.IndexOf(s1) + s1.Length;

            s2 = text.Substring(index);
            if (string.IsNullOrEmpty(s2))
                return true;

            // A remainder that starts with a letter or digit is kept as it is.
            if (char.IsLetterOrDigit(s2[0]))
                return true;

            // Exactly one leading character is removed, whatever it is, so ")[x]" becomes "[x]";
            // the brackets of later parts are kept.
            s2 = s2.Substring(1);

            return true;

        }
        /// <summary>
        /// Helper method to decompose string into its first token and the text
        /// following that token
        /// </summary>
        /// <param name="input">in string</param>
        /// <param name="first">first token</param>
        /// <param name="rest">text after the first token, leading separators removed</param>
        /// <returns>true if at least two tokens were found</returns>
        private static bool SplitLeadingToken(string input, out string first, out string rest)
        {
            // Both outputs are set before any return, so a false result always leaves them empty.
            string value = string.Empty;

            first = rest = value;

            Regex pattern = new Regex("[()\\[\\]{} ]");
            // Splits on brackets and spaces and keeps the non-empty pieces in order; for "AB (12)"
            // the list is "AB", "12".
            string[] parts = pattern.Split(input);
            List<string> list = new List<string>();
            int index = 0;
            string part;
            while (index < parts.Length)
            {
                part = parts[index];
                if (!string.IsNullOrEmpty(part))
                {
                    list.Add(part);
                }

                index += 1;
            }
            // A single token means nothing follows it, so the caller keeps the input whole.
            if (list.Count() < 2)
            {
                return false;
            }


            first = list[0];

            // The rest starts after the last occurrence of the first token in input, so "AB (12)"
            // gives 2 as the start index.
            int startIndex = input.LastIndexOf(first) + first.Length;

            // Only characters in separatorText are stripped, and brackets are not among them, so "
            // (12)" becomes "(12)".
            rest = input.Substring(startIndex).TrimStart(separatorText.ToArray());


            return true;
        }
        /// <summary>
        /// Given a string containing more than one value this attempts to resolve
        /// valid result
        /// </summary>
        /// <param name="text">the string that makes up the value</param>
        /// <param name="s0">valid component result</param>
        /// <param name="s1">remainder following the component</param>
        /// <returns></returns>
        public static bool GetComponentSubTypePattern_(string text, out string s0, out string s1)
        {
            s0 = s1 = string.Empty;

            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // Texts shorter than three characters are rejected before any splitting.
            if (text.Length < 3)
            {
                return false;
            }

            // Removes the spaced slash so that "AB / CD" becomes "ABCD", a single token, before
            // the split.
            text = text.Replace(" / ", "");
            Regex pattern = new Regex("[ ()[\\]{}]");
            string[] items = pattern.Split(text);
            if (items.Count() == 0)
              return false;
            // Split always yields at least one element; this rejects a text that starts with a
            // space or bracket, since that leaves an empty first piece.
            if (string.IsNullOrEmpty(items[0]) || string.IsNullOrWhiteSpace(items[0]) )
              return false;
            List <string> candidates = new List<string>();
            foreach (string s in items)
            {
              if (!string.IsNullOrWhiteSpace(s) && !string.IsNullOrEmpty(s))
              {
                // Each non-blank piece is trimmed and passed through ReplaceIllegalCharacters with
                // the separator set; a piece that comes back blank is dropped.
                string cleaned = ReplaceIllegalCharacters(s.Trim(), separatorText);
                if (!string.IsNullOrWhiteSpace(cleaned) && !string.IsNullOrEmpty(cleaned))
                  candidates.Add(cleaned);
              }
            }
            if (candidates.Count() == 0)
              return false;

            // s0 comes only from the first candidate, and only if it has no whitespace and one to
            // four characters; otherwise the whole parse fails.
            if (!TryGetShortToken(candidates, 0, out s0))
                return false;

            // find the index of the s0 in original string
            int index = text.IndexOf(s0) + s0.Length;

            // With one candidate s1 stays empty. Otherwise s1 is everything in text after the
            // first occurrence of s0, so if s0 is "AHU" in "AHU 01-B", s1 starts as " 01-B".
            if (candidates.Count() > 1)
                s1 = text.Substring(index);

            if (string.IsNullOrEmpty(s1))
            {
                return true;
            }
            // first char should be a 'SPACE' so remove any allowable characters 
            // we don't really care what it is, it should be spacing - but we cater
            // for it anyway just in case text is wrong
            s1 = s1.TrimStart(separatorText.ToCharArray());

            return true;

        }
        /// <summary>
        /// Given a string containing more than one value this attempts to resolve
        /// valid result
        /// </summary>
        /// <param name="text">the string that makes up the value</param>
        /// <param name="s0">valid s0 result</param>
        /// <param name="s1">valid filename-making result</param>
        /// <returns></returns>
        public static bool GetComponentSubTypePattern(string text, out string s0, out string s1)
        {
            s0 = s1 = string.Empty;

            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            if (text.Length < 3)
            {
                return false;
            }

            // Once the first character that is not a letter or digit is seen, the flag stays set,
            // so all later characters, letters included, go to s1.
            bool spacingFound = false;
            for (int i = 0; i < text.Length; i++)
            {
                if (!spacingFound && char.IsLetterOrDigit(text[i]))
                {
                    s0 += text[i];
                }
                else
                {
                    spacingFound = true;
                    s1 += text[i];
                }
            }

            // For "AHU-01 B", s0 is "AHU" and s1 collects "-01 B", which becomes "01 B" after
            // trimming; a text with no such character leaves s1 empty.
            s1 = s1.TrimStart(separatorText.ToCharArray());
            // Fails when the text starts with a non-alphanumeric character, for example "-AB",
            // since s0 then stays empty.
            return !string.IsNullOrEmpty(s0);
        }
        /// <summary>
        /// Gets the item at the given position if it is not empty, contains no
        /// whitespace and is shorter than five characters
        /// </summary>
        /// <param name="items"></param>
        /// <param name="position"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private static bool TryGetShortToken(List<string> items, int position, out string token)
        {
            string value = string.Empty;
            token = value;

            // Only checks that the list is non-empty, so position must be a valid index; the
            // caller in this file passes 0.
            if (items.Count < 1)
                return false;

            if (string.IsNullOrEmpty(items[position]))
                return false;

            if (items[position].Any(x => char.IsWhiteSpace(x)))
            {
                return false;
            }

            // Accepts one to four characters; five or more are rejected.
            if (items[position].Length >= 5)
                return false;

            token = items[position];
            return true;
        }
        /// <summary>
        /// Checks that the value is not empty, contains no whitespace and is
        /// shorter than seven characters
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool LooksLikeValidRefCompNo1(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            if (value.Any(x => char.IsWhiteSpace(x)))
                return false;

            // Accepts one to six characters.
            if (value.Length >= 7)
                return false;

            return true;


        }
        /// <summary>
        /// Takes the first value if it contains no whitespace and has two or
        /// three characters
        /// </summary>
        /// <param name="values"></param>
        /// <param name="valid"></param>
        /// <returns></returns>
        public static bool LooksLikeValidRefCompClass(List<string> values, out string valid)
        {
            valid = string.Empty;

            if (values.Count < 1)
                return false;

            if (string.IsNullOrEmpty(values[0]))
                return false;

            if (values[0].Any(x => char.IsWhiteSpace(x)))
                return false;

            // Only the first value is checked, and it must be two or three characters long; later
            // values are ignored.
            if (values[0].Length > 1 && values[0].Length < 4)
            {
                valid = values[0];
                return true;
            }

            return false;
        }
        /// <summary>
        /// Checks that the value starts with a letter, contains no whitespace
        /// and has two to six characters
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool LooksLikeValidRefCompClass(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            if (!char.IsLetter(value[0]))
            {
                return false;
            }

            if (value.Any(x => char.IsWhiteSpace(x)))
                return false;

            // After the leading-letter check, lengths two to six pass.
            if (value.Length > 1 && value.Length < 7)
                return true;

            return false;
        }
        /// <summary>
        /// Splits the text at the boundaries between digits and non-digits
        /// into up to three parts
        /// </summary>
        /// <param name="text"></param>
        /// <param name="s0"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        public static bool GetComponentTypePatternx(string text, out string s0, out string s1, out string s2)
        {
            // Unlike the other parsers, the outputs start as null, and any of them can still be
            // null when the method returns true.
            s0 = s1 = s2 = null;

            if (string.IsNullOrEmpty(text))
                return false;

            if (text.Length < 3)
            {
                return false;
            }

            if (!char.IsLetter(text[0]))
            {
                return false;
            }

            text = text.Replace(" / ", "");
            StringBuilder sb = new StringBuilder();

            // At each boundary between a digit and a non-digit, the character before the boundary
            // is written followed by " / ". Other characters are kept only if they are letters or
            // digits, so punctuation inside a run is dropped.
            for (int i = 0; i < text.Length - 1; i++)
            {
                if (!char.IsDigit(text[i]) && char.IsDigit(text[i + 1]) || char.IsDigit(text[i]) && !char.IsDigit(text[i + 1]))
                {
                    sb.Append(text[i]);
                    sb.Append(" / ");
                }
                else if (char.IsLetterOrDigit(text[i]))
                    sb.Append(text[i]);
            }
            // The loop stops one character short because it looks ahead, so the last character is
            // appended here without any filtering.
            sb.Append(text[text.Length - 1]);
            // For "AB12CD3" the builder holds "AB / 12 / CD / 3", which splits into "AB", "12",
            // "CD" and "3".
            string[] parts = sb.ToString().Split(new[] { ' ', '/' }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < parts.Length; j++)
            {
                string item = parts[j];
                // A lone punctuation part is skipped but still uses up its index, so the next part
                // does not move into s0 or s1.
                bool isSeparator = string.IsNullOrEmpty(item) || item.Length == 1 && !char.IsLetterOrDigit(item[0]);
                if (isSeparator)
                    continue;
                // The first part goes to s0 and the second to s1, and every later part is
                // concatenated into s2; "AB12CD3" gives "AB", "12" and "CD3".
                if (j == 0)
                    s0 = parts[j];
                else if (j == 1)
                    s1 = parts[j];
                else
                    s2 = s2 + parts[j];
            }

            // Returns true whenever the early checks pass, even when fewer than three parts were
            // found; "AB1" leaves s2 null.
            return true;
        }
        /// <summary>
        /// Adaptation of GetComponentSubTypePattern to be more lenient
        /// </summary>
        /// <param name="toTest"></param>
        /// <param name="s0"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        public static bool MatchTypeComponentPattern(string toTest, out string s0, out string s1, out string s2)
        {
            s0 = s1 = s2 = string.Empty;
            if (string.IsNullOrEmpty(toTest))
                return false;

            if (toTest.Length < 3)
            {
                return false;
            }

            if (!char.IsLetter(toTest[0]))
            {
                return false;
            }

            // Every text that reaches this point starts with a letter, so this check does not
            // reject any of them.
            if (!toTest.Where(c => c != ' ').Any())
                return false;

            // Takes the first run of digits and spaces, starting at the first digit. For "AHU 12
            // B." this is "12 "; with no digit at all it is empty.
            string value = new String(toTest.SkipWhile(c => !char.IsDigit(c))
                            .TakeWhile(c => char.IsDigit(c) || c == ' ').ToArray());

            if (value.Length == toTest.Length)
            {
                return false;
            }
            // With an empty value, IndexOf returns 0, so the later checks measure from the start
            // of the text.
            int index = toTest.IndexOf(value);
            if (index < 0)
            {
                return false;
            }

            int digitsEnd = index + value.Length;
            // Skips any digits left after the run and then takes the following letters and digits;
            // for "AHU 12 B." this is "B".
            string trailingMaterial = new String(toTest.Substring(digitsEnd)
                .SkipWhile(c => char.IsDigit(c))
                .TakeWhile(c => char.IsLetterOrDigit(c)).ToArray());

            // The trailing letters must start no more than one character after the digit run,
            // measured from their first occurrence anywhere in the text.
            if (toTest.IndexOf(trailingMaterial) > digitsEnd + 1)
            {
                return false;
            }

            int trailingEnd = toTest.IndexOf(trailingMaterial, StringComparison.Ordinal);
            trailingEnd += trailingMaterial.Length;
            // Requires at least one character after the trailing letters. "AHU 12 B" ends at 8
            // with length 8 and is rejected, while "AHU 12 B." passes.
            if (trailingEnd == -1 || trailingEnd + 1 > toTest.Length)
            {
                return false;
            }

            // From here on, regex patterns held in ResourceStrings are tried in a fixed order on
            // the trimmed text. The first pattern whose extra check also succeeds decides the
            // result; when a pattern matches but its extra check fails, the method moves on to the
            // next pattern.
            string pattern = ResourceStrings.LookupString(122108);
            toTest = toTest.Trim();
            Match match = Regex.Match(toTest, pattern);
            if (match.Success)
            {
                // Only the matched portion is split on '.', and all three outputs are set only
                // when it has exactly three parts.
                string[] parts = match.Value.Split('.');
                if (parts.Count() == 3)
                {
                    s0 = parts[0].Trim();
                    s1 = parts[1].Trim();
                    s2 = parts[2].Trim();
                    return true; // match
                }
            }

            pattern = ResourceStrings.LookupString(122088);
            match = Regex.Match(toTest, pattern);
            if (match.Success)
            {
                // The second pattern sets s0 and s1 only when its match has exactly two
                // dot-separated parts.
                string[] matches = match.Value.Split('.');
                if (matches.Count() == 2)
                {
                    s0 = matches[0].Trim();
                    s1 = matches[1].Trim();
                    return true; // match
                }
            }

            pattern = ResourceStrings.LookupString(122048);
            match = Regex.Match(toTest, pattern);
            if (match.Success)
            {
                // This branch splits the whole text on spaces, not just the match, and takes the
                // first word as s0 if it is longer than two characters.
                string[] parts = toTest.Split(' ');
                if (parts.Count() == 0)
                {
                    return false;
                }
                else
                {
                    string first = parts[0].Trim();
                    if (first.Length > 2)
                    {
                        s0 = first;
                        return true; // match
                    }
                }
            }

            pattern = ResourceStrings.LookupString(122034);
            match = Regex.Match(toTest, pattern);
            if (match.Success)
            {
                // Uses the text before the first '.' of the whole text, removes another looked-up
                // resource string from it, and accepts it as s0 only when more than two characters
                // remain.
                string[] parts = toTest.Split('.');
                if (parts.Count() == 0)
                {
                    return false;
                }
                else
                {
                    string first = parts[0].Replace(ResourceStrings.LookupString(36854), string.Empty).Trim();
                    if (first.Length > 2)
                    {
                        s0 = first;
                        return true; // match
                    }
                }
            }

            pattern = ResourceStrings.LookupString(122016);
            match = Regex.Match(toTest, pattern);
            if (match.Success)
            {
                // s0 is the trimmed text before the match of a second looked-up regex, and s1 is
                // that whole match, since group 0 is always the full match.
                Regex nonDigitsSequence = new Regex(ResourceStrings.LookupString(122010));
                Match nonDigitsMatch = nonDigitsSequence.Match(toTest);
                if (nonDigitsMatch.Success)
                {
                    int nonDigitsStart = nonDigitsMatch.Index;
                    s0 = toTest.Substring(0, nonDigitsStart).Trim();
                    if (nonDigitsMatch.Groups.Count > 0)
                    {
                        s1 = nonDigitsMatch.Groups[0].Value;
                    }

                    return true;
                }
            }

            // The last pattern is tried only on texts of exactly three characters after trimming.
            if (toTest.Length > 3)
                return false;

            pattern = ResourceStrings.LookupString(122014);
            match = Regex.Match(toTest, pattern);
            if (match.Success)
            {
                string candidate = match.Value;
                // The looked-up resource string is removed from the match, and a result shorter
                // than two characters fails at once instead of falling through.
                candidate = candidate.Replace(ResourceStrings.LookupString(36854), string.Empty).Trim();
                if (candidate.Length < 2)
                    return false;

                s0 = candidate;
                return true;
            }

            return false;
        }

        public static List<ParameterData> GetSharedParameterData(Document doc, BindingMap bindingMap, ForgeTypeId specTypeId)
        {
            // Each entry pairs a Definition key with its binding. Entries are added only when the
            // binding has at least one non-null category, the key is an InternalDefinition whose
            // element is a SharedParameterElement, and, when specTypeId is given, the data types
            // match.
            DefinitionBindingMapIterator iterator = bindingMap.ForwardIterator();
            List<ParameterData> list = new List<ParameterData>();
            while (iterator.MoveNext())
            {
                ElementBinding binding = (ElementBinding)iterator.Current;
                if (binding == null)
                {
                    continue;
                }

                // Categories that come back null are skipped, so a binding with only null
                // categories counts as unbound and is dropped.
                IEnumerable<ElementId> categoryIds = from cat in binding.Categories.Cast<Category>()
                                                    where cat != null
                                                    select cat.Id;
                if (categoryIds.Count() != 0)
                {
                    Definition key = iterator.Key;
                    if (!(key is InternalDefinition interDef) || !(doc.GetElement(interDef.Id) is SharedParameterElement shared) || (specTypeId != null && interDef.GetDataType() != specTypeId))
                    {
                        continue;
                    }

                    // Instance is true only for an InstanceBinding. Categories stores the integer
                    // values of all bound categories, and ParameterKey is the GUID as text.
                    ParameterData parameterData = new ParameterData
                    {
                        Name = shared.Name,
                        ParameterKey = shared.GuidValue.ToString(),
                        Instance = binding is InstanceBinding,
                        ParameterType = interDef.GetDataType(),
                        Categories = categoryIds.Select(assignedCategoryId => assignedCategoryId.IntegerValue)
                            .ToList()
                    };
                    list.Add(parameterData);
                }
            }
            return list;
        }

        public static List<ParameterData> GetSharedParameterData(Document doc, List<ElementId> categoriesToUse, BindingMap bindingMap, ForgeTypeId specTypeId, bool instanceOnly)
        {
            DefinitionBindingMapIterator iterator = bindingMap.ForwardIterator();
            List<ParameterData> list = new List<ParameterData>();
            while (iterator.MoveNext())
            {
                ElementBinding elementBinding = (ElementBinding)iterator.Current;
                // With instanceOnly set, type bindings are skipped; without it, both instance and
                // type bindings are kept.
                if (elementBinding == null || (instanceOnly && elementBinding is TypeBinding))
                {
                    continue;
                }

                IEnumerable<ElementId> categoryIds = from cat in elementBinding.Categories.Cast<Category>()
                                                    where cat != null
                                                    select cat.Id;
                // An entry is kept if any bound category is in categoriesToUse. The stored
                // Categories still list every bound category, not just the matching ones.
                if (!categoryIds.Any(assignedCategoryId => categoriesToUse.Contains(assignedCategoryId)))
                {
                    continue;
                }

                Definition key = iterator.Key;
                if (!(key is InternalDefinition interDef) || !(doc.GetElement(interDef.Id) is SharedParameterElement shared) || (specTypeId != null && interDef.GetDataType() != specTypeId))
                {
                    continue;
                }

                ParameterData parameterData = new ParameterData
                {
                    Name = shared.Name,
                    ParameterKey = shared.GuidValue.ToString(),
                    Instance = elementBinding is InstanceBinding,
                    ParameterType = interDef.GetDataType(),
                    Categories = categoryIds.Select(assignedCategoryId => assignedCategoryId.IntegerValue)
                        .ToList()
                };
                list.Add(parameterData);
            }
            return list;
        }

        /// <summary>
        /// Retrieves the list of element ids that have parameters varying across groups
        /// of the specified type and are assigned to the supplied categories.
        /// </summary>
        /// <param name="doc">The document to check.</param>
        /// <param name="bindingMap">The binding map to use when determining categories.</param>
        /// <param name="categoryIds">The category ids to check.</param>
        /// <param name="specTypeId">The data filter containing the type of parameter to check. If null any type will be allowed.</param>
        /// <param name="instanceOnly">True to only include parameters assigned as Instance, false to only include parameters assigned as Type.</param>
        /// <returns>The list of Ids for the parameters.</returns>
        public static List<ElementId> GetParameterData(Document doc, BindingMap bindingMap, List<ElementId> categoryIds, ForgeTypeId specTypeId, bool instanceOnly)
        {
            DefinitionBindingMapIterator iterator = bindingMap.ForwardIterator();
            List<ElementId> list = new List<ElementId>();
            while (iterator.MoveNext())
            {
                ElementBinding elementBinding = (ElementBinding)iterator.Current;
                if (elementBinding == null)
                {
                    continue;
                }

                // Unlike GetSharedParameterData, the flag works both ways: true keeps only
                // instance bindings and false keeps only type bindings.
                if ((instanceOnly && elementBinding is TypeBinding) || (!instanceOnly && elementBinding is InstanceBinding))
                {
                    continue;
                }

                List<ElementId> boundCategoryIds = (from cat in elementBinding.Categories.Cast<Category>()
                                         where cat != null
                                         select cat.Id).ToList();
                // At least one bound category must appear in categoryIds; an empty categoryIds
                // list therefore rejects every entry.
                if (boundCategoryIds.Count() == 0 || !boundCategoryIds.Any(assignedCategoryId => categoryIds.Contains(assignedCategoryId)))
                {
                    continue;
                }

                if (iterator.Key is ExternalDefinition externalDef)
                {
                    if (specTypeId != null && externalDef.GetDataType() != specTypeId)
                    {
                        continue;
                    }

                    // External definitions are matched to the document by GUID; an entry with no
                    // SharedParameterElement in the document is skipped.
                    SharedParameterElement shared = SharedParameterElement.Lookup(doc, externalDef.GUID);
                    if (shared != null && shared.GetDefinition().VariesAcrossGroups)
                    {
                        list.Add(shared.Id);
                    }
                }
                else if (iterator.Key is InternalDefinition interDef)
                {
                    if (specTypeId != null && interDef.GetDataType() != specTypeId)
                    {
                        continue;
                    }

                    // Internal definitions count only when their element is a
                    // SharedParameterElement, and the definition's own id is added.
                    if (doc.GetElement(interDef.Id) is SharedParameterElement && interDef.VariesAcrossGroups)
                    {
                        list.Add(interDef.Id);
                    }
                }
            }
            // Duplicate ids are removed, so each parameter element appears once, in order of first
            // appearance.
            return list.Distinct().ToList();
        }
    }
}
