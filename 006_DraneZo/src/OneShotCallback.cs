/// <summary>Represents a lockable action that can be executed only once.</summary>
internal sealed class OneShotCallback : NullDisposable
{
    private System.Action callback;

    /// <summary>
    /// Constructs an instance of <see cref="OneShotCallback" />.
    /// </summary>
    /// <param name="action">The action.</param>
    public OneShotCallback(System.Action action)
    {
        this.callback = action;
    }

    /// <summary>
    /// Function to handle the disposing on the synchronization object
    /// </summary>
    /// <param name="disposing">
    /// True if not using finalizer, false otherwise.
    /// </param>
    protected override void ReleaseResources(bool disposing)
    {
        // Swapping in null atomically means only the first release runs the callback, even under
        // concurrent or repeated disposal.
        System.Action action = System.Threading.Interlocked.Exchange<System.Action>(ref this.callback, (System.Action)null);
        // A second or later release sees null and does nothing.
        if (action == null)
            return;
        action();
    }
}
