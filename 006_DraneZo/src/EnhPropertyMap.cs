/*
 * Registers two read-write member names for EnhRecord, the type set by the static constructor, and
 * reports HostObjectBinding.hdkType as its base type.
 */
using System;

internal sealed partial class EnhPropertyMap : RegistrationBase
{
    static EnhPropertyMap()
    {
        bubu = typeof(EnhRecord);
    }

    public override void RegisterMembers()
    {
        anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
    }

    public override System.Type GetTargetType()
    {
        return bubu;
    }

    protected override System.Type GetBaseType()
    {
        return HostObjectBinding.hdkType;
    }
}
