namespace NCoverExplorer.NCoverRunner.Execution
{
    /// <summary>
    /// When a process finishes, data can be passed
    /// using <see cref="ProcessFinishedEventArgs" />.
    /// </summary>
    public delegate void ProcessFinishedEventHandler(object sender,
        ProcessFinishedEventArgs e);
}
