/// <summary>
/// Keeps the given int array reference and returns that same array from Values.
/// </summary>
internal sealed class IntArrayWrapper : IIndexMap, IImageDecoder
{
    private int[] values;

    public IntArrayWrapper(int[] values)
    {
        this.values = values;
    }

    public int[] Values
    {
        get { return values; }
    }
}
