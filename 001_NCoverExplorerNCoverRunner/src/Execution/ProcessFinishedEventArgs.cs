using System;

namespace NCoverExplorer.NCoverRunner.Execution
{
    /// <summary>
    /// Carries the exit code of a finished process to a <see cref="ProcessFinishedEventHandler" />.
    /// </summary>
    public class ProcessFinishedEventArgs : EventArgs
    {
        public ProcessFinishedEventArgs(int exitCode)
        {
            ExitCode = exitCode;
        }

        public int ExitCode { get; }
    }
}
