/*
 * Revit external command that deletes the area schemes no non-template area plan view refers to,
 * together with every area whose scheme is outside that used set. Both deletions run in one
 * transaction, and only when at least one such area exists, so unused schemes that hold no areas
 * are left in place.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using CommonUtils;
#endregion

namespace CodeTracker
{
    [Transaction( TransactionMode.Manual )]
    public class DeleteUnusedAreas : IExternalCommand
    {
        public Result Execute(
          ExternalCommandData commandData,
          ref string message,
          ElementSet elements )
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;

            // get unused areaschemes
            var allAreaSchemeIds = new FilteredElementCollector( doc )
              .OfClass( typeof( AreaScheme ) )
              .Cast<AreaScheme>().Select( a => a.Id );

            // View templates are skipped, so a scheme referenced only by a template counts as
            // unused.
            var usedAreaSchemeIds = new FilteredElementCollector( doc )
              .WhereElementIsNotElementType()
              .OfClass( typeof( View ) )
              .Cast<View>().Where( a => !a.IsTemplate && a.ViewType == ViewType.AreaPlan )
              .Cast<ViewPlan>().Select( a => a.AreaScheme.Id )
              .Distinct();
            // Example: schemes A, B and C with area plans on A only leave B and C here; the query
            // is deferred and first runs at the ToList below.
            var unusedAreaSchemeIds = allAreaSchemeIds.Except( usedAreaSchemeIds );

            List<ElementId> areaSchemesToDelete;

            // get the areas in an unused area scheme
            var areasInUnusedSchemes = new FilteredElementCollector( doc )
              .OfCategory( BuiltInCategory.OST_Areas )
              .Cast<Area>().Where( a => !usedAreaSchemeIds.Contains( a.AreaScheme.Id ) )
              .Select( a => a.Id ).ToList();
            if ( areasInUnusedSchemes.Count == 0 )
            {
                return Result.Succeeded; // no areas in unused area schemes, do nothing
            }

            // get the unused areaschemes
            areaSchemesToDelete = unusedAreaSchemeIds.ToList();


            using ( Transaction trans = new Transaction( doc, Language.GetFunctionLabel( 2216 ) ) )
            {
                trans.Start();

                // Areas are deleted first, then the schemes, inside the same transaction, so an
                // exception from either call disposes the transaction without committing anything.
                doc.Delete( areasInUnusedSchemes );
                doc.Delete( areaSchemesToDelete );

                trans.Commit();
            }
            return Result.Succeeded;
        }
    }


}
