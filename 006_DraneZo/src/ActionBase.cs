/// <summary>
/// Base of actions executed on graphics elements.
/// </summary>
internal abstract class ActionBase
{
    /// <summary>
    /// Each subclass applies the action to one element using the given settings.
    /// </summary>
    internal abstract void Execute(GraphicsElement element, ConversionSettings settings);

    internal ScopeEntry scope = null;

    internal ExecutionMode mode = default;

    protected ActionBase()
    {
    }

    internal void Publish(ExecutionMode executionMode)
    {
        // Passes this action and the requested mode to a member that the invoker looks up by name.
        // Nothing is returned.
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.OpenStream(), "Q>UGQCi+'+", new object[] { this, executionMode });
    }

    internal virtual void Attach(ScopeEntry entry)
    {
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.OpenStream(), "12^iBCi+'*", new object[] { this, entry });
    }

    /// <summary>
    /// Uses the same invoker lookup but passes only this action, and casts the returned object to
    /// ScopeEntry.
    /// </summary>
    internal virtual ScopeEntry Resolve()
    {
        return (ScopeEntry)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.OpenStream(), "bAM'1Ci+'*", new object[] { this });
    }
}
