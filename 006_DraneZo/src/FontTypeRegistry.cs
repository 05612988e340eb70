/*
 * Registers five read-write attribute names for ifu, whose Type is cached once by the static
 * constructor and returned from ValueType; ProviderType is ElementSupport.dlbi, as in the other
 * registries.
 */
using System;

internal sealed class FontTypeRegistry : ElementDescriptorBase
{
    private static readonly Type RegisteredType;

    static FontTypeRegistry()
    {
        RegisteredType = typeof(ifu);
    }

    public override void RegisterMembers()
    {
        elrs(ResourceStrings.yfi(990097068), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990099563), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990493796), AttributeFlags.ReadWrite);
        // These last two resource names are the same pair that every registry here registers.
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
