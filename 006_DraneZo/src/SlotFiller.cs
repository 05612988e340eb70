using System;

[Serializable]
internal sealed class SlotFiller : ByteReaderBase
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580220464);
    }

    public override bool Process(ExecutionContext context)
    {
        SegmentTable table = ByteReaderBase.state.Tables[ByteReaderBase.tableIndex];
        int count = table.StartIndex.Length;

        // Slots are filled from last to first: with count 3, passes write slots 2, 1, then 0.
        for (int i = 0; i < count; i++)
        {
            int slot = count - 1 - i;

            int value = context.PeekSsp().ToText();
            table.Values[slot] = value;

            TextSegment2 segment = context.PeekAbei();
            int size = segment.Size();
            int length = ByteReaderBase.ReadLength(segment);

            // Start and end both take the read length.
            table.StartIndex[slot] = length;
            table.EndIndex[slot] = length;
            table.Kinds[slot] = 1;
            table.Counts[slot] = size;
        }

        return true;
    }
}
