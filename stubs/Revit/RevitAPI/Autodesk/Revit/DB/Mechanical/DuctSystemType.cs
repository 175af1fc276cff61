// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB.Mechanical
{
    public enum DuctSystemType
    {
        UndefinedSystemType = 0,
        SupplyAir = 1,
        ReturnAir = 2,
        ExhaustAir = 3,
        OtherAir = 4,
    }
}
