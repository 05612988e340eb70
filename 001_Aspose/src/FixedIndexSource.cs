/// <summary>
/// 固定位置的游标，位置不可更改
/// </summary>
internal sealed class FixedIndexSource : IPositionCursor
{
    /// <summary>
    /// Set once in the constructor.
    /// </summary>
    private readonly int position;

    public FixedIndexSource(int position)
    {
        this.position = position;
    }

    public int Position()
    {
        return this.position;
    }

    /// <summary>
    /// SetPosition, Seek, Rewind and SetRange leave position untouched, so Position always returns
    /// the constructor value.
    /// </summary>
    public void SetPosition(int value)
    {
    }

    public void Seek(int offset)
    {
    }

    public void Rewind()
    {
    }

    public void SetRange(int start, int end)
    {
    }
}
