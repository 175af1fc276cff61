// Stands in for Autodesk Revit's API: see README.md.
namespace Autodesk.Revit.DB
{
}
