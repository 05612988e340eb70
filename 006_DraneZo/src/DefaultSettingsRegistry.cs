/*
 * Registers two readable and writable names for item type all under the HostObjectBinding.hdkType
 * container. The same pair is also registered by the string, session, extended and function-call
 * registries.
 */
using System;

internal sealed partial class DefaultSettingsRegistry : RegistrationBase
{
    static DefaultSettingsRegistry() { viewType = typeof(all); }

    public override void RegisterMappings()
    {
        anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
    }

    public override Type ItemType
    {
        get { return viewType; }
    }

    protected override Type ContainerType
    {
        get { return HostObjectBinding.hdkType; }
    }
}
