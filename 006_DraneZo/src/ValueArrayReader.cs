/*
 * Process fills every slot of the registry's current SegmentTable from the execution context, last
 * slot first, as values come off a stack. For each slot it stores a popped value, an end and a
 * start read from peeked segments, that segment's size, and end minus start; with end 10 and start
 * 4 that last value is 6.
 */
using System;

[Serializable]
internal sealed class ValueArrayReader : ByteReaderBase
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580220449);
    }

    public override bool Process(ExecutionContext context)
    {
        SegmentTable table = ByteReaderBase.Registry.Tables[ByteReaderBase.TableIndex];
        int count = table.StartIndex.Length;
        for (int i = 0; i < count; i++)
        {
            int slot = count - 1 - i;
            ProtocolMessage value = context.PopTyped();
            // PayloadNode2 values are stored as ArrayNode; any other value must be a TextSegment2,
            // and its read length is stored instead.
            if (value is PayloadNode2)
                table.Values[slot] = (ArrayNode)value;
            else
                table.Values[slot] = ReadLength((TextSegment2)value);

            TextSegment2 segment = context.PeekAbei();
            int end = ReadLength(segment);
            table.EndIndex[slot] = end;

            segment = context.PeekAbei();
            int size = segment.Size();
            int start = ReadLength(segment);
            table.StartIndex[slot] = start;
            table.Counts[slot] = size;
            table.Kinds[slot] = end - start;
        }
        return true;
    }
}
