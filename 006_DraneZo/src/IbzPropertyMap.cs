/*
 * Registers three read-write member names for IbzRecord, the type set by the static constructor.
 * It uses the same shared base type as the other property maps.
 */
using System;

internal sealed partial class IbzPropertyMap : RegistrationBase
{
    static IbzPropertyMap()
    {
        bsha = typeof(IbzRecord);
    }

    public override void RegisterMembers()
    {
        anfa(StringTable.xlq(-320487504), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320487601), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320487600), AccessLevel.ReadWrite);
    }

    public override System.Type GetTargetType()
    {
        return bsha;
    }

    protected override System.Type GetBaseType()
    {
        return HostObjectBinding.hdkType;
    }
}
