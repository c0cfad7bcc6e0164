namespace NCoverExplorer.Core.Configuration
{
    /// <summary>
    /// The settings shared by NCoverExplorer.exe and NCoverExplorer.Console.exe.
    /// </summary>
    public interface IExplorerConfiguration
    {
        /// <summary>
        /// The coverage percentage below which a node counts as poorly covered.
        /// </summary>
        double SatisfactoryCoverageThreshold { get; set; }
    }
}
