// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    // Revit's real numeric values (the code casts raw numbers to this enum).
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000011,
        OST_Windows = -2000014,
        OST_Doors = -2000023,
        OST_Floors = -2000032,
        OST_Roofs = -2000035,
        OST_Ceilings = -2000038,
        OST_Lines = -2000051,
        OST_Furniture = -2000080,
        OST_Columns = -2000100,
        OST_Stairs = -2000120,
        OST_Railings = -2000126,
        OST_GenericModel = -2000151,
        OST_Rooms = -2000160,
        OST_Levels = -2000240,
        OST_Materials = -2000700,
        OST_Casework = -2001000,
        OST_ElectricalEquipment = -2001040,
        OST_ElectricalFixtures = -2001060,
        OST_LightingFixtures = -2001120,
        OST_MechanicalEquipment = -2001140,
        OST_PlumbingFixtures = -2001160,
        OST_StructuralFoundation = -2001300,
        OST_StructuralFraming = -2001320,
        OST_StructuralColumns = -2001330,
        OST_SpecialityEquipment = -2001350,
        OST_RvtLinks = -2001352,
        OST_Sheets = -2003100,
        OST_ProjectInformation = -2003101,
        OST_Areas = -2003200,
        OST_MEPSpaces = -2003600,
        OST_VolumeOfInterest = -2006000,
        OST_DuctCurves = -2008000,
        OST_PipeCurves = -2008044,
    }
}
