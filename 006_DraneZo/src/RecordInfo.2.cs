/// <summary>
/// Indexed record holding an owner node, a sequence number and a target reference behind getters,
/// with a fixed display name from the string table.
/// </summary>
internal sealed class RecordInfo : IndexedItem2
{
    private IndexNodeBase owner;
    private ushort sequence;
    private TargetReference target;

    public IndexNodeBase GetOwner()
    {
        return owner;
    }

    public TargetReference GetTarget()
    {
        return target;
    }

    public ushort GetSequence()
    {
        return sequence;
    }

    internal override string GetDisplayName
    {
        get { return StringTable5.Lookup(-844786096); }
    }
}
