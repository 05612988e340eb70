/*
 * Binds EntryTargetC for scripts by registering three member names, each with Arity.Three, under
 * the root object type. The names include the shared pair common to every SpecialEntry binder.
 */
using System;

internal sealed class SpecialEntryC : BaseMemberBinder
{
    private static readonly Type targetType;

    static SpecialEntryC()
    {
        targetType = typeof(EntryTargetC);
    }

    public override void RegisterProperties()
    {
        // Only this first name is specific to EntryTargetC.
        RegisterMember(StringTable.Lookup(-1427998425), Arity.Three);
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
