/// <summary>
/// Wraps a caller-supplied int array. Indices returns that same array reference without copying it,
/// and Dispose does nothing.
/// </summary>
internal sealed class IndexSet : DisposableBase, IIndexSource, ComponentBase, System.IDisposable
{
    private int[] indices;

    public IndexSet(int[] indices)
    {
        this.indices = indices;
    }

    public int[] Indices
    {
        get
        {
            return indices;
        }
    }

    public override void Dispose()
    {
    }
}
