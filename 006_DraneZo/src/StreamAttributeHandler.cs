/*
 * Attribute handler that remembers the stream-name attribute seen while visiting. On Write it
 * writes that attribute followed by the code 94, and GetName returns the hex form of that code. It
 * has no child chain.
 */
using System.Collections.Generic;

internal sealed class StreamAttributeHandler : AttributeValue2
{
    private Attribute3 stream;

    public override IList<IByteBuffer> GetNodeChain()
    {
        return null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return AttributeValue2.ToHexString(94);
    }

    public override void Write(Emitter4 a)
    {
        AttributeValue2.WriteAttribute(stream, a);
        a.Emit(94);
    }

    protected internal override void VisitNode(Attribute3 a)
    {
        // Attributes with other names are ignored, and a later stream-name attribute replaces an
        // earlier one.
        if (a.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.StreamName)
        {
            stream = a;
        }
    }

    public Attribute3 GetStream()
    {
        return stream;
    }

    public void SetStream(Attribute3 a)
    {
        stream = a;
    }
}
