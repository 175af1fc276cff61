/*
 * A Revit external command that creates a parameter file through CommonUtils.ParameterFactory,
 * passing it the running application and a label from Language.GetFunctionLabel.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using CommonUtils;

namespace CodeTracker
{
    [Transaction( TransactionMode.Manual )]
    public class CreateParameterFile : IExternalCommand
    {
        public Result Execute(
          ExternalCommandData commandData,
          ref string message,
          ElementSet elements )
        {
            UIApplication uiapp = commandData.Application;
            Application app = uiapp.Application;



            CommonUtils.ParameterFactory paramFactory = new CommonUtils.ParameterFactory();

            paramFactory.CreateParameterFile( app, Language.GetFunctionLabel( 2219 ) );

            // No result from CreateParameterFile is checked here, so the command reports Succeeded
            // whenever that call returns normally.
            return Result.Succeeded;
        }



    }
}
