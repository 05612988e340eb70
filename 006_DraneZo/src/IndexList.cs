/// <summary>
/// FontRecord that stores a PclAttributeId in dgnk together with an int array. The getter and
/// setter pass that array by reference.
/// </summary>
internal sealed class IndexList : FontRecord
{
    public IndexList(jqi owner, PclAttributeId attributeId, int[] indices)
        : base(owner)
    {
        this.dgnk = attributeId;
        this.indices = indices;
    }

    public int[] GetIndices()
    {
        return this.indices;
    }

    public void SetIndices(int[] value)
    {
        this.indices = value;
    }

    internal int[] indices;
}
