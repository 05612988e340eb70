using System;

[Serializable]
internal sealed class SampleRecordCodec : RecordCodecBase
{
    public override string GetKindName()
    {
        return StringTable.GetString(1671190649);
    }

    public override bool ReadEntries(IEvaluationContext context)
    {
        int i;
        ColumnTable items = RecordCodecBase.Schema.ColumnTables[RecordCodecBase.CurrentTableIndex];
        int length = items.FieldLines.Length;
        for (i = 0; i < length; i++)
        {
            int slot = context.GetScope().ReadSlot();
            // Rows fill last to first, so the first entry read lands in the final row.
            items.FieldIndex[length - 1 - i] = slot;
            ValueCursor cursor = context.NextCursor();
            int start = RecordCodecBase.ReadOffset(cursor);
            items.FieldStarts[length - 1 - i] = start;
            cursor = context.NextCursor();
            int tag = cursor.ReadTag();
            int value = RecordCodecBase.ReadOffset(cursor);
            items.FieldLines[length - 1 - i] = value;
            items.FieldTags[length - 1 - i] = tag;
            // Gap is start minus end, e.g. start 40 and end 25 give 15; it goes negative when end
            // exceeds start.
            items.FieldSkip[length - 1 - i] = start - value;
        }
        return true;
    }
}
