/*
 * Runs the coverage-report console tool: it checks the license, attaches process-wide handlers for
 * unhandled exceptions and unresolvable assemblies, then either prints help or turns the
 * command-line arguments into reporting settings and hands them to a report processor. Every
 * normal or error path ends in _ExitApplication, which prints the exit code and ends the process
 * through Environment.Exit. As a result, the caller never sees a plain return from Main. Missing
 * native or managed dependencies are reported with an install-incomplete message and exit code 2,
 * while other exceptions are rendered by a framework helper and also give 2.
 */
using System;
using System.Collections.Generic;
using System.IO;

using NCover.Utilities;

namespace NCoverExplorer.Console
{
    #region EntryPoint
    /// <summary>
    /// Main EntryPoint for application
    /// </summary>
    public sealed class EntryPoint
    {
        #region Constructor(s)
        /// <summary>
        /// Prevents instantiation of EntryPoint
        /// </summary>
        private EntryPoint()
        {
        }
        #endregion

        #region Methods

        #region Main
        /// <summary>
        /// This does the work.
        /// </summary>
        /// <param name="args">The main entry arguments for the application</param>
        /// <returns>0 - if everything vanilla, 2 = exception, 3 = minimum failed</returns>
        [STAThread]
        public static Int32 Main(string[] args)
        {
            #region Required NCover Check
            // The license check runs before any handler is attached or any banner is printed, so a
            // license problem produces only the license text.
            NCoverKey.LicenseError error = NCoverKey.CheckLicenseForErrors();
            // Any value other than the enum's default counts as a license error.
            if (error != default(NCoverKey.LicenseError))
            {
                System.Console.WriteLine(NCoverKey.TextForLicenseError(error));
                // A license error returns 0, the same code as success, and skips _ExitApplication,
                // so no "Exiting with return code" line is printed.
                return 0;
            }
            #endregion

            // Stays 0 on the help path, so showing help exits with code 0.
            Int32 returnValue = 0;
            try
            {
                // Catches exceptions thrown outside this try block, including on other threads,
                // and ends the process with code 2.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                // Called only when the runtime cannot find an assembly by itself; see
                // CurrentDomain_AssemblyResolve for which names are tolerated.
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                _DisplayConsoleHeader();

                // if we have no arguments or a help switch, show help.
                if ((args.Length == 0) || (args[0] == "/?") || args[0].ToLower() == "/help")
                {
                    // The Length check comes first, so args[0] is only read when at least one
                    // argument exists.
                    _ShowHelp();
                }
                else
                {
                    // Parsing and validation of every option listed in _ShowHelp happens in
                    // ParseStartupArguments, not in this class.
                    NCover.Framework.Reports.ConsoleSetting consoleSetting =
                        NCover.Framework.Reports.ConsoleSetting.ParseStartupArguments(args);
                    NCover.Framework.Reports.CoverageReportSetting coverageSetting =
                        NCover.Framework.Reports.CoverageReportSettingFactory.ConvertFromConsoleSetting(consoleSetting);

                    // Exactly one coverage setting is passed in, built from the parsed console
                    // setting. NoLog and the save-settings path are copied straight from the
                    // console setting as well.
                    NCover.Framework.Reports.ReportingSettings settings =
                        new NCover.Framework.Reports.ReportingSettings
                            {
                                ConsoleSettings = new List<NCover.Interfaces.Reporting.ICoverageReportSettings> {coverageSetting},
                                NoLog = consoleSetting.NoLog,
                                SaveSettingsTo = consoleSetting.SaveSettingsFileName
                            };

                    NCover.Framework.Reports.ReportingProcessor processor =
                        new NCover.Framework.Reports.ReportingProcessor(settings);

                    // Output is assigned before Process so that the processor's messages go to
                    // standard output.
                    processor.Output = System.Console.Out;
                    // The exit code is Value1 of the first result Process returns; a second
                    // result, if any, is ignored. Per the help text, 3 signals a failed
                    // minimum-coverage check.
                    returnValue = processor.Process()[0].Value1;
                }
            }
            catch (DllNotFoundException ex)
            {
                // Same text as in CurrentDomain_UnhandledException, so a missing native dll reads
                // the same whether it surfaces here or on another thread.
                string message =
                    "Received this error: " + Environment.NewLine +
                    "  " + ex.Message + Environment.NewLine + Environment.NewLine +
                    "This message is often due to these dlls not being present in this folder or your path:" + Environment.NewLine +
                    "  msvcm80.dll; msvcp80.dll; msvcr80.dll; Microsoft.VC80.CRT.manifest" + Environment.NewLine;
                // This call ends the process with code 2, so returnValue and the lines after the
                // catch are not reached on this path.
                _ShowAssemblyMissingMessageAndExit(message);
            }
            catch (Exception ex)
            {
                _ShowExceptionMessage(ex);
                returnValue = 2;
            }
            // Prints the code and terminates the process via Environment.Exit.
            _ExitApplication(returnValue);
            // Not reached in practice because _ExitApplication ends the process; it only satisfies
            // the Int32 signature.
            return returnValue;
        }
        #endregion

