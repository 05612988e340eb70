/*
 * Acts as an operator entry with code 191 that takes no attributes: VisitNode ignores them, and
 * Write emits only the operator. Applying it prints a looked-up message to standard output, then
 * ends the current entry in the context.
 */
using System;
using System.Collections.Generic;

internal sealed class DefaultItemProvider : AttributeValue2
{
    protected internal override void VisitNode(Attribute3 attribute)
    {
    }

    public override IList<IByteBuffer> GetNodeChain()
    {
        IList<IByteBuffer> chain = new List<IByteBuffer>();
        chain.Add(new PrecedingRecord());
        chain.Add(new DefaultRecord());
        chain.Add(new FollowingRecord());
        chain.Add(this);
        return chain;
    }

    public override void ApplyEntry(RenderContext2 context)
    {
        Console.Out.WriteLine(StringTable5.Lookup(-844200327));
        ((IIndexedCollection)context).EndEntry();
    }

    public override string DisplayName
    {
        get
        {
            return ToHexString(191);
        }
    }

    public override void Write(Emitter4 emitter)
    {
        emitter.WriteOperator(191);
    }
}
