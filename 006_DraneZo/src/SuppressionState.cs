/// <summary>
/// Holds one dirty flag, false until SetDirty changes it.
/// </summary>
internal sealed class SuppressionState
{
    private bool dirty;

    internal bool IsDirty()
    {
        return dirty;
    }

    internal void SetDirty(bool dirty)
    {
        this.dirty = dirty;
    }
}
