// Stands in for Microsoft.VisualBasic.FileIO.FieldType of the .NET Framework: see README.md.
namespace Microsoft.VisualBasic.FileIO
{
    public enum FieldType
    {
        Delimited = 0,
        FixedWidth = 1
    }
}
