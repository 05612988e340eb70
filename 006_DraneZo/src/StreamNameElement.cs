/*
 * Graphics element that keeps only a StreamName attribute. CollectObjects returns null, and Write
 * emits the attribute followed by byte 95, whose hex form GetKey returns as the key.
 */
using System.Collections.Generic;

internal sealed class StreamNameElement : GraphicsObjectBase
{
    private NodeBinding2 streamName;

    public override IList<IBinaryData> CollectObjects()
    {
        return null;
    }

    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(95);
    }

    public override void Write(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(streamName, writer);
        writer.WriteByte(95);
    }

    protected internal override void ApplyAttribute(NodeBinding2 attribute)
    {
        if (attribute.GetLink() == PclParameter.StreamName)
        {
            streamName = attribute;
        }
    }

    public NodeBinding2 GetStreamName()
    {
        return streamName;
    }

    public void SetStreamName(NodeBinding2 value)
    {
        streamName = value;
    }
}
