/*
 * Describes TextElement2 for scripts with three read-write attributes and a base type from
 * ElementSupport.BaseElementType. The element type is held in a static field that the static
 * constructor assigns once.
 */
using System;

internal sealed class TextBinding : ElementDescriptorBase
{
    private static readonly Type textType;

    static TextBinding()
    {
        textType = typeof(TextElement2);
    }

    public override void RegisterDefaults()
    {
        RegisterAttribute(ResourceStrings.GetString(990649370), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
    }

    public override Type ElementType
    {
        get { return textType; }
    }

    protected override Type BaseType
    {
        get { return ElementSupport.BaseElementType; }
    }
}
