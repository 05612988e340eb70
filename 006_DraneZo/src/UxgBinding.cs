/*
 * Declares UxgObject to scripts with five read/write properties named through StringTable; the
 * last two are the names every other RegistrationBase binding here also registers. Its base type
 * is HostObject, read from HostObjectBinding.hdkType, whose static constructor sets that field
 * before the value is returned.
 */
using System;

internal sealed class UxgBinding : RegistrationBase
{
    private static Type uxgType;

    static UxgBinding()
    {
        UxgBinding.uxgType = typeof(UxgObject);
    }

    public override void Register()
    {
        this.RegisterProperty(StringTable.GetString(-320500985), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-319916814), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320500982), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
    }

    public override Type ClrType
    {
        get
        {
            return UxgBinding.uxgType;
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
