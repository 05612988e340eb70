/*
 * Registers the HostPage CLR type with seven read-write members named by StringTable entries and
 * reports HostObjectBinding.hdkType as its base type.
 */
using System;

/// <summary>
/// Host registration of a page type
/// </summary>
internal sealed class HostPageRegistration : RegistrationBase
{
    private static readonly Type clrType = typeof(HostPage);

    public override void Register()
    {
        AddMember(StringTable.Get(-319906596), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320488131), AccessLevel.ReadWrite);
        // This entry and the next use the same keys the node registration adds.
        AddMember(StringTable.Get(-320096325), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-320488149), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-319907130), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-319906653), AccessLevel.ReadWrite);
        AddMember(StringTable.Get(-319906626), AccessLevel.ReadWrite);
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
