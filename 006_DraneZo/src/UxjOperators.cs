/*
 * Registers five member names as read-write for UxjTarget and names RootObjectBinder.ObjectType as
 * the base type, following the same pattern as the other operator binders.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class UxjOperators : BaseMemberBinder
    {
        static UxjOperators()
        {
            targetType = typeof(UxjTarget);
        }

        public override void RegisterOperations()
        {
            RegisterMember(StringTable.Lookup(-1427998037), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427113126), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427997471), Arity.ReadWrite);
            // These last two keys appear in every operator binder in this set.
            RegisterMember(StringTable.Lookup(-1427503291), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427998415), Arity.ReadWrite);
        }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
        {
            return targetType;
        }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetBaseType()
        {
            return RootObjectBinder.ObjectType;
        }

    }
