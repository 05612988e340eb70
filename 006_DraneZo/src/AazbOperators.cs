/*
 * Exposes AazbTarget members to scripts: the static constructor fixes the target type,
 * RegisterOperations registers six member names from StringTable as read-write, and GetBaseType
 * sends other lookups to RootObjectBinder.ObjectType.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

internal sealed partial class AazbOperators : BaseMemberBinder
    {
        static AazbOperators()
        {
            targetType = typeof(AazbTarget);
        }

  public override void RegisterOperations()
        {
            // Every member here is registered with Arity.ReadWrite, and the last two name keys are
            // also registered by the Chx, Fov, Hkt and Uxj binders.
            RegisterMember(StringTable.Lookup(-1427998447), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427998482), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427419795), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427998464), Arity.ReadWrite);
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
