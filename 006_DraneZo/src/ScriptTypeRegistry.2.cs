/*
 * Describes gxs for the element descriptor system: the static constructor fixes the value type,
 * RegisterMembers lists two read-write attributes, and ProviderType returns ElementSupport.dlbi.
 */
using System;

internal sealed class ScriptTypeRegistry : ElementDescriptorBase
{
    private static readonly Type RegisteredType;

    static ScriptTypeRegistry()
    {
        RegisteredType = typeof(gxs);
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
