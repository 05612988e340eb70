/*
 * Describes SeptenaryElement: the static constructor fixes the target type, RegisterElements
 * declares five read-write attributes, and ContextType returns ElementSupport.SupportedType.
 */
using System;

internal sealed partial class SeptenaryElementRegistry : ElementDescriptorBase
{
    static SeptenaryElementRegistry()
    {
        targetType = typeof(SeptenaryElement);
    }

    public override void RegisterElements()
    {
        // The first three attributes are specific to this element, and the last two are shared
        // with every other registry.
        RegisterAttribute(ResourceStrings.GetString(990063488), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990063601), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990063584), AttributeFlags.ReadWrite);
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
