/// <summary>
/// Read-only view of a context: its settings, its parent, and two state flags, IsReady and
/// IsClosed.
/// </summary>
internal interface IContextState
{
    obk GetSettings();

    vus GetParent();

    bool IsReady();

    bool IsClosed();
}
