/// <summary>
/// Mutable holder for an integer index and a dirty flag, read and written through plain get and set
/// methods.
/// </summary>
internal sealed class CursorState
{
    private int index;
    private bool dirty;
    public int GetIndex()
    {
        return index;
    }
    public void SetIndex(int i)
    {
        index = i;
    }
    public bool IsDirty()
    {
        return dirty;
    }
    public void SetDirty(bool b)
    {
        dirty = b;
    }
}
