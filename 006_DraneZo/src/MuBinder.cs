/*
 * Binds MuObject with HostObjectBinding.hdkType as its base type but registers no members of its
 * own.
 */
using System;

internal sealed class MuBinder : RegistrationBase
{
    private static readonly Type clrType;

    static MuBinder()
    {
        clrType = typeof(MuObject);
    }

    public override void Register()
    {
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
