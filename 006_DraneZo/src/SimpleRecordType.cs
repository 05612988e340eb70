/*
 * Describes a record kind to RecordBase in the same way as PlainRecordType, but with its own seven
 * read/write entries and RecordModelThree as the model type. The owner type is again
 * ExpressionFunctions.targetType.
 */
using System;

internal sealed class SimpleRecordType : RecordBase
{
    private static readonly Type modelType;

    public override void RegisterEntries()
    {
        AddEntry(LiteralResolver.GetString(-1746832081), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1746160106), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1746396668), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1746832066), EntryFlags.Read | EntryFlags.Write);
        // PlainRecordType and SuffixingRecordType register these two keys as well, so these entry
        // names recur across all three record kinds.
        AddEntry(LiteralResolver.GetString(-1745934434), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1746835686), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1746832115), EntryFlags.Read | EntryFlags.Write);
    }

    public override Type GetModelType()
    {
        return modelType;
    }

    protected override Type GetOwnerType()
    {
        return ExpressionFunctions.targetType;
    }

    static SimpleRecordType()
    {
        modelType = typeof(RecordModelThree);
    }
}
