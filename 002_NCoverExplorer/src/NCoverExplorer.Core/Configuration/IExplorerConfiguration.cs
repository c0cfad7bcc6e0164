namespace NCoverExplorer.Core.Configuration
{
    /// <summary>
    /// The settings shared by NCoverExplorer.exe and NCoverExplorer.Console.exe.
    /// </summary>
    public interface IExplorerConfiguration
    {
        // A percentage.
        double SatisfactoryCoverageThreshold { get; set; }
    }
}
