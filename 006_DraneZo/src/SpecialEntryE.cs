/*
 * Binds EntryTargetE for scripts by registering seven member names, the most of any SpecialEntry
 * binder, each with Arity.Three, under the root object type.
 */
using System;

internal sealed class SpecialEntryE : BaseMemberBinder
{
    private static readonly Type targetType;

    static SpecialEntryE()
    {
        targetType = typeof(EntryTargetE);
    }

    public override void RegisterProperties()
    {
        // The first five names are specific to this target; the last two are the names shared by
        // every sibling binder.
        RegisterMember(StringTable.Lookup(-1427161048), Arity.Three);
        RegisterMember(StringTable.Lookup(-1427997792), Arity.Three);
        RegisterMember(StringTable.Lookup(-1427433465), Arity.Three);
        RegisterMember(StringTable.Lookup(-1427997737), Arity.Three);
        RegisterMember(StringTable.Lookup(-1427623628), Arity.Three);
        RegisterMember(StringTable.Lookup(-1427503291), Arity.Three);
        RegisterMember(StringTable.Lookup(-1427998415), Arity.Three);
    }

    public override Type GetTargetType()
    {
        return targetType;
    }

    protected override Type GetParentType()
    {
        return RootObjectBinder.ObjectType;
    }
}
