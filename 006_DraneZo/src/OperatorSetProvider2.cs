/*
 * Graphics object identified by the value 132: its key is that value's hex string, it serializes
 * as that single byte, and it collects one DigitCommand set to 1. Attribute bindings are ignored.
 */
using System;
using System.Collections.Generic;

internal sealed class OperatorSetProvider2 : GraphicsObjectBase
{
    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
    }
    
    public override IList<IBinaryData> CollectObjects()
    {
        List<IBinaryData> objects = new List<IBinaryData>();
        DigitCommand command = new DigitCommand();
        command.SetDigit(1);
        objects.Add(command);
        return objects;
    }
    
    public override String GetKey()
    {
        return GraphicsObjectBase.ToHexString(132);
    }
    
    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
    {
        writer.WriteByte(132);
    }
}
