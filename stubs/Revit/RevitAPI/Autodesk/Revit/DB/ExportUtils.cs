// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.DB
{
    public static class ExportUtils
    {
        // As Revit does: the GUID part of the element's unique id with its last 32 bits xor-ed with the element id.
        public static Guid GetExportId(Document document, ElementId elementId)
        {
            Element element = document.GetElement(elementId);
            byte[] bytes = new Guid(element.UniqueId.Substring(0, 36)).ToByteArray();
            uint last = (uint)(bytes[12] << 24 | bytes[13] << 16 | bytes[14] << 8 | bytes[15]) ^ (uint)elementId.IntegerValue;
            bytes[12] = (byte)(last >> 24);
            bytes[13] = (byte)(last >> 16);
            bytes[14] = (byte)(last >> 8);
            bytes[15] = (byte)last;
            return new Guid(bytes);
        }
    }
}
