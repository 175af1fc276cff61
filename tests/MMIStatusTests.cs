/*
 * Checks the MMI status commands on three walls of one type; each command writes its fixed level
 * as text into the MMI parameter of the elements it handles. Run supplies Console input as the
 * user's picks and activates a session with the given selection. With no selection, each line of
 * input acts as a pick.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;
using CodeTracker;
using Xunit;

namespace Tests
{
    public class MMIStatusTests
    {
        private static Document Model()
        {
            return ModelFile.Parse(
                "<Model>" +
                "<Element id='400' class='WallType' category='OST_Walls' name='Generic' family='Basic Wall' />" +
                "<Element id='500' class='Wall' category='OST_Walls' name='Generic' type='400' />" +
                "<Element id='501' class='Wall' category='OST_Walls' name='Generic' type='400' />" +
                "<Element id='502' class='Wall' category='OST_Walls' name='Generic' type='400' />" +
                "</Model>");
        }

        private static string Level(Document doc, int id)
        {
            // Null when the element lacks the MMI parameter.
            return doc.GetElement(new ElementId(id)).get_Parameter(ParameterIds.MMI)?.AsString();
        }

        private static Result Run(IExternalCommand command, Document doc, string input, params int[] selection)
        {
            Console.SetIn(new StringReader(input));
            string message = string.Empty;
            return command.Execute(Session.Activate(doc, Array.ConvertAll(selection, id => new ElementId(id))), ref message, new ElementSet());
        }

        [Fact]
        public void EachPulldownsCommandWritesItsLevelOnTheSelection()
        {
            Document doc = Model();

            Assert.Equal(Result.Succeeded, Run(new SetDesignStatus320(), doc, "", 500));
            Run(new SetConstructionStatus450(), doc, "", 501);
            Run(new SetOperationalStatus500(), doc, "", 502);

            Assert.Equal("320", Level(doc, 500));
            Assert.Equal("450", Level(doc, 501));
            Assert.Equal("500", Level(doc, 502));
        }

        [Fact]
        public void WithNoSelectionTheUserPicksUntilEsc()
        {
            Document doc = Model();

            // With no selection the input picks 500 and 502, and the blank line ends picking, so
            // wall 501 keeps no level.
            Assert.Equal(Result.Succeeded, Run(new SetDesignStatus100(), doc, "500\n502\n\n"));

            Assert.Equal("100", Level(doc, 500));
            Assert.Null(Level(doc, 501));
            Assert.Equal("100", Level(doc, 502));
        }

        [Fact]
        public void AnEmptySelectionWithNoPicksChangesNothing()
        {
            Document doc = Model();

            // No selection and no picks still reports success but writes nothing.
            Assert.Equal(Result.Succeeded, Run(new SetDesignStatus200(), doc, ""));

            Assert.Null(Level(doc, 500));
        }
    }
}
