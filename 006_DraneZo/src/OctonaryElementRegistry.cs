/*
 * Describes OctonaryElement with just the two attributes shared by all registries, plus its target
 * and context types.
 */
using System;

internal sealed partial class OctonaryElementRegistry : ElementDescriptorBase
{
    static OctonaryElementRegistry()
    {
        targetType = typeof(OctonaryElement);
    }

    public override void RegisterElements()
    {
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
