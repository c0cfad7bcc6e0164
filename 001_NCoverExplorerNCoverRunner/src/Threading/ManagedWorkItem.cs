namespace NCoverExplorer.NCoverRunner.Threading
{
    /// <summary>
    /// The work item a <see cref="ManagedWaitCallback" /> takes: the callback and its state object.
    /// </summary>
    public class ManagedWorkItem
    {
        public ManagedWorkItem(ManagedWaitCallback callback, object state)
        {
            Callback = callback;
            State = state;
        }

        public ManagedWaitCallback Callback { get; }

        public object State { get; }
    }
}
