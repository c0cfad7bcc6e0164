// Stand-in for NCover's NCover.Interfaces.Reporting.ICoverageReportSettings.
using System.Collections.Generic;

namespace NCover.Interfaces.Reporting
{
    /// <summary>
    /// One report run.
    /// </summary>
    public interface ICoverageReportSettings
    {
        List<string> CoverageFiles { get; }

        string MergeFileName { get; }

        string XmlReportFileName { get; }

        string HtmlReportFileName { get; }

        ReportType ReportType { get; }

        string ProjectName { get; }

        CoverageSortBy SortBy { get; }

        CoverageFilter FilterBy { get; }

        bool ShowExcluded { get; }

        double MinimumCoverage { get; }

        bool FailIfBelowMinimum { get; }

        bool FailIfBelowCombinedMinimum { get; }
    }
}
