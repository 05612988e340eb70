/*
 * Binds EntryTargetD for scripts by registering only the two member names that every SpecialEntry
 * binder shares, each with Arity.Three, under the root object type.
 */
using System;

internal sealed class SpecialEntryD : BaseMemberBinder
{
    private static readonly Type targetType;

    static SpecialEntryD()
    {
        // The cached type is returned by GetTargetType.
        targetType = typeof(EntryTargetD);
    }

    public override void RegisterProperties()
    {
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
