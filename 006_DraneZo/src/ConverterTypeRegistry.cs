/*
 * Registers five named members, all read-write, for the type that the static constructor stores in
 * FirstRegisteredType, and reports that type as TargetType. HostType comes from HostObjectBinding.
 */
using System;

internal sealed partial class ConverterTypeRegistry : RegistrationBase
{
    static ConverterTypeRegistry()
    {
        FirstRegisteredType = typeof(MappedTypeA);
    }

    public override void Register()
    {
        AddMember(StringTable.GetString(-320487504), AccessLevel.ReadWrite);
        AddMember(StringTable.GetString(-320501479), AccessLevel.ReadWrite);
        AddMember(StringTable.GetString(-320501449), AccessLevel.ReadWrite);
        // These last two string-table keys are also registered by SecondaryTypeRegistry, so both
        // target types expose those two members.
        AddMember(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
        AddMember(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
    }

    public override Type TargetType
    {
        get { return FirstRegisteredType; }
    }

    protected override Type HostType
    {
        get { return HostObjectBinding.hdkType; }
    }
}
