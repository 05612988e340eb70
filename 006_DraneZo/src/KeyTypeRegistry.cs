/*
 * Registers only the two common read-write attribute names for kuk, with ValueType returning the
 * cached typeof(kuk) and ProviderType returning ElementSupport.dlbi like the other registries.
 */
using System;

internal sealed class KeyTypeRegistry : ElementDescriptorBase
{
    private static readonly Type RegisteredType;

    static KeyTypeRegistry()
    {
        RegisteredType = typeof(kuk);
    }

    public override void RegisterMembers()
    {
        elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
    }

    public override Type ValueType
    {
        get { return RegisteredType; }
    }

    protected override Type ProviderType
    {
        get { return ElementSupport.dlbi; }
    }
}
