using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using CodeTracker;
using Xunit;

namespace Tests
{
    public class CodeTrackerTests
    {
        [Fact]
        public void SortByStringComparerOrdersNumberedCodesByTheirNumbers()
        {
            var codes = new List<string> { "360.10", "", "360.2", "36", "360.1.5", "361", "360" };
            var sorted = codes.OrderBy(c => c, new SortByStringComparer()).ToList();
            Assert.Equal(new List<string> { "", "36", "360", "360.1.5", "360.2", "360.10", "361" }, sorted);
        }
    }
}
