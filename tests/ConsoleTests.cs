/*
 * Tests the console reporting path, from arguments to exit code, against coverage files in a
 * folder from TestCoverage.NewFolder. _Run puts that folder's *.coverage.xml pattern ahead of the
 * options, expands the pattern into files, and runs a single ReportingProcessor setting. It
 * returns that setting's exit code, with the summary lines written to _output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NCover.Framework.Reports;
using NCover.Interfaces.Reporting;
using Xunit;

namespace NCoverExplorer.Tests
{
    public class ConsoleTests
    {
        private readonly string _folder = TestCoverage.NewFolder();
        private readonly StringWriter _output = new StringWriter();

        [Fact]
        public void MainPrintsOnlyTheLicenceRefusalAndReturnsZero()
        {
            // Console output is redirected to the test's writer for the call and then restored.
            TextWriter console = System.Console.Out;
            System.Console.SetOut(_output);
            int exitCode = NCoverExplorer.Console.EntryPoint.Main(new[] { "coverage.xml", "/h" });
            System.Console.SetOut(console);
            Assert.Equal(0, exitCode);
            Assert.Equal("No valid NCover licence was found (NoLicense)." + Environment.NewLine, _output.ToString());
        }

        [Fact]
        public void ReportsMergeMinimumChecksAndBadArguments()
        {
            // Exit code 3 comes from /f with /m:70, meaning at least one module is below 70
            // percent. ModuleClassSummary shows three levels, so the XML ends at class elements
            // and has no method elements.
            Assert.Equal(3, _Run("/x:" + _In("r.xml"), "/html:" + _In("r.html"), "/s:" + _In("m.xml"), "/r:ModuleClassSummary", "/p:Demo", "/e", "/m:70", "/f"));
            XElement report = XElement.Load(_In("r.xml"));
            Assert.Equal("Demo", (string)report.Attribute("project"));
            Assert.Equal("66.67", (string)report.Element("module").Element("namespace").Element("class").Attribute("coverage"));
            Assert.Empty(report.Descendants("method"));
            Assert.Equal("MyApp.Core.Worker.Hidden", (string)report.Element("excluded").Element("name"));
            Assert.Contains(">Worker</td>", File.ReadAllText(_In("r.html")));
            // After modules are matched by assembly, the merge file is expected to keep two
            // top-level elements.
            Assert.Equal(2, XDocument.Load(_In("m.xml")).Root.Elements().Count());
            Assert.Contains("MyApp", _output.ToString());

            // /fc checks only the combined total. Passing at 70 and failing at 80 places the total
            // between those two values.
            Assert.Equal(0, _Run("/m:70", "/fc"));
            Assert.Equal(3, _Run("/m:80", "/fc", "/q"));
            // An unknown option throws during parsing, and a pattern that matches no file throws
            // during expansion; in both cases no report is written.
            Assert.Throws<ArgumentException>(() => _Run("/bogus"));
            Assert.Throws<FileNotFoundException>(() => _Run(_In("none*.xml")));
        }

        [Fact]
        public void SavedSettingsCarryTheMinimumCoverage()
        {
            // /r:None writes no report, but the settings file is still saved with the threshold of
            // 60 from /m. Reading it back with /c makes /f pass. Without /c, the threshold comes
            // from the user's default settings file, or 95 if there is none, and /f fails.
            _Run("/r:None", "/m:60", "/cs:" + _In("saved.config"));
            Assert.Equal(0, _Run("/c:" + _In("saved.config"), "/f"));
            Assert.Equal(3, _Run("/f"));
        }

        private string _In(string fileName)
        {
            return Path.Combine(_folder, fileName);
        }

        // Joins the reporting as EntryPoint.Main does behind its licence check.
        private int _Run(params string[] options)
        {
            // Every run re-reads the folder, so files written by earlier runs are picked up only
            // if their names end in .coverage.xml.
            ConsoleSetting consoleSetting = ConsoleSetting.ParseStartupArguments(new[] { _In("*.coverage.xml") }.Concat(options).ToArray());
            CoverageReportSetting coverageSetting = CoverageReportSettingFactory.ConvertFromConsoleSetting(consoleSetting);
            var settings = new ReportingSettings
            {
                ConsoleSettings = new List<ICoverageReportSettings> { coverageSetting },
                NoLog = consoleSetting.NoLog,
                SaveSettingsTo = consoleSetting.SaveSettingsFileName
            };
            return new ReportingProcessor(settings) { Output = _output }.Process()[0].Value1;
        }
    }
}
