/*
 * Registers two read/write script properties, named through StringTable, for ErmModel and names
 * HostObject, via HostObjectBinding.hdkType, as its base type. PduBinding, UpkBinding, UxgBinding
 * and VncBinding register the same two names.
 */
using System;

internal sealed class ErmBinding : RegistrationBase
{
    private static Type ermType;

    static ErmBinding()
    {
        ErmBinding.ermType = typeof(ErmModel);
    }

    public override void Register()
    {
        this.RegisterProperty(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
    }

    public override Type ClrType
    {
        get
        {
            return ErmBinding.ermType;
        }
    }

    protected override Type BaseType
    {
        get
        {
            return HostObjectBinding.hdkType;
        }
    }
}
