// Stands in for the Revit host program: see README.md.
namespace RevitHost
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            return 0;
        }
    }
}
