/*
 * Two Revit helpers that act on shared parameters of instance elements whose category is in
 * CodeTrackerUtils.ValidCategories. One writes a given string into the parameter with a given GUID
 * and into the IfcOverride parameter, either on the current selection or, failing that, on
 * elements the user picks one at a time. The other empties a fixed set of TF parameters on the
 * current selection after the user confirms. Both return Cancelled for family documents and
 * Succeeded in every other case.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CodeTracker;
using CommonUtils;
using System;
using System.Collections.Generic;
using System.Linq;

internal static class SharedParameterCommands
{
    /// <summary>
    /// Writes the value to the shared parameter of the selected elements,
    /// or else of the elements the user picks.
    /// </summary>
    public static Result PickAndTagElements(
        UIDocument uiDoc,
        string pName,
        Guid pGuid )
    {
        Document doc = uiDoc.Document;

        if ( doc.IsFamilyDocument )
        {
            return Result.Cancelled;
        }
        else
        {
            ParameterIds parameterIds = new ParameterIds( uiDoc.Document );
            parameterIds.HasTFMProjectParameters();
        }


        // use the current selection if it holds valid elements
        ICollection<ElementId> selectedIds = uiDoc.Selection.GetElementIds();
        if ( selectedIds.Any() )
        {
            // Only instance elements whose category is in ValidCategories survive; if the
            // selection holds none, execution falls through to interactive picking instead of
            // returning.
            FilteredElementCollector collector
              = new FilteredElementCollector( doc, selectedIds )
                .WhereElementIsNotElementType()
                .WherePasses( new ElementMulticategoryFilter( CodeTrackerUtils.ValidCategories ) );
            if ( collector.Any())
            {
                using ( Transaction trans = new Transaction( doc, "Set " + pName ) )
                {
                    trans.Start();
                    foreach ( Element e in collector )
                    {
                        // pName is the string written here, so the same text lands in the pGuid
                        // parameter and in the IfcOverride parameter of every filtered element,
                        // all in one transaction.
                        SharedParameterFactory.SetStringParameter(pName, e, pGuid);
                        SharedParameterFactory.SetStringParameter( pName, e,ParameterIds.IfcOverride );
                    }
                    trans.Commit();
                }
                return Result.Succeeded;
            }
        }


        int cnt = 0;
        // The category enums are turned into ElementIds by their integer values, so the pick
        // filter works on the same category set as the selection path.
        ElementPickFilter filter = new ElementPickFilter(
          CodeTrackerUtils.ValidCategories.Select<BuiltInCategory, ElementId>(
            a => new ElementId( ( int ) a ) ).ToList() ); 

        // cnt is never changed inside the loop, so picking repeats until PickObject throws, as it
        // does when the user cancels the pick; that exception ends the command with Succeeded.
        do
        {
            Reference reference = null;
            try
            {
                reference = uiDoc.Selection.PickObject( ObjectType.Element,
                                      filter );
            }
            catch
            {
                return Result.Succeeded;
            }
            if ( reference == null )
            {
                // continue jumps to the loop condition, which is still true, so a null reference
                // simply starts another pick.
                continue;
            }          

            // Each picked element gets its own transaction, so every pick is committed, and can be
            // undone, apart from the others.
            using ( Transaction trans = new Transaction( doc, "Set " + pName ) )
            {
                trans.Start();

                Element e = doc.GetElement( reference );
                SharedParameterFactory.SetStringParameter( pName, e, pGuid );
                SharedParameterFactory.SetStringParameter( pName, e, ParameterIds.IfcOverride );
                
                trans.Commit();
            }
        }
        while ( cnt < 1 );
        return Result.Succeeded;
    }

    public static Result ClearSharedParameters(
      UIDocument uiDoc, Guid pGuid )
    {
        Document doc = uiDoc.Document;

        if ( doc.IsFamilyDocument )
        {
            return Result.Cancelled;
        }

        // This empty string is the value written into each TF parameter below, which is how the
        // values are cleared.
        string sharedParameterName = string.Empty;

        // use the current selection if it holds valid elements
        ICollection<ElementId> selectedIds
          = uiDoc.Selection.GetElementIds();
        // With an empty selection nothing is cleared and the method returns Succeeded; unlike
        // PickAndTagElements there is no interactive picking here.
        if ( selectedIds.Any() )
        {
            FilteredElementCollector collector
              = new FilteredElementCollector( doc, selectedIds )
                .WhereElementIsNotElementType()
                .WherePasses( new ElementMulticategoryFilter( CodeTrackerUtils.ValidCategories ) );
            if ( !collector.Any() )
            {
                TaskDialog.Show( Language.GetFunctionLabel( 1451 ), Language.GetGeneralLabel( 2234 ) );
                return Result.Succeeded;
            }
            else
            {
                // The prompt text is the number of matching elements followed by a localized
                // label, for example "4" and then the label; any answer other than Yes leaves the
                // elements unchanged.
                if ( TaskDialog.Show( Language.GetFunctionLabel( 1451 ),
                  collector.Count().ToString() + Language.GetGeneralLabel( 1736 ), TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No )
                    != TaskDialogResult.Yes )
                {
                    return Result.Succeeded;
                }

            }

            // directly remove TF info
            using ( Transaction trans = new Transaction( doc, Language.GetTransactionLabel( 1733 ) ) )
            {
                trans.Start();
                // Fourteen TF parameters are emptied on each element inside one transaction, so
                // clearing all confirmed elements is committed or rolled back together.
                foreach ( Element e in collector )
                {
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFMissionID );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFMissionIDCounter );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFMissionName );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFPaymentInfoCategory );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFPaymentInfoGroup );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFPaymentInfoItem );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFPaymentInfoOverrideReason );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFPaymentInfoUnit );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFPaymentInfoPrice );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFPayoutInfoOperator );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFPaymentInfoCalculated );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFIsPaid );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFHasWarning );
                    SharedParameterFactory.SetStringParameter( sharedParameterName, e, ParameterIds.TFPaymentInfoCounter );
                }
                trans.Commit();
            }
        }

        return Result.Succeeded;
    }


}
