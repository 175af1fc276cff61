/*
 * Revit external command that checks the document for the TFM project parameters and, only when
 * they exist, opens the copy-from dialog modally; otherwise it shows a localized message and
 * reports Failed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using CommonUtils;

namespace CodeTracker
{
    [Transaction( TransactionMode.Manual )]
    public class CopyTFMValuesFrom : IExternalCommand
    {
        public Result Execute(
          ExternalCommandData commandData,
          ref string message,
          ElementSet elements )
        {

            Document doc = commandData.Application.ActiveUIDocument.Document;

            ParameterIds parameterIds = new ParameterIds( doc );
            bool tfmParametersExist = parameterIds.IsTFMProjectParameterExist();
            if ( !tfmParametersExist )
            {
                TaskDialog.Show( Language.GetFunctionLabel( 360 ), Language.GetCommonMessage( 2338 ) );
                return Result.Failed;
            }

            // The using block disposes the dialog once ShowDialog returns, and the command then
            // returns Succeeded whatever the user did in it.
            using ( CopyFromUI copyFromUI = new CopyFromUI( commandData.Application ) )
            {
                copyFromUI.ShowDialog();
            }


            return Result.Succeeded;
        }




    }
}
