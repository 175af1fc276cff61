// Stands in for Autodesk Revit's model files (.rvt): link placements in the plain XML model. See README.md.
using System;
using System.Xml.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.StandIn
{
    public static partial class ModelFile
    {
        // A link stands at origin="x,y,z", turned by rotation (radians about Z).
        private static Transform ReadLinkTransform(XElement x)
        {
            Transform rotation = Transform.CreateRotation(XYZ.BasisZ, (double?)x.Attribute("rotation") ?? 0.0);
            XYZ origin = x.Attribute("origin") == null ? XYZ.Zero : Point((string)x.Attribute("origin"));
            return Transform.CreateTranslation(origin).Multiply(rotation);
        }

        private static void WriteLinkTransform(XElement x, Transform transform)
        {
            if (!transform.Origin.IsZeroLength()) x.Add(new XAttribute("origin", Text(transform.Origin)));
            double angle = Math.Atan2(transform.BasisX.Y, transform.BasisX.X);
            if (angle != 0.0) x.Add(new XAttribute("rotation", angle));
        }
    }
}
