/*
 * Starts the Windows Forms application: outside a debugger it sends unhandled UI-thread and
 * AppDomain exceptions to an error dialog, then parses the arguments, loads the configuration and
 * runs the main form. The dialog's result, or a terminating exception, decides whether the
 * application exits.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using NCoverExplorer.Core;
using NCoverExplorer.WinForms;
using NCoverExplorer.WinForms.Forms;

namespace NCoverExplorer
{
    public class EntryPoint
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The handlers are hooked only when no debugger is attached, so under a debugger the
            // exception still reaches it directly.
            if (!Debugger.IsAttached)
            {
                Application.ThreadException += Application_ThreadException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            }

            CommandLineOptions commandLineOptions = new CommandLineOptions(args);
            Core.Configuration.IExplorerConfiguration configuration = Core.Configuration.ExplorerConfiguration.Load();
            MainForm mainForm = new MainForm(configuration, commandLineOptions);
            Application.Run(mainForm);
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            _ShowExceptionDialog(e.Exception, false);
        }

        private static void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; in that case ex is null.
            var ex = e.ExceptionObject as System.Exception;
            _ShowExceptionDialog(ex, e.IsTerminating);
        }

        private static void _ShowExceptionDialog(System.Exception ex, bool mustTerminate)
        {
            DialogResult result;
            using (var errDlg = new ErrorDialog(ex, mustTerminate))
            {
                result = errDlg.ShowDialog();
            }
            // A terminating exception always exits; otherwise only choosing Abort in the dialog
            // does.
            if (mustTerminate || result == DialogResult.Abort)
                Application.Exit();
        }
    }
}
