/*
 * Registers five readable and writable names for item type esv under the HostObjectBinding.hdkType
 * container. The last two are the pair that the default, string, session and function-call
 * registries also register.
 */
using System;

internal sealed partial class ExtendedSettingsRegistry : RegistrationBase
{
    static ExtendedSettingsRegistry() { esvType = typeof(esv); }

    public override void RegisterMappings()
    {
        anfa(StringTable.xlq(-320491400), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320599022), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320476137), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
    }

    public override Type ItemType
    {
        get { return esvType; }
    }

    protected override Type ContainerType
    {
        get { return HostObjectBinding.hdkType; }
    }
}
