/*
 * Exposes two read-write script members on SubObject with HostObjectBinding.hdkType as base. It
 * registers the same ids as LerBinder and differs only in the bound CLR type.
 */
using System;

internal sealed class SubBinder : RegistrationBase
{
    private static readonly Type clrType;

    static SubBinder()
    {
        clrType = typeof(SubObject);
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
