/*
 * Stores a value into a container chosen by the operand types on the context's stack: a payload
 * node or array at an integer index, a table under a key, or a text segment at a character index.
 * Indexes outside 0 to size minus 1 report an error instead, and unmatched operand types report a
 * different error. Process returns true in every case.
 */
using System;

[Serializable]
internal sealed class StackOpHandler : ArrayOperationBase
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580572005);
    }

    public override bool Process(ExecutionContext context)
    {
        // Operand order is container, index, value, with the value on top, so the value is taken
        // first.
        if (context.__neda80eac4ea34327848de079(typeof(PayloadNode2), typeof(IntegerValue6), typeof(ProtocolMessage)))
        {
            ProtocolMessage value = context.PopTyped();
            IntegerValue6 index = context.PeekSsp();
            PayloadNode2 target = context.PeekOpn();
            // Example: a target of size 3 accepts indexes 0, 1 and 2; 3 or -1 sends the error and
            // leaves the target unchanged.
            if (index.GetIntValue() < 0 || index.GetIntValue() >= target.__naeccd41de2c455a41ee2d52d())
            {
                ProtocolMessage.SendError(context, new LabelProvider12());
            }
            else
            {
                target.__nc239d03755d7e512f8a26332(index.GetIntValue(), value);
            }
        }
        else if (context.__neda80eac4ea34327848de079(typeof(ArrayNode), typeof(IntegerValue6), typeof(ProtocolMessage)))
        {
            ProtocolMessage value = context.PopTyped();
            IntegerValue6 index = context.PeekSsp();
            ArrayNode array = context.PeekAnb();
            if (index.GetIntValue() < 0 || index.GetIntValue() >= array.Count())
            {
                ProtocolMessage.SendError(context, new LabelProvider12());
            }
            else
            {
                array.SetElement(index.GetIntValue(), value);
            }
        }
        else if (context.__neda80eac4ea34327848de079(typeof(ConfigTable), typeof(ProtocolMessage), typeof(ProtocolMessage)))
        {
            // Tables take any key without a range check, and the stored value is labelled with the
            // key's summary.
            ProtocolMessage value = context.PopTyped();
            ProtocolMessage key = context.PopTyped();
            ConfigTable table = context.__n47b0497eb5bbeb3d80c36688();
            table.SetEntry(key, value);
            value.SetLabel(key.GetSummary());
        }
        else if (context.__neda80eac4ea34327848de079(typeof(TextSegment2), typeof(IntegerValue6), typeof(IntegerValue6)))
        {
            // Both operands are integers here; the first one taken is the character value and the
            // second the index.
            IntegerValue6 value = context.PeekSsp();
            IntegerValue6 index = context.PeekSsp();
            TextSegment2 text = context.PeekAbei();
            if (index.GetIntValue() < 0 || index.GetIntValue() >= text.Size())
            {
                ProtocolMessage.SendError(context, new LabelProvider12());
            }
            else
            {
                text.SetChar(index.GetIntValue(), value.GetIntValue());
            }
        }
        else
        {
            ProtocolMessage.SendError(context, new NameOnlyHandler());
        }
        return true;
    }
}
