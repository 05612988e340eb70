/// <summary>
/// Wraps a named-resource node. When the stream's entry map has a "QO" key, it keeps that entry's
/// GetWav result as the channel state returned by the accessor; otherwise that state is null.
/// </summary>
internal sealed class NamedResourceOperator : VersionedNode
{
    private IChannelState channelState;

    public NamedResourceOperator(IStreamObject stream, ITreeNode parent)
        : base(stream, parent, NodeKind12.NamedResource)
    {
        INamedValueMap entries = stream.__na9da9eac0c02df734c1add76();
        if (entries.ContainsKey("QO"))
        {
            channelState = entries["QO"].GetWav();
        }
    }

    public IChannelState __n17f156e9d80d0b63bd89014c()
    {
        return channelState;
    }
}
