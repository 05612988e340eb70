/*
 * Declares UpkRecord to scripts with three read/write properties looked up in StringTable, the
 * last two shared with the other host bindings. It reports HostObject, taken from
 * HostObjectBinding.hdkType, as its base type.
 */
using System;

internal sealed class UpkBinding : RegistrationBase
{
    private static Type upkType;

    static UpkBinding()
    {
        UpkBinding.upkType = typeof(UpkRecord);
    }

    public override void Register()
    {
        this.RegisterProperty(StringTable.GetString(-320500159), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
    }

    public override Type ClrType
    {
        get
        {
            return UpkBinding.upkType;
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
