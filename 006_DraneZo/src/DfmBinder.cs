/*
 * Registers thirteen read-write script members for DfmObject and gives RegistrationBase
 * HostObjectBinding.hdkType as the base type. The static constructor sets clrType once, so ClrType
 * always returns the same Type instance.
 */
using System;

internal sealed class DfmBinder : RegistrationBase
{
    private static readonly Type clrType;

    static DfmBinder()
    {
        clrType = typeof(DfmObject);
    }

    public override void Register()
    {
        RegisterMember(StringTable.GetString(-320501000), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320501168), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320501138), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-319837035), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320501242), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320501231), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-319913311), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320501213), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-319897461), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320501196), AccessLevel.ReadWrite);
        // This id and the next are also registered by LerBinder, PxzBinder and SubBinder, so all
        // four bound types expose these two members.
        RegisterMember(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320185004), AccessLevel.ReadWrite);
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
