/*
 * Attribute value for code 133: Name is that code in hex, WriteTo emits it, VisitNode ignores the
 * attribute, and the node chain is one CountRecord set to zero.
 */
using System.Collections.Generic;

internal sealed class DefaultRecord : AttributeValue2
{
    protected internal override void VisitNode(Attribute3 attribute)
    {
    }

    public override IList<IByteBuffer> GetNodeChain()
    {
        IList<IByteBuffer> chain = new List<IByteBuffer>();
        CountRecord record = new CountRecord();
        record.SetValue(0);
        chain.Add(record);
        return chain;
    }

    public override string Name
    {
        get { return AttributeValue2.ToHexString(133); }
    }

    public override void WriteTo(Emitter4 emitter)
    {
        emitter.WriteCode(133);
    }
}
