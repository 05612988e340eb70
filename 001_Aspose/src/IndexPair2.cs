/// <summary>
/// Holds a mutable row index and column index, both zero until set, read and written through plain
/// getter and setter methods.
/// </summary>
internal sealed class IndexPair2
{
    private int row;
    private int column;

    public IndexPair2()
    {
    }

    internal int GetRow()
    {
        return this.row;
    }

    internal void SetRow(int value)
    {
        this.row = value;
    }

    internal int GetColumn()
    {
        return this.column;
    }

    internal void SetColumn(int value)
    {
        this.column = value;
    }
}
