namespace NCoverExplorer.NCoverRunner.Threading
{
    /// <summary>
    /// Takes a <see cref="ManagedWorkItem" /> instead of the <c>object</c>
    /// param of <see cref="System.Threading.WaitCallback" />.
    /// </summary>
    public delegate void ManagedWaitCallback(ManagedWorkItem state);
}
