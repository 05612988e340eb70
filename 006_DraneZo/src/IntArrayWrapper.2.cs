/// <summary>
/// Stores the int array passed in and returns that same array reference from Indices, without
/// copying it.
/// </summary>
internal sealed class IntArrayWrapper : IIndexSource, IArrayHolder
{
    private int[] indices;

    public IntArrayWrapper(int[] indices)
    {
        this.indices = indices;
    }

    public int[] Indices
    {
        get
        {
            return this.indices;
        }
    }
}
