/*
 * Registers the HostElement CLR type with three read-write members, each named by a StringTable
 * entry. It reports HostObjectBinding.hdkType as its base type.
 */
using System;

/// <summary>
/// Host registration of an element type
/// </summary>
internal sealed class HostElementRegistration : RegistrationBase
{
    private static readonly Type clrType = typeof(HostElement);

    public override void Register()
    {
        // Two of these three keys also appear in the node and page registrations.
        AddMember(StringTable.Get(-320145629), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320096325), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320488149), AccessLevel.ReadWrite);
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
