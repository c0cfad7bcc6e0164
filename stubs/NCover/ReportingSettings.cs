// Stand-in for NCover's NCover.Framework.Reports.ReportingSettings.
using System.Collections.Generic;
using NCover.Interfaces.Reporting;

namespace NCover.Framework.Reports
{
    /// <summary>
    /// What a <see cref="ReportingProcessor" /> runs.
    /// </summary>
    public class ReportingSettings
    {
        public List<ICoverageReportSettings> ConsoleSettings { get; set; }

        public bool NoLog { get; set; }

        public string SaveSettingsTo { get; set; }
    }
}
