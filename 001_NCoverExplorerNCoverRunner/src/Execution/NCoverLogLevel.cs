namespace NCoverExplorer.NCoverRunner.Execution
{
    /// <summary>
    /// Indicates the log level for console output.
    /// </summary>
    public enum NCoverLogLevel
    {
        /// <summary>
        /// Quiet is the default mode.
        /// </summary>
        Quiet = 0,

        /// <summary>
        /// Normal mode.
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Verbose mode.
        /// </summary>
        Verbose = 2
    }
}
