/*
 * Binds EntryTargetB for scripts by registering four member names, each with Arity.Three, under
 * the root object type. The middle two are the names shared by every SpecialEntry binder.
 */
using System;

internal sealed class SpecialEntryB : BaseMemberBinder
{
    private static readonly Type targetType;

    static SpecialEntryB()
    {
        targetType = typeof(EntryTargetB);
    }

    public override void RegisterProperties()
    {
        // The two names unique to this binder sit before and after the shared pair.
        RegisterMember(StringTable.Lookup(-1427172896), Arity.Three);
        RegisterMember(StringTable.Lookup(-1427503291), Arity.Three);
        RegisterMember(StringTable.Lookup(-1427998415), Arity.Three);
        RegisterMember(StringTable.Lookup(-1427144435), Arity.Three);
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
