using System.Collections.Generic;

/// <summary>
/// Represents the stream length entry in a dictionary.
/// </summary>
internal sealed class StreamLengthEntry : GraphicsObjectBase
{
    private NodeBinding2 kSnapshotMarker;
    /// <summary>
    /// Gets the referenced objects; this entry has none.
    /// </summary>
    public override IList<IBinaryData> CollectObjects() => null;

    /// <summary>
    /// Gets the entry's key in the dictionary.
    /// </summary>
    public override string GetKey() => GraphicsObjectBase.ToHexString(92);

    /// <summary>
    /// Writes the dictionary entry to the given <paramref name="writer"/>.
    /// </summary>
    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(this.kSnapshotMarker, writer);
        writer.WriteByte(92);
    }

    protected internal override void ApplyAttribute(NodeBinding2 data)
    {
        if (data.GetLink() == PclParameter.StreamDataLength)
        {
            this.kSnapshotMarker = data;
        }
    }

    /// <summary>
    /// Gets the stream data binding.
    /// </summary>
    public NodeBinding2 GetStreamData() => this.kSnapshotMarker;

    /// <summary>
    /// Sets the stream data binding.
    /// </summary>
    public void SetStreamData(NodeBinding2 value) => this.kSnapshotMarker = value;
}
