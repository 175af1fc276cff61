/*
 * Tests that the element-filters command posts one command in a project document and posts nothing
 * when the model is marked as a family. Posted loads the model XML beside this source file, adds
 * attributes to its root element, runs the command while capturing console output, and returns
 * that output.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;
using CodeTracker;
using Xunit;

namespace Tests
{
    /// <summary>The "Filters" button's command (in SelectFilter.cs, which comes into the build with all its windows).</summary>
    public class ToolsSelectFilterTests
    {
        private static string Posted(string modelAttributes, [CallerFilePath] string source = "")
        {
            string xml = File.ReadAllText(Path.Combine(Path.GetDirectoryName(source), "Tools.rvt.xml"));
            // The attributes are spliced in right after the title attribute, so an empty string
            // leaves the model as saved and " family=\"true\"" adds a root attribute.
            Document doc = ModelFile.Parse(xml.Replace("<Model title=\"Tools\"", "<Model title=\"Tools\"" + modelAttributes));
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                string message = string.Empty;
                Assert.Equal(Result.Succeeded, new ElementFilters().Execute(Session.Activate(doc), ref message, new ElementSet()));
            }
            finally
            {
                // Restored in finally so a failing assert inside does not leave later tests
                // writing into this StringWriter.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void ElementFiltersPostsRevitsFiltersCommand()
        {
            // Trim strips the line break that follows the posted text, so only the command text
            // itself is compared.
            Assert.Equal("PostCommand: 33099", Posted("").Trim());
        }

        [Fact]
        public void ElementFiltersPostsNothingInAFamilyDocument()
        {
            // No Trim here: any output at all fails, and Posted has already required Succeeded.
            Assert.Equal("", Posted(" family=\"true\""));
        }
    }
}
