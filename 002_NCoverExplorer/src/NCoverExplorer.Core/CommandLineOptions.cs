namespace NCoverExplorer.Core
{
    /// <summary>
    /// The arguments NCoverExplorer.exe was started with: each names a coverage file to open.
    /// </summary>
    public class CommandLineOptions
    {
        public CommandLineOptions(string[] args)
        {
            CoverageFileNames = args;
        }

        public string[] CoverageFileNames { get; }
    }
}
