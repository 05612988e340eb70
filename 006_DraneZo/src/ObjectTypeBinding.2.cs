/*
 * Describes ObjectElement2 with two read-write attributes on top of
 * ElementSupport.BaseElementType. The element type is stored once in a static field by the static
 * constructor.
 */
using System;

internal sealed class ObjectTypeBinding : ElementDescriptorBase
{
    private static readonly Type objectType;

    static ObjectTypeBinding()
    {
        objectType = typeof(ObjectElement2);
    }

    public override void RegisterDefaults()
    {
        RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
    }

    public override Type ElementType
    {
        get { return objectType; }
    }

    protected override Type BaseType
    {
        get { return ElementSupport.BaseElementType; }
    }
}
