/*
 * Declares VncSession to scripts with five read/write properties whose names come from
 * StringTable, ending with the two names shared by the Erm, Pdu, Upk and Uxg bindings. BaseType
 * returns HostObjectBinding.hdkType, so HostObject is named as its base type.
 */
using System;

internal sealed class VncBinding : RegistrationBase
{
    private static Type vncType;

    static VncBinding()
    {
        VncBinding.vncType = typeof(VncSession);
    }

    public override void Register()
    {
        this.RegisterProperty(StringTable.GetString(-320487504), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320597406), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320491241), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
    }

    public override Type ClrType
    {
        get
        {
            return VncBinding.vncType;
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
