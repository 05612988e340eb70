/*
 * Registers six named members, all read-write, for the type that the static constructor stores in
 * SecondRegisteredType, and reports that type as TargetType. HostType comes from the same
 * HostObjectBinding field as in the other registries.
 */
using System;

internal sealed partial class SecondaryTypeRegistry : RegistrationBase
{
    static SecondaryTypeRegistry()
    {
        SecondRegisteredType = typeof(MappedTypeB);
    }

    public override void Register()
    {
        AddMember(StringTable.GetString(-320500612), AccessLevel.ReadWrite);
        AddMember(StringTable.GetString(-320500726), AccessLevel.ReadWrite);
        AddMember(StringTable.GetString(-320500710), AccessLevel.ReadWrite);
        AddMember(StringTable.GetString(-320500695), AccessLevel.ReadWrite);
        // These two keys are shared with ConverterTypeRegistry, so both target types expose these
        // members.
        AddMember(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
        AddMember(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
    }

    public override Type TargetType
    {
        get { return SecondRegisteredType; }
    }

    protected override Type HostType
    {
        get { return HostObjectBinding.hdkType; }
    }
}
