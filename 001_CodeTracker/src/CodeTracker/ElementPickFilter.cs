/*
 * Restricts interactive Revit picking to elements whose category is among the ids given at
 * construction, through one multicategory filter.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;

namespace CodeTracker
{
    public class ElementPickFilter : ISelectionFilter
    {
        private ElementMulticategoryFilter filter;

        public ElementPickFilter( ICollection<ElementId> categoryIds )
        {
            filter = new ElementMulticategoryFilter( categoryIds );
        }

        public bool AllowElement( Element e )
        {
            return filter.PassesFilter( e );
        }

        public bool AllowReference( Reference r, XYZ p )
        {
            // Returning false rejects every reference, so only whole elements can be picked.
            return false;
        }
    }

}