        #region _DisplayConsoleHeader
        /// <summary>
        /// Displays a standard banner for the console window
        /// </summary>
        static void _DisplayConsoleHeader()
        {
            System.Console.WriteLine(UtilityFunctions.GetStandardApplicationTitle("NCoverExplorer.Console"));
            System.Console.WriteLine("(c) 2007 - 2009 Sample Vendor Ltd.");
            System.Console.WriteLine("http://www.vendor.example/");
            System.Console.WriteLine();
        }
        #endregion

        #region _ShowHelp
        /// <summary>
        /// Displays standard help for console use.
        /// </summary>
        static void _ShowHelp()
        {
            // Output only; changing an option here does not change how arguments are parsed. Exit
            // codes 0 and 2 come from Main, and 3 comes from the processor's result.
            System.Console.WriteLine();
            System.Console.WriteLine("NCoverExplorer.Console [inputfiles] [options]");
            System.Console.WriteLine();
            System.Console.WriteLine("Processes a set of NCover coverage xml files from the console.");
            System.Console.WriteLine("Intended for usage in automated builds.");
            System.Console.WriteLine();
            System.Console.WriteLine("Options:");
            System.Console.WriteLine(" /c[config]:      Path to an alternative settings file.");
            System.Console.WriteLine("                  Defaults to that used by NCoverExplorer.exe");
            System.Console.WriteLine(" /cs[configSave]: Path to save a settings file to.");
            System.Console.WriteLine();
            System.Console.WriteLine(" /h[html]:        Generate an html report with specified filename.");
            System.Console.WriteLine("                  If no name defaults to CoverageReport.html");
            System.Console.WriteLine(" /x[xml]:         Generate an xml report with specified filename.");
            System.Console.WriteLine("                  If no name defaults to CoverageReport.xml");
            System.Console.WriteLine(" /r[report]:      Type of report to produce (default=ModuleSummary):");
            System.Console.WriteLine("                  None");
            System.Console.WriteLine("                  FullCoverageReport");
            System.Console.WriteLine("                  ModuleSummary");
            System.Console.WriteLine("                  ModuleMethodSummary");
            System.Console.WriteLine("                  ModuleNamespaceSummary");
            System.Console.WriteLine("                  ModuleClassSummary");
            System.Console.WriteLine("                  ModuleClassFunctionSummary");
            System.Console.WriteLine("                  ModuleMethodFunctionSummary");
            System.Console.WriteLine(" /s[save]:        Specify the filename for the merged coverage xml.");
            System.Console.WriteLine("                  If no name defaults to CoverageMerge.xml");
            System.Console.WriteLine(" /e[excluded]:    Whether to show excluded nodes in report footer.");
            System.Console.WriteLine(" /p[project]:     Name of the project to appear in the report.");
            System.Console.WriteLine(" /m[minCoverage]: Specifies the minimum coverage %");
            System.Console.WriteLine(" /f[failMinimum]: Fail build if any assembly coverage < minCoverage.");
            System.Console.WriteLine(" /fc[failCombinedMinimum]:");
            System.Console.WriteLine("                  Fail build if total coverage < minCoverage.");
            System.Console.WriteLine(" /so[sort]:\t     Specify the sorting if any for the report:");
            System.Console.WriteLine("                  0 = Name");
            System.Console.WriteLine("                  1 = ClassLine");
            System.Console.WriteLine("                  2 = CoveragePercentageAscending");
            System.Console.WriteLine("                  3 = CoveragePercentageDescending");
            System.Console.WriteLine("                  4 = UnvisitedSequencePointsAscending");
            System.Console.WriteLine("                  5 = UnvisitedSequencePointsDescending");
            System.Console.WriteLine("                  6 = VisitCountAscending");
            System.Console.WriteLine("                  7 = VisitCountDescending");
            System.Console.WriteLine("                  8 = FunctionCoverageAscending");
            System.Console.WriteLine("                  9 = FunctionCoverageDescending");
            System.Console.WriteLine(" /fi[filter]:     Specify the filtering if any for the report:");
            System.Console.WriteLine("                  0 = None");
            System.Console.WriteLine("                  1 = HideUnvisited");
            System.Console.WriteLine("                  2 = HideFullyCovered");
            System.Console.WriteLine("                  3 = HideThresholdCovered");
            System.Console.WriteLine(" /q[quiet]:       Minimise the console message output");
            System.Console.WriteLine(" /?               Displays this help (or use /help).");
            System.Console.WriteLine();
            System.Console.WriteLine("Exit Codes:");
            System.Console.WriteLine(" 0 - OK.");
            System.Console.WriteLine(" 2 - Exception.");
            System.Console.WriteLine(" 3 - Failed minimum coverage threshold check.");
            System.Console.WriteLine();
            System.Console.WriteLine("Example 1: Producing Module xml report for CC.Net");
            System.Console.WriteLine(" ncoverexplorer.console coverage.xml /xml /r:ModuleSummary");
            System.Console.WriteLine();
            System.Console.WriteLine("Example 2: Producing Module html report");
            System.Console.WriteLine(" ncoverexplorer.console coverage.xml /html /r:ModuleSummary");
            System.Console.WriteLine();
            System.Console.WriteLine("Example 3: Producing Module Class html report for named project");
            System.Console.WriteLine(" ncoverexplorer.console coverage.xml /h:MyCoverage.html /r:ModuleClassSummary /p:MyApp");
            System.Console.WriteLine();
            System.Console.WriteLine("Example 4: Merging multiple coverage files to a new file");
            System.Console.WriteLine(" ncoverexplorer.console *.coverage.xml /s:merged.xml");
            System.Console.WriteLine();
            System.Console.WriteLine("Example 5: Failing a build if minimum 80% coverage not met");
            System.Console.WriteLine(" ncoverexplorer.console coverage.xml /m:80 /f");
            System.Console.WriteLine();
            System.Console.WriteLine("Example 6: Reading from an external settings file");
            System.Console.WriteLine(" ncoverexplorer.console /c:MyApp.settings");
        }
        #endregion

