/*
 * Describes TertiaryElement: the static constructor fixes its target type, RegisterElements
 * declares six read-write attributes by resource name, and ContextType returns
 * ElementSupport.SupportedType like the other registries.
 */
using System;

internal sealed partial class TertiaryElementRegistry : ElementDescriptorBase
{
    static TertiaryElementRegistry()
    {
        targetType = typeof(TertiaryElement);
    }

    public override void RegisterElements()
    {
        // Each call registers one attribute name looked up by resource key, and the order of the
        // calls is the registration order.
        RegisterAttribute(ResourceStrings.GetString(990690294), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990679001), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990690276), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990679018), AttributeFlags.ReadWrite);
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
