/*
 * Registers two read-write member names for ChxTarget and names RootObjectBinder.ObjectType as the
 * base type, as the other operator binders do.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class ChxOperators : BaseMemberBinder
    {
        static ChxOperators()
        {
            targetType = typeof(ChxTarget);
        }

    public override void RegisterOperations()
        {
            // These are the same two name keys that end the lists of every other operator binder
            // here.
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
