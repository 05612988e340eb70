/*
 * Describes QuaternaryElement: the static constructor fixes its target type, RegisterElements
 * declares three read-write attributes, and ContextType returns ElementSupport.SupportedType.
 */
using System;

internal sealed partial class QuaternaryElementRegistry : ElementDescriptorBase
{
    static QuaternaryElementRegistry()
    {
        targetType = typeof(QuaternaryElement);
    }

    public override void RegisterElements()
    {
        // This is the only attribute specific to this element, and the two that follow are shared
        // with every other registry.
        RegisterAttribute(ResourceStrings.GetString(990097068), AttributeFlags.ReadWrite);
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
