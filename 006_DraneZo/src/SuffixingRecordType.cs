/*
 * Describes a record kind to RecordBase with six read/write entries and RecordModelOne as its
 * model type. It also overrides ResolveMember so that two specific member names are renamed before
 * the base class resolves them.
 */
using System;

internal sealed class SuffixingRecordType : RecordBase
{
    private static readonly Type modelType;

    public override void RegisterEntries()
    {
        AddEntry(LiteralResolver.GetString(-1746310616), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1746831569), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1746831557), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1746836244), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1745934434), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1746835686), EntryFlags.Read | EntryFlags.Write);
    }

    public override Type GetModelType()
    {
        return modelType;
    }

    protected override Type GetOwnerType()
    {
        return ExpressionFunctions.targetType;
    }

    protected override BindingTarget ResolveMember(string name, BindingTarget target, BindingTarget[] arguments)
    {
        // String == compares by value and returns false for a null name, so only an exact match to
        // one of the two looked-up names is renamed. For example, a name equal to the first one is
        // resolved as that name plus the looked-up suffix; any other name passes through
        // unchanged.
        if (name == LiteralResolver.GetString(-1746591414) || name == LiteralResolver.GetString(-1746591398))
        {
            name += LiteralResolver.GetString(-1746591446);
        }
        return base.ResolveMember(name, target, arguments);
    }

    static SuffixingRecordType()
    {
        modelType = typeof(RecordModelOne);
    }
}
