/// <summary>
/// Holds mutable session data; the constructor creates a store, while the revision starts at 0 and
/// the label starts as null.
/// </summary>
internal sealed class SessionState
{
    private StateStore _store;
    private long _revision;
    private string _label;

    public SessionState()
    {
        _store = new StateStore();
    }

    public StateStore GetStore()
    {
        return _store;
    }

    /// <summary>
    /// Null is accepted and stored, after which GetStore returns null.
    /// </summary>
    public void SetStore(StateStore store)
    {
        _store = store;
    }

    public long GetRevision()
    {
        return _revision;
    }

    public void SetRevision(long revision)
    {
        _revision = revision;
    }

    public string GetLabel()
    {
        return _label;
    }

    public void SetLabel(string label)
    {
        _label = label;
    }
}
