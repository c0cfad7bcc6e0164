// Stand-in for NCover's NCover.Framework.Reports.CoverageReportSetting.
using System.Collections.Generic;
using NCover.Interfaces.Reporting;

namespace NCover.Framework.Reports
{
    /// <summary>
    /// One report run; a null file name writes no such file.
    /// </summary>
    public class CoverageReportSetting : ICoverageReportSettings
    {
        public List<string> CoverageFiles { get; set; } = new List<string>();

        public string MergeFileName { get; set; }

        public string XmlReportFileName { get; set; }

        public string HtmlReportFileName { get; set; }

        public ReportType ReportType { get; set; } = ReportType.ModuleSummary;

        public string ProjectName { get; set; }

        public CoverageSortBy SortBy { get; set; }

        public CoverageFilter FilterBy { get; set; }

        public bool ShowExcluded { get; set; }

        public double MinimumCoverage { get; set; }

        public bool FailIfBelowMinimum { get; set; }

        public bool FailIfBelowCombinedMinimum { get; set; }
    }
}
