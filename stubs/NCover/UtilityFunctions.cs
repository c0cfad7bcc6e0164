// Stand-in for NCover's NCover.Utilities.UtilityFunctions.
using System.Reflection;

namespace NCover.Utilities
{
    /// <summary>
    /// Helpers shared by the programs.
    /// </summary>
    public static class UtilityFunctions
    {
        public static string GetStandardApplicationTitle(string name)
        {
            return name + " v" + Assembly.GetEntryAssembly().GetName().Version;
        }
    }
}
