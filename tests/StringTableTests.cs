/*
 * Keeps the string tables in step with the code. The tests scan the .cs files under the src
 * folders of two projects for lookup calls with literal ids. They then check that each such id has
 * a non-empty text, that GUID texts parse and differ per parameter, and that the listed pattern
 * texts compile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CodeTracker;
using CommonUtils;
using Xunit;

namespace Tests
{
    public class StringTableTests
    {
        // The one text that is empty on purpose: the wire's system component when it has no system.
        private static readonly int[] EmptyOnPurpose = { 115639 };

        /// <summary>
        /// Ids whose texts are regular expressions; constructing a Regex throws on an invalid
        /// pattern.
        /// </summary>
        private static readonly int[] RegularExpressions =
            { 120921, 121876, 122010, 122014, 122016, 122034, 122048, 122088, 122108, 122210, 122225 };

        private static string SourceText(string folder)
        {
            // Walks up from the test binaries until a folder holds the solution file; the loop has
            // no other exit.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "BelvaTor.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return string.Join("\n", Directory.GetFiles(Path.Combine(dir, folder, "src"), "*.cs", SearchOption.AllDirectories)
                .Select(File.ReadAllText));
        }

        private static IEnumerable<int> Ids(string text, string call)
        {
            // Matches only calls with a literal integer, e.g. LookupString( 115639 ); ids passed
            // in variables or expressions are not checked.
            return Regex.Matches(text, Regex.Escape(call) + @"\(\s*(\d+)\s*\)").Cast<Match>()
                .Select(m => int.Parse(m.Groups[1].Value)).Distinct();
        }

        [Fact]
        public void EveryIdTheCodeUsesHasAText()
        {
            string codeTracker = SourceText("001_CodeTracker");
            // Ids from all four label calls are checked through Language.GetFunctionLabel.
            var missing = Ids(codeTracker, "LookupString").Except(EmptyOnPurpose)
                .Where(id => ResourceStrings.LookupString(id) == string.Empty)
                .Concat(new[] { "GetFunctionLabel", "GetGeneralLabel", "GetTransactionLabel", "GetCommonMessage" }
                    .SelectMany(call => Ids(codeTracker, call)).Where(id => Language.GetFunctionLabel(id) == string.Empty))
                .Concat(Ids(SourceText("002_CommonUtils"), "LookupString").Where(id => StringLookup.LookupString(id) == string.Empty))
                .ToList();

            Assert.Empty(missing);
        }

        [Fact]
        public void EveryGuidTextParsesAndEveryParameterHasItsOwn()
        {
            var factory = new ParameterFactory().DRARELIO_GUIDs();

            // Equal counts of entries and of distinct GUIDs mean no two parameters share one.
            Assert.Equal(factory.Count, factory.Values.Distinct().Count());
            Assert.All(Regex.Matches(SourceText("002_CommonUtils"), @"new Guid\(StringLookup\.LookupString\((\d+)\)\)").Cast<Match>(),
                m => Guid.Parse(StringLookup.LookupString(int.Parse(m.Groups[1].Value))));
            Assert.All(ParameterIds.AllSharedParamGUIDs, g => Assert.Contains(g, factory.Values));
        }

        [Fact]
        public void EveryRegularExpressionTextCompiles()
        {
            Assert.All(RegularExpressions, id => Assert.NotEmpty(new Regex(ResourceStrings.LookupString(id)).ToString()));
        }
    }
}
