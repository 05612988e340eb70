/*
 * Describes SecondaryElement: the static constructor fixes the target type, RegisterElements
 * declares five read-write attributes by resource name, and ContextType returns
 * ElementSupport.SupportedType.
 */
using System;

internal sealed partial class SecondaryElementRegistry : ElementDescriptorBase
{
    static SecondaryElementRegistry()
    {
        targetType = typeof(SecondaryElement);
    }

    public override void RegisterElements()
    {
        RegisterAttribute(ResourceStrings.GetString(990108332), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990643898), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990108307), AttributeFlags.ReadWrite);
        // These last two resource entries also close the attribute lists of the other element
        // registries.
        RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
    }

    public override Type TargetType()
    {
        return targetType;
    }

    protected override Type ContextType()
    {
        return ElementSupport.SupportedType;
    }

}
