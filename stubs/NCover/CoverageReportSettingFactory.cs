// Stand-in for NCover's NCover.Framework.Reports.CoverageReportSettingFactory.
using System;
using System.Collections.Generic;
using System.IO;

namespace NCover.Framework.Reports
{
    /// <summary>
    /// Expands the console's input patterns to files; one that matches none throws.
    /// </summary>
    public static class CoverageReportSettingFactory
    {
        public static CoverageReportSetting ConvertFromConsoleSetting(ConsoleSetting consoleSetting)
        {
            var files = new List<string>();
            foreach (string pattern in consoleSetting.CoverageFiles)
            {
                string directory = Path.GetDirectoryName(pattern);
                string[] matches = Directory.GetFiles(directory == "" ? "." : directory, Path.GetFileName(pattern));
                if (matches.Length == 0)
                    throw new FileNotFoundException("No coverage file matches " + pattern, pattern);
                Array.Sort(matches);
                files.AddRange(matches);
            }
            consoleSetting.CoverageFiles = files;
            return consoleSetting;
        }
    }
}
