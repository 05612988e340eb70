/// <summary>
/// Keeps the binding whose link is PclParameter.StreamName and writes it as an attribute followed
/// by byte 91, the same value its hex key is built from. It has no child objects to collect.
/// </summary>
internal sealed class StreamEntryWriter : GraphicsObjectBase
{
    private NodeBinding2 streamEntry;

    public override System.Collections.Generic.IList<IBinaryData> CollectObjects() => null;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() => GraphicsObjectBase.ToHexString(91);

    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(streamEntry, writer);
        writer.WriteByte(91);
    }

    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
        // A later StreamName binding replaces the earlier one.
        if (binding.GetLink() == PclParameter.StreamName)
            streamEntry = binding;
    }

    public NodeBinding2 GetStreamEntry() => streamEntry;

    public void SetStreamEntry(NodeBinding2 entry)
    {
        streamEntry = entry;
    }
}
