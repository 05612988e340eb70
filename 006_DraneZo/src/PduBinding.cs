/*
 * Declares PduMessage to scripts with three read/write properties whose names come from
 * StringTable. The last two are the same names ErmBinding and the other host bindings register,
 * and the base type is HostObject, taken from HostObjectBinding.hdkType.
 */
using System;

internal sealed class PduBinding : RegistrationBase
{
    private static Type pduType;

    static PduBinding()
    {
        PduBinding.pduType = typeof(PduMessage);
    }

    public override void Register()
    {
        this.RegisterProperty(StringTable.GetString(-319894427), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
    }

    public override Type ClrType
    {
        get
        {
            return PduBinding.pduType;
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
