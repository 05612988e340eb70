/*
 * Describes PrimaryElement to the element layer: the static constructor records it as the target
 * type, RegisterElements declares four attributes by resource name, and ContextType ties the
 * descriptor to ElementSupport.SupportedType.
 */
using System;

internal sealed partial class PrimaryElementRegistry : ElementDescriptorBase
{
    static PrimaryElementRegistry()
    {
        targetType = typeof(PrimaryElement);
    }

    public override void RegisterElements()
    {
        // The attributes are registered in call order, and every one accepts both reads and
        // writes.
        RegisterAttribute(ResourceStrings.GetString(990063477), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990007987), AttributeFlags.ReadWrite);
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
