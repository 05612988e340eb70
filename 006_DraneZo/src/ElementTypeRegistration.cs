/*
 * Describes ElementRecord for the scripting layer, registering two read-write attributes and
 * reporting ElementSupport.BaseElementType as its base type. The element type is cached in a
 * static field that the static constructor sets once.
 */
using System;

internal sealed class ElementTypeRegistration : ElementDescriptorBase
{
    private static readonly Type elementType;

    static ElementTypeRegistration()
    {
        elementType = typeof(ElementRecord);
    }

    public override void RegisterDefaults()
    {
        RegisterAttribute(ResourceStrings.GetString(990853450), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990099563), AttributeFlags.ReadWrite);
    }

    public override Type ElementType
    {
        get { return elementType; }
    }

    protected override Type BaseType
    {
        get { return ElementSupport.BaseElementType; }
    }
}
