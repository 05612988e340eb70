/// <summary>
/// Stores its PrinterCommandCode in the inherited ctrk and holds an int array, which the accessors
/// return and replace by reference without copying.
/// </summary>
internal sealed class IndexedNode : kek
{
    internal int[] indices;

    public IndexedNode(ImageDataKind kind, PrinterCommandCode code, int[] indices) : base(kind)
    {
        ctrk = code;
        this.indices = indices;
    }

    public int[] GetIndices()
    {
        return indices;
    }

    public void SetIndices(int[] newIndices)
    {
        indices = newIndices;
    }
}
