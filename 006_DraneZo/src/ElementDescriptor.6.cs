/*
 * Describes one filter element type. The static constructor sets the element type before first
 * use, and RegisterDefaults adds two standard attributes, both registered with the same flags.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ElementDescriptor : ElementDescriptorBase
{
    static ElementDescriptor()
    {
        // ElementType returns this static value, so every instance reports FilterElement.
        elementType = typeof(FilterElement);
    }
    public override void RegisterDefaults()
    {
        RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.Standard);
        RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.Standard);
    }

    [SpecialName]
    public override Type ElementType()
    {
        return elementType;
    }

    [SpecialName]
    protected override Type ElementBaseType()
    {
        return ElementSupport.BaseElementType;
    }
}
