// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public static class UnitUtils
    {
        // How many internal units (feet, radians) one of the unit is.
        private static readonly Dictionary<ForgeTypeId, double> Factors = new Dictionary<ForgeTypeId, double>
        {
            { UnitTypeId.Feet, 1.0 },
            { UnitTypeId.Meters, 1.0 / 0.3048 },
            { UnitTypeId.Centimeters, 1.0 / 30.48 },
            { UnitTypeId.Millimeters, 1.0 / 304.8 },
            { UnitTypeId.Degrees, Math.PI / 180.0 },
            { UnitTypeId.SquareMeters, 1.0 / (0.3048 * 0.3048) },
            { UnitTypeId.CubicMeters, 1.0 / (0.3048 * 0.3048 * 0.3048) },
        };

        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId)
        {
            return value * Factors[unitTypeId];
        }

        public static double ConvertFromInternalUnits(double value, ForgeTypeId unitTypeId)
        {
            return value / Factors[unitTypeId];
        }
    }
}
