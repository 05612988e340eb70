/*
 * A graphics object with no contents: CollectObjects writes to the console and returns null, the
 * key and the serialized byte both derive from 182, and ApplyAttribute does nothing.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
internal sealed class NullItemProvider : GraphicsObjectBase
{
    public override IList<IBinaryData> CollectObjects()
    {
        System.Console.Out.WriteLine(StringDecoder2.GetString(1581195936));
        return null;
    }

    public override string GetKey()
    {
        return ToHexString(182);
    }

    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter a)
    {
        a.WriteByte(182);
    }

    protected internal override void ApplyAttribute(NodeBinding2 a)
    {
    }
}
