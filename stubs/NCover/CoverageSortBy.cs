// Stand-in for NCover's report sort orders, numbered as the console's help lists them.
namespace NCover.Interfaces.Reporting
{
    /// <summary>
    /// The order of a report's nodes.
    /// </summary>
    public enum CoverageSortBy
    {
        Name,
        ClassLine,
        CoveragePercentageAscending,
        CoveragePercentageDescending,
        UnvisitedSequencePointsAscending,
        UnvisitedSequencePointsDescending,
        VisitCountAscending,
        VisitCountDescending,
        FunctionCoverageAscending,
        FunctionCoverageDescending
    }
}
