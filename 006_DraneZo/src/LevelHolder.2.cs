/// <summary>
/// Cursor whose target is always nls.Level; it stores a plain index with no range checks.
/// </summary>
internal sealed class LevelHolder : IIndexedCursor
{
    private int index;

    nls IIndexedCursor.GetTarget()
    {
        return nls.Level;
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }
}
