/*
 * Describes a record kind to RecordBase. RegisterEntries adds seven entries, each readable and
 * writable, named by the strings LiteralResolver returns for fixed keys; GetModelType reports
 * RecordModelTwo and GetOwnerType reports ExpressionFunctions.targetType.
 */
using System;

internal sealed class PlainRecordType : RecordBase
{
    private static readonly Type modelType;

    public override void RegisterEntries()
    {
        AddEntry(LiteralResolver.GetString(-1746159789), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1746834835), EntryFlags.Read | EntryFlags.Write);
        // SimpleRecordType also registers this key, so both record kinds expose an entry with this
        // name.
        AddEntry(LiteralResolver.GetString(-1746396668), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1746834820), EntryFlags.Read | EntryFlags.Write);
        AddEntry(LiteralResolver.GetString(-1746027134), EntryFlags.Read | EntryFlags.Write);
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

    static PlainRecordType()
    {
        // Set once in the static constructor, so every instance returns the same Type.
        modelType = typeof(RecordModelTwo);
    }
}
