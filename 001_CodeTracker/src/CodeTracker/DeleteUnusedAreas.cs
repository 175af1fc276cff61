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
            var allareaschemes = new FilteredElementCollector( doc )
              .OfClass( typeof( AreaScheme ) )
              .Cast<AreaScheme>().Select( a => a.Id );

            var allareaplans = new FilteredElementCollector( doc )
              .WhereElementIsNotElementType()
              .OfClass( typeof( View ) )
              .Cast<View>().Where( a => !a.IsTemplate && a.ViewType == ViewType.AreaPlan )
              .Cast<ViewPlan>().Select( a => a.AreaScheme.Id )
              .Distinct();
            var unusedareaschemes = allareaschemes.Except( allareaplans );

            List<ElementId> areaschemetobedeleted;

            // get the areas in an unused area scheme
            var areasintaggedareaschemes = new FilteredElementCollector( doc )
              .OfCategory( BuiltInCategory.OST_Areas )
              .Cast<Area>().Where( a => !allareaplans.Contains( a.AreaScheme.Id ) )
              .Select( a => a.Id ).ToList();
            if ( areasintaggedareaschemes.Count == 0 )
            {
                return Result.Succeeded; // no areas in unused area schemes, do nothing
            }

            // get the unused areaschemes
            areaschemetobedeleted = unusedareaschemes.ToList();


            using ( Transaction trans = new Transaction( doc, Language.GetFunctionLabel( 2216 ) ) )
            {
                trans.Start();

                doc.Delete( areasintaggedareaschemes );
                doc.Delete( areaschemetobedeleted );

                trans.Commit();
            }
            return Result.Succeeded;
        }
    }


}
