/*
 * Registers seven read-write member names for KjfRecord, the type set by the static constructor,
 * with HostObjectBinding.hdkType as its base type.
 */
using System;

internal sealed partial class KjfPropertyMap : RegistrationBase
{
    static KjfPropertyMap()
    {
        bshb = typeof(KjfRecord);
    }

    public override void RegisterMembers()
    {
        anfa(StringTable.xlq(-320500246), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320500232), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320093496), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320500339), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320500335), AccessLevel.ReadWrite);
        // These last two names are the same strings that EnhPropertyMap and NwvPropertyMap
        // register.
        anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
    }

    public override System.Type GetTargetType()
    {
        return bshb;
    }

    protected override System.Type GetBaseType()
    {
        return HostObjectBinding.hdkType;
    }
}
