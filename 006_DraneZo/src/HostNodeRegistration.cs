/*
 * Registers the HostNode CLR type with two read-write members, the same two keys the element and
 * page registrations use, under base type HostObjectBinding.hdkType.
 */
using System;

/// <summary>
/// Host registration of a node type
/// </summary>
internal sealed class HostNodeRegistration : RegistrationBase
{
    private static readonly Type clrType = typeof(HostNode);

    public override void Register()
    {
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
