/// <summary>
/// Holds one EntryCollection2 reference behind a plain getter and setter, hidden from debugger
/// views.
/// </summary>
internal sealed class ContextHolder9
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private EntryCollection2 context;

    internal EntryCollection2 GetContext()
    {
        return context;
    }

    internal void SetContext(EntryCollection2 value)
    {
        context = value;
    }
}
