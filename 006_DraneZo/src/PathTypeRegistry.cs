/*
 * Lists four read-write attributes for eop, the two shared by every registry here plus two of its
 * own, and reports the cached typeof(eop) as ValueType with ElementSupport.dlbi as provider.
 */
using System;

internal sealed class PathTypeRegistry : ElementDescriptorBase
{
    private static readonly Type RegisteredType;

    static PathTypeRegistry()
    {
        RegisteredType = typeof(eop);
    }

    public override void RegisterMembers()
    {
        elrs(ResourceStrings.yfi(990416495), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990481839), AttributeFlags.ReadWrite);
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
