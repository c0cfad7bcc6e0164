// Stand-in for NCover's report filters, numbered as the console's help lists them.
namespace NCover.Interfaces.Reporting
{
    /// <summary>
    /// The nodes a report leaves out.
    /// </summary>
    public enum CoverageFilter
    {
        None,
        HideUnvisited,
        HideFullyCovered,
        HideThresholdCovered
    }
}
