// Stand-in for NCover's NCover.Framework.Reports.ConsoleSetting.
using System;
using System.Collections.Generic;
using System.Globalization;
using NCover.Interfaces.Reporting;
using NCoverExplorer.Core.Configuration;

namespace NCover.Framework.Reports
{
    /// <summary>
    /// The console's arguments, input files still patterns.
    /// </summary>
    public class ConsoleSetting : CoverageReportSetting
    {
        public bool NoLog { get; set; }

        public string SaveSettingsFileName { get; set; }

        // The minimum coverage defaults to the settings file's threshold.
        public static ConsoleSetting ParseStartupArguments(string[] args)
        {
            var setting = new ConsoleSetting();
            string configFileName = null;
            double? minimumCoverage = null;
            foreach (string arg in args)
            {
                int colon = arg.IndexOf(':');
                string name = colon < 0 ? arg : arg.Substring(0, colon);
                string value = colon < 0 ? null : arg.Substring(colon + 1);
                // A rooted path such as /tmp/a.xml is an input file.
                if (!name.StartsWith("/") || name.IndexOf('/', 1) >= 0)
                {
                    setting.CoverageFiles.Add(arg);
                    continue;
                }
                switch (name.Substring(1).ToLowerInvariant())
                {
                    case "c": case "config": configFileName = _Required(arg, value); break;
                    case "cs": case "configsave": setting.SaveSettingsFileName = _Required(arg, value); break;
                    case "h": case "html": setting.HtmlReportFileName = value ?? "CoverageReport.html"; break;
                    case "x": case "xml": setting.XmlReportFileName = value ?? "CoverageReport.xml"; break;
                    case "s": case "save": setting.MergeFileName = value ?? "CoverageMerge.xml"; break;
                    case "r": case "report": setting.ReportType = _ParseEnum<ReportType>(arg, value); break;
                    case "so": case "sort": setting.SortBy = _ParseEnum<CoverageSortBy>(arg, value); break;
                    case "fi": case "filter": setting.FilterBy = _ParseEnum<CoverageFilter>(arg, value); break;
                    case "e": case "excluded": setting.ShowExcluded = true; break;
                    case "p": case "project": setting.ProjectName = _Required(arg, value); break;
                    case "m": case "mincoverage": minimumCoverage = double.Parse(_Required(arg, value), CultureInfo.InvariantCulture); break;
                    case "f": case "failminimum": setting.FailIfBelowMinimum = true; break;
                    case "fc": case "failcombinedminimum": setting.FailIfBelowCombinedMinimum = true; break;
                    case "q": case "quiet": setting.NoLog = true; break;
                    default: throw new ArgumentException("Unknown option: " + arg);
                }
            }
            IExplorerConfiguration configuration = configFileName == null
                ? ExplorerConfiguration.Load() : ExplorerConfiguration.Load(configFileName);
            setting.MinimumCoverage = minimumCoverage ?? configuration.SatisfactoryCoverageThreshold;
            return setting;
        }

        private static string _Required(string arg, string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new ArgumentException("Option needs a value: " + arg);
            return value;
        }

        private static T _ParseEnum<T>(string arg, string value)
        {
            object parsed = Enum.Parse(typeof(T), _Required(arg, value), true);
            if (!Enum.IsDefined(typeof(T), parsed))
                throw new ArgumentException("Unknown value: " + arg);
            return (T)parsed;
        }
    }
}
