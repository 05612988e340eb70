/*
 * Binds MappedTypeC as the target type and uses the same host type as the other registries, but
 * Register adds no members.
 */
using System;

internal sealed partial class EmptyTypeRegistry : RegistrationBase
{
    static EmptyTypeRegistry()
    {
        RegisteredType = typeof(MappedTypeC);
    }

    public override void Register()
    {
    }

    public override Type TargetType
    {
        get { return RegisteredType; }
    }

    protected override Type HostType
    {
        get { return HostObjectBinding.hdkType; }
    }
}
