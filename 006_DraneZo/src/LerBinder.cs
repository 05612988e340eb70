/*
 * Exposes two read-write script members on LerObject, with HostObjectBinding.hdkType as base type;
 * both ids match ones DfmBinder, PxzBinder and SubBinder register.
 */
using System;

internal sealed class LerBinder : RegistrationBase
{
    private static readonly Type clrType;

    static LerBinder()
    {
        clrType = typeof(LerObject);
    }

    public override void Register()
    {
        RegisterMember(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
    }

    public override Type ClrType
    {
        get { return clrType; }
    }

    protected override Type BaseType
    {
        get { return HostObjectBinding.hdkType; }
    }
}
