/*
 * Lists five read-write attributes for ske and reports the cached typeof(ske) as ValueType with
 * ElementSupport.dlbi as ProviderType.
 */
using System;

internal sealed class StyleTypeRegistry : ElementDescriptorBase
{
    private static readonly Type RegisteredType;

    static StyleTypeRegistry()
    {
        RegisteredType = typeof(ske);
    }

    public override void RegisterMembers()
    {
        elrs(ResourceStrings.yfi(990429785), AttributeFlags.ReadWrite);
        // This is the same resource string that LinkElementBindings registers for its Target
        // property.
        elrs(ResourceStrings.yfi(990690313), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990409791), AttributeFlags.ReadWrite);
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
