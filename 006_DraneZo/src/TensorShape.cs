/// <summary>
/// Holds an offset, a ShapeEntry array and a count, set once by the constructor and never read
/// here.
/// </summary>
internal sealed class TensorShape
{
    private int offset;
    private ShapeEntry[] entries;
    private int count;

    public TensorShape(int offset, ShapeEntry[] entries, int count)
    {
        this.offset = offset;
        this.entries = entries;
        this.count = count;
    }
}