        #region CurrentDomain_UnhandledException
        /// <summary>
        /// Callback for unhandled exceptions.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The as-cast yields null when the thrown object is not an Exception, and null then
            // fails the is-check below.
            Exception outer = e.ExceptionObject as Exception;
            if (outer is DllNotFoundException)
            {
                string message =
                    "Received this error: " + Environment.NewLine +
                    "  " + outer.Message + Environment.NewLine + Environment.NewLine +
                    "This message is often due to these dlls not being present in this folder or your path:" + Environment.NewLine +
                    "  msvcm80.dll; msvcp80.dll; msvcr80.dll; Microsoft.VC80.CRT.manifest" + Environment.NewLine;
                // Ends the process with code 2, so the generic rendering below runs only for other
                // exception types.
                _ShowAssemblyMissingMessageAndExit(message);
            }
            _ShowExceptionMessage(outer);
            // An unhandled exception always ends with exit code 2, the same as one caught in Main.
            _ExitApplication(2);
        }
        #endregion

        #region CurrentDomain_AssemblyResolve
        /// <summary>
        /// Returning null tells the runtime the assembly could not be supplied, and the original
        /// load failure then proceeds.
        /// </summary>
        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs e)
        {
            // Lookups for a pre-generated XmlSerializers assembly are allowed to fail quietly,
            // because XmlSerializer generates the serializer itself when that assembly is absent;
            // exiting here would abort normal runs.
            if (e.Name.StartsWith("NCoverExplorer.Core.XmlSerializers"))
                return null;
            string message =
                "Unable to locate assembly: " + Environment.NewLine +
                "  " + e.Name + Environment.NewLine;
            // Any other assembly the runtime cannot find is treated as an incomplete install and
            // ends the process with code 2.
            _ShowAssemblyMissingMessageAndExit(message);
            // Not reached in practice because the previous call exits the process.
            return null;
        }
        #endregion

        #region _ShowAssemblyMissingMessageAndExit
        /// <summary>
        /// Prefixes the caller's reason with a fixed install-incomplete notice, then exits with
        /// code 2, so this method never returns to its caller.
        /// </summary>
        static void _ShowAssemblyMissingMessageAndExit(string messageReason)
        {
            System.Console.WriteLine(
                "Your NCoverExplorer installation is not complete. " + messageReason + System.Environment.NewLine +
                "Please ensure all the necessary NCover and NCoverExplorer assemblies are located in this folder." + System.Environment.NewLine + System.Environment.NewLine +
                "NCoverExplorer.Console will now exit.");
            _ExitApplication(2);
        }
        #endregion

        #region _ShowExceptionMessage
        /// <summary>
        /// Common handling of an exception to the application.
        /// </summary>
        /// <param name="ex">The exception to display</param>
        static void _ShowExceptionMessage(Exception ex)
        {
            // Rendering of the exception's details is left entirely to the framework's console
            // helper; this method adds nothing of its own.
            NCover.Framework.Utilities.ConsoleExceptionHelper.RenderException(ex);
        }
        #endregion

        #region _ExitApplication
        /// <summary>
        /// Leave the application in the correct state
        /// </summary>
        static void _ExitApplication(Int32 exitCode)
        {
            // The code is printed before exiting so build logs show which exit code the process
            // ended with.
            System.Console.WriteLine("Exiting with return code: " + exitCode);
            // Terminates the process immediately with this code. Any statements after a call to
            // _ExitApplication in its callers do not run.
            System.Environment.Exit(exitCode);
        }
        #endregion

        #endregion
    }
    #endregion
}
