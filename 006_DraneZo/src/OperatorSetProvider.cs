/*
 * Supplies a fixed operator. It applies no attributes, and its object list is a single
 * DigitCommand set to 0. Its key and its written byte both come from the value 133, which keeps
 * the two in agreement.
 */
using System.Collections.Generic;




internal sealed class OperatorSetProvider : GraphicsObjectBase
{
    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
    }

    public override IList<IBinaryData> CollectObjects()
    {
        List<IBinaryData> items = new List<IBinaryData>();
        DigitCommand command = new DigitCommand();
        command.SetDigit(0);
        items.Add(command);
        return items;
    }

    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(133);
    }

    public override void WriteTo(CompactBinaryWriter writer)
    {
        writer.WriteByte(133);
    }
}
