/*
 * Lists five read-write attributes for due through elrs and reports due as its ValueType; the Type
 * is held in a static readonly field set once in the static constructor.
 */
using System;

internal sealed class MediaTypeRegistry : ElementDescriptorBase
{
    private static readonly Type RegisteredType;

    static MediaTypeRegistry()
    {
        RegisteredType = typeof(due);
    }

    public override void RegisterMembers()
    {
        elrs(ResourceStrings.yfi(990108231), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990434615), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990431720), AttributeFlags.ReadWrite);
        // This shared pair of names closes each registry's list.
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
