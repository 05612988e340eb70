/*
 * Exposes QuerySource to scripts: two properties are registered by name with read-write access,
 * and any member not bound here is looked up on the root object binder's type, which serves as the
 * base.
 */
using System;

internal sealed class QueryTypeBinding : BaseMemberBinder
{
    private static readonly Type targetType;

    static QueryTypeBinding()
    {
        targetType = typeof(QuerySource);
    }

    public override void RegisterMappings()
    {
        BindProperty(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        BindProperty(StringTable.Lookup(-1427998415), Arity.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType()
    {
        return RootObjectBinder.ObjectType;
    }
}
