/*
 * Holds the source-type and data-organization bindings of a graphics object, filled by
 * ApplyAttribute according to each binding's link. Serialization writes both bindings followed by
 * the byte 72, the same number GetKey formats as hex.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class SourceBinding2 : GraphicsObjectBase
{
    private NodeBinding2 sourceNode;
    private NodeBinding2 dataOrgNode;

    public override IList<IBinaryData> CollectObjects()
    {
        // Returns null, not an empty list.
        return null;
    }

    [SpecialName]
    public override string GetKey()
    {
        return ToHexString(72);
    }

    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
    {
        WriteAttribute(sourceNode, writer);
        WriteAttribute(dataOrgNode, writer);
        writer.WriteByte(72);
        return;
    }

    protected internal override void ApplyAttribute(NodeBinding2 value)
    {
        // Links other than SourceType and DataOrg are ignored, and a repeated link overwrites the
        // earlier binding.
        if (value.GetLink() == PclParameter.SourceType)
        {
            sourceNode = value;
            return;
        }

        if (value.GetLink() == PclParameter.DataOrg)
        {
            dataOrgNode = value;
        }
    }

    public NodeBinding2 GetSourceNode()
    {
        NodeBinding2 result = sourceNode;
        return result;
    }

    public void SetSourceNode(NodeBinding2 value)
    {
        sourceNode = value;
    }

    public NodeBinding2 GetDataOrgNode()
    {
        NodeBinding2 result = dataOrgNode;
        return result;
    }

    public void SetDataOrgNode(NodeBinding2 value)
    {
        dataOrgNode = value;
    }
}
