/// <summary>
/// Mutable range record with start and end indexes, an active flag, a source sheet collection and a
/// lazily built CellStyle. GetCachedNode creates that style on first use from Source and the
/// current active flag; GetExistingNode returns it without creating one, so it may be null.
/// </summary>
internal sealed class CountedNode
{
    private int startIndex;

    private int endIndex;

    private CellStyle cachedNode;

    internal SheetCollection Source;

    private bool active;

    internal CountedNode(int startIndex, int endIndex, SheetCollection source, bool active)
    {
        this.startIndex = startIndex;
        this.endIndex = endIndex;
        Source = source;
        this.active = active;
    }

    internal bool GetActive()
    {
        return active;
    }

    internal void SetActive(bool value)
    {
        active = value;
    }

    public int GetStartIndex()
    {
        return startIndex;
    }

    public int GetEndIndex()
    {
        return endIndex;
    }

    internal void SetEndIndex(int value)
    {
        endIndex = value;
    }

    internal void SetStartIndex(int value)
    {
        startIndex = value;
    }

    public CellStyle GetCachedNode()
    {
        if (cachedNode == null)
        {
            // The style is built only once, so later SetActive calls do not change a style that
            // already exists.
            cachedNode = new CellStyle(Source, null, active);
        }
        return cachedNode;
    }

    internal CellStyle GetExistingNode()
    {
        return cachedNode;
    }

    internal void SetCachedNode(CellStyle node)
    {
        cachedNode = node;
    }
}
