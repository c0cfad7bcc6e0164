// Stand-in for NCover's NCover.Framework.Reports.ReportingProcessor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NCover.Interfaces.Reporting;
using NCoverExplorer.Core;
using NCoverExplorer.Core.Configuration;

namespace NCover.Framework.Reports
{
    /// <summary>
    /// Runs each report setting: merge, reports, module summary and minimum coverage check.
    /// </summary>
    public class ReportingProcessor
    {
        private static readonly string[] _levels = { "module", "namespace", "class", "method" };
        // How many of those levels each report type shows, in ReportType's order.
        private static readonly int[] _depths = { 0, 4, 1, 4, 2, 3, 4, 4 };
        private static readonly Func<CoverageNode, double>[] _sortKeys =
        {
            node => node.CoveragePercentage, node => node.UnvisitedSequencePoints, node => node.VisitCount,
            node => node.FunctionCoveragePercentage
        };
        private readonly ReportingSettings _settings;

        public ReportingProcessor(ReportingSettings settings)
        {
            _settings = settings;
        }

        public TextWriter Output { get; set; } = TextWriter.Null;

        /// <summary>
        /// Returns each setting's exit code, 0 or 3 (below the minimum), as Value1.
        /// </summary>
        public List<Pair<int, ICoverageReportSettings>> Process()
        {
            var results = new List<Pair<int, ICoverageReportSettings>>();
            foreach (ICoverageReportSettings setting in _settings.ConsoleSettings)
            {
                if (_settings.SaveSettingsTo != null)
                    new ExplorerConfiguration { SatisfactoryCoverageThreshold = setting.MinimumCoverage }.Save(_settings.SaveSettingsTo);
                CoverageFile coverage = CoverageFile.Load(setting.CoverageFiles);
                if (setting.MergeFileName != null)
                    coverage.Document.Save(setting.MergeFileName);
                if (setting.ReportType != ReportType.None)
                {
                    XElement report = _Element("coverageReport", coverage.Root, setting, 0);
                    report.Add(new XAttribute("project", setting.ProjectName ?? ""), new XAttribute("reportType", setting.ReportType));
                    if (setting.ShowExcluded)
                        report.Add(new XElement("excluded", coverage.Excluded.Select(name => new XElement("name", name))));
                    if (setting.XmlReportFileName != null)
                        report.Save(setting.XmlReportFileName);
                    if (setting.HtmlReportFileName != null)
                        File.WriteAllText(setting.HtmlReportFileName, _Html(report));
                }
                if (!_settings.NoLog)
                {
                    foreach (CoverageNode node in coverage.Root.Children.Concat(new[] { coverage.Root }))
                        Output.WriteLine("{0,-40} {1,6:0.0}% coverage {2,6:0.0}% functions", node.Name, node.CoveragePercentage, node.FunctionCoveragePercentage);
                }
                bool failed = setting.FailIfBelowMinimum && coverage.Root.Children.Exists(module => module.CoveragePercentage < setting.MinimumCoverage)
                    || setting.FailIfBelowCombinedMinimum && coverage.Root.CoveragePercentage < setting.MinimumCoverage;
                results.Add(new Pair<int, ICoverageReportSettings>(failed ? 3 : 0, setting));
            }
            return results;
        }

        private static XElement _Element(string elementName, CoverageNode node, ICoverageReportSettings setting, int level)
        {
            var element = new XElement(elementName,
                new XAttribute("name", node.Name),
                new XAttribute("coverage", Math.Round(node.CoveragePercentage, 2)),
                new XAttribute("unvisitedSequencePoints", node.UnvisitedSequencePoints),
                new XAttribute("visitCount", node.VisitCount),
                new XAttribute("functionCoverage", Math.Round(node.FunctionCoveragePercentage, 2)));
            if (level < _depths[(int)setting.ReportType])
                element.Add(_FilterAndSort(node.Children, setting).Select(child => _Element(_levels[level], child, setting, level + 1)));
            return element;
        }

        private static IEnumerable<CoverageNode> _FilterAndSort(List<CoverageNode> nodes, ICoverageReportSettings setting)
        {
            IEnumerable<CoverageNode> shown = nodes.Where(node =>
                setting.FilterBy == CoverageFilter.HideUnvisited ? node.VisitCount > 0
                : setting.FilterBy == CoverageFilter.HideFullyCovered ? node.CoveragePercentage < 100
                : setting.FilterBy != CoverageFilter.HideThresholdCovered || node.CoveragePercentage < setting.MinimumCoverage);
            if (setting.SortBy == CoverageSortBy.Name)
                return shown.OrderBy(node => node.Name, StringComparer.Ordinal);
            if (setting.SortBy == CoverageSortBy.ClassLine)
                return shown.OrderBy(node => node.FirstLine);
            // The others come in pairs by these keys, ascending then descending.
            int order = (int)setting.SortBy;
            Func<CoverageNode, double> key = _sortKeys[order / 2 - 1];
            return order % 2 == 1 ? shown.OrderByDescending(key) : shown.OrderBy(key);
        }

        private static string _Html(XElement report)
        {
            var table = new XElement("table",
                new XElement("tr", new[] { "Name", "Coverage %", "Unvisited points", "Visits", "Function coverage %" }.Select(heading => new XElement("th", heading))));
            foreach (XElement node in report.DescendantsAndSelf().Where(element => element.Attribute("coverage") != null))
            {
                table.Add(new XElement("tr",
                    new XElement("td", new XAttribute("style", "padding-left:" + node.Ancestors().Count() * 20 + "px"), (string)node.Attribute("name")),
                    new[] { "coverage", "unvisitedSequencePoints", "visitCount", "functionCoverage" }.Select(name => new XElement("td", (string)node.Attribute(name)))));
            }
            var body = new XElement("body", new XElement("h1", "Coverage report " + (string)report.Attribute("project")), table);
            if (report.Element("excluded") != null)
                body.Add(new XElement("h2", "Excluded"), new XElement("ul", report.Element("excluded").Elements().Select(name => new XElement("li", name.Value))));
            return "<!DOCTYPE html>" + new XElement("html", body);
        }
    }
}
