/*
 * Keeps the attribute named StreamName found while visiting nodes, exposes it through GetStream
 * and SetStream, and writes it out followed by the value 95.
 */
using System.Collections.Generic;
using Aspose.Pcl;
using Aspose.Pcl.Creader.Attr;

internal sealed class StreamElement : AttributeValue2
{
    public override IList<IByteBuffer> GetNodeChain()
    {
        return null;
    }
    public override string GetName()
    {
        return ToHexString(95);
    }
    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 writer)
    {
        WriteAttribute(this.streamAttribute, writer);
        writer.godk(95);
    }
    protected internal override void VisitNode(Attribute3 item)
    {
        // If several attributes carry StreamName, the last one visited replaces the earlier ones.
        if (item.gfnf() == AttrName.StreamName)
        {
            this.streamAttribute = item;
        }
    }
    public Attribute3 GetStream()
    {
        return this.streamAttribute;
    }
    public void SetStream(Attribute3 attribute)
    {
        this.streamAttribute = attribute;
    }
    private Attribute3 streamAttribute;
}
