/*
 * Binds EntryTargetA for scripts by registering two member names, each with Arity.Three, under the
 * root object type. Every sibling SpecialEntry binder registers the same two names.
 */
using System;

internal sealed class SpecialEntryA : BaseMemberBinder
{
    private static readonly Type targetType;

    static SpecialEntryA()
    {
        // The target type is cached once in a static field and returned by GetTargetType.
        targetType = typeof(EntryTargetA);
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
