/*
 * Registers seven read-write member names for NwvRecord, the type set by the static constructor,
 * with HostObjectBinding.hdkType as its base type.
 */
using System;

internal sealed partial class NwvPropertyMap : RegistrationBase
{
    static NwvPropertyMap()
    {
        bsvj = typeof(NwvRecord);
    }

    public override void RegisterMembers()
    {
        anfa(StringTable.xlq(-320499946), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-319907595), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320148252), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320499929), AccessLevel.ReadWrite);
        // The same two names that EnhPropertyMap and KjfPropertyMap register.
        anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320499916), AccessLevel.ReadWrite);
    }

    public override System.Type GetTargetType()
    {
        return bsvj;
    }

    protected override System.Type GetBaseType()
    {
        return HostObjectBinding.hdkType;
    }
}
